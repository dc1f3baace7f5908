/*
 * On entering the enemy spawning status, every newly spawned boss whose type is boss_ghost gets a
 * Ghost component set to true. Other bosses are untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class CreateGhostBossSystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		public CreateGhostBossSystem(){}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.BossEnemy));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;
			
			foreach(Entity en in _enemies.GetEntities())
			{
				if(en.enemy.data.type == "boss_ghost")
				{
					en.AddGhost(true);
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
