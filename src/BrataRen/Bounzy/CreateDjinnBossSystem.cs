/*
 * On entering the enemy spawning status, each newly spawned boss of type boss_djinn is marked as a
 * djinn and a djinn enemy, and its last position index starts at 0. Other boss types are left
 * alone.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy {
	public class CreateDjinnBossSystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		public CreateDjinnBossSystem(){}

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
				if(en.enemy.data.type == "boss_djinn")
				{
                    en.IsDjinn(true);
					en.IsDjinnEnemy(true);
					en.AddLastPositionIndex(0);
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
