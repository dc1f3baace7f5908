/*
 * Once at startup, asks EnemyFactory for spawn probabilities at the player's stage level. Each
 * entry with a positive ratio is stored on its own entity, where the special-enemy systems look it
 * up by type.
 */
using UnityEngine;
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class CalculateEnemySpawnProbabilitiesSystem : IInitializeSystem, ISetPool
	{
		Pool _pool;

		public CalculateEnemySpawnProbabilitiesSystem(){}
		public void SetPool(Pool pool) 
		{
			_pool = pool;
		}
		
		public void Initialize()
		{
			List<SpawnProbability> probabilities = EnemyFactory.CalculateSpawnProbabilities(PlayerUtils.GetGame().player.stageLevel);

			for (int i = 0; i < probabilities.Count; i++) {
				SpawnProbability probability = probabilities[i];
				// Zero or negative ratios get no entity, so lookups for that type find nothing.
				if(probability.ratio <= 0) continue;

				Debug.Log("PROB : " + probability.type + " : RATIO : " + probability.ratio);

				_pool.CreateEntity().AddEnemySpawnProbability(probability);
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
