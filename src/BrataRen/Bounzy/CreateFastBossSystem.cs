/*
 * On entering the enemy spawning status, each newly spawned boss_fast boss moves to the front cell
 * of the lowest-indexed fast lane and keeps its size.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class CreateFastBossSystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		Group _fastLanes;
		public CreateFastBossSystem(){}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.BossEnemy));
			_fastLanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.FastLane));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;

			//find the closest fast lane
			int minIndex = 100;

			foreach (Entity el in _fastLanes.GetEntities()) 
			{
				if(el.lane.index < minIndex) {
					minIndex = el.lane.index;
				}
			}

			foreach(Entity en in _enemies.GetEntities())
			{
				if(en.enemy.data.type == "boss_fast")
				{
					// Removing first frees the boss's current cells before it is placed at the new
					// index.
					GridUtils.Remove(_pool, en);
					GridUtils.Place(_pool, en, new Index(minIndex,0), en.enemy.data.size);
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
