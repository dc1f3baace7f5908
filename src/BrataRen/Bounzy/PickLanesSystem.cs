/*
 * On ENEMIES_SPAWNING, marks spawnAmount distinct lanes, drawn at random from all Lane entities,
 * as spawn lanes; a single spawn never lands in lane index 5.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Random = UnityEngine.Random;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy {

    public class PickLanesSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

        Pool _pool;
        Group _lanes;

        public PickLanesSystem() {

        }

        public void SetPool(Pool pool) {

            _pool = pool;
            _lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.Lane));

        }

        public void Execute(List<Entity> entities) {

            if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
                return;
            }

            if (_lanes.GetEntities().Length == 0) {
                return;
            }

            // Works on a copied list, so removing picked lanes leaves the group's own array
            // untouched.
            List<Entity> laneEntities = (_lanes.GetEntities().Clone() as Entity[]).ToList();
            PickLane(laneEntities);
        }

        void PickLane(List<Entity> laneEntities) {

            for (var i = 0; i < _pool.spawnAmount.value; i++) {

                // Each pick is removed from the list, so no lane is marked twice.
                Entity entity = laneEntities[Random.Range(0, laneEntities.Count)];

                laneEntities.Remove(entity);
                // With one spawn, drawing lane 5 discards it and recurses, which draws again from
                // the remaining lanes.
                if (_pool.spawnAmount.value == 1 && entity.lane.index == 5) {
                    PickLane(laneEntities);
                }
                else {
                    entity.isSpawnLane = true;
                }
            }
        }

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
    }
}
