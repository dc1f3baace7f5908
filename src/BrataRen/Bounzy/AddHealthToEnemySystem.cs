/*
 * On entering the enemy spawning status, every newly spawned enemy without health gets the
 * starting health from its enemy data and an empty damage list.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class AddHealthToEnemySystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		public AddHealthToEnemySystem() {}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			// NoneOf(Health) keeps an enemy from getting a second Health component on later status
			// changes.
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.Health));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;
			
			foreach (Entity e in _enemies.GetEntities()) 
			{
				e.AddHealth(e.enemy.data.health, new List<Damage>());
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
