/*
 * On the chest wave, PickChestLaneSystem flags one random ordinary lane as a chest and spawn lane.
 * CreateChestSystem then finds the newly spawned enemy in that lane's front grid cell, swaps it
 * for a strong chest-carrying enemy and clears the flag. Both act only in the enemy spawning
 * status.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class CreateChestSystem : IReactiveSystem, ISetPool
	{
		Pool _pool;
		Group _enemies;
		Group _lanes;
		public CreateChestSystem(){}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy));
			// Only spawn lanes flagged for a chest count, and boss lanes are left out.
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane, GameMatcher.ChestLane).NoneOf(GameMatcher.BossLane));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;

			foreach (Entity ln in _lanes.GetEntities()) {
				foreach(Entity en in _enemies.GetEntities())
				{
					if(_pool.grid.nodes[ln.lane.index, 0] == en)
					{
						EnemyData data = EnemyFactory.CreateForStage(PlayerUtils.GetGame().world.stage.level, "strong");
						en.ReplaceEnemy(data);
						en.ReplaceEnemyVisualInfo("ChestEnemy", "strong");
						en.carriesChest = true;
						// Clearing the flag removes the lane from the group, so each flagged lane
						// yields one chest.
						ln.isChestLane = false;

						TutorialController.context.AddTrigger("chest_spawned");
						// Stops at the first match in this lane, and the outer loop moves on to
						// the next chest lane.
						break;
					}
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}

	public class PickChestLaneSystem : IReactiveSystem, ISetPool
	{
		Pool _pool;
		Group _lanes;
		public PickChestLaneSystem(){}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			// Candidates are lanes that are neither fast nor boss lanes.
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.Lane).NoneOf(GameMatcher.FastLane, GameMatcher.BossLane));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;

			if(PlayerUtils.GetGame().world.stage.currentWaveIndex != PlayerUtils.GetGame().world.stage.chestWave)
				return;

			// Integer Random.Range excludes its upper bound, so num is a position from 0 to
			// count-1. For example, with 4 lanes num is 0 to 3, and the fourth lane is picked when
			// num is 3.
			int num = UnityEngine.Random.Range(0, _lanes.GetEntities().Length);
			int i = 0;

			foreach(Entity lane in _lanes.GetEntities())
			{
				if(i++ == num)
				{
					lane.isChestLane = true;
					lane.isSpawnLane = true;
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
