/*
 * On each switch to ENEMIES_SPAWNING, picks how many enemies the next wave spawns and writes that
 * number to the pool's spawnAmount. The count depends on the current wave index relative to the
 * stage's wave count. Otherwise it falls back to a random draw from the stage's "standard" enemy
 * distribution.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class CalculateLaneCountSystem : IReactiveSystem, ISetPool
    {
        private Pool _pool;
        private Group _lanes;

        public CalculateLaneCountSystem ()
        {
        }

        public void SetPool (Pool pool)
        {
            _pool = pool;
            _lanes = _pool.GetGroup (Matcher.AllOf(GameMatcher.Lane));
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.GameStatus.OnEntityAdded ();
            }
        }

        public void Execute (List<Entity> entities)
        {
            if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
                return;
            }

            int value = 0;
            StageData stage = PlayerUtils.GetGame ().world.stage;

            // With waveCount 5, index 5 gives 1, index 4 gives 0 and index 6 or more gives 0,
            // while indices 0 to 3 draw from the distribution.
            if (stage.currentWaveIndex == stage.waveCount) {
                value = 1;

            } else if (stage.currentWaveIndex == stage.waveCount - 1) {
                 value = 0;

            } else if (stage.currentWaveIndex > stage.waveCount) {
                 value = 0;
            }
            else
            {
                value = GetSpawnAmount(stage, "standard");
            }

            _pool.spawnAmount.value = value;
        }

        private int GetSpawnAmount(StageData stage, string spawningEnemyType)
        {
            foreach (var keyValuePair in stage.enemyCounts) {
                        if (keyValuePair.Key == spawningEnemyType)
                        {
                            var distributedRandom = stage.enemyCounts[spawningEnemyType];
                            return distributedRandom.GetRandom();
                        }
                    }

            // This fallback is used when the stage has no "standard" entry.
            return 3;
        }
    }
}
