/*
 * On entering the enemy spawning status, newly spawned enemies without speed get the speed held in
 * their enemy data.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class AddSpeedToEnemySystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		public AddSpeedToEnemySystem(){}
		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.Speed));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;
			
			foreach (Entity e in _enemies.GetEntities()) 
			{
				// A negative speed adds nothing, so that enemy stays in the group and is checked
				// again next time; a speed of zero is still added.
				if(e.enemy.data.speed >= 0)
					e.AddSpeed(e.enemy.data.speed);
			}
		}
			
		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
