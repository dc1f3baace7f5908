using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Observes newly spawned boss enemies and changes enemy type
    /// to be regenerator if they are regenerator type.
    /// </summary>
    public class CreateRegeneratorBossSystem : IReactiveSystem, ISetPool
    {
		Pool _pool;
		Group _enemies;

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.BossEnemy));
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
			
		public void Execute (List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
			{
				return;
			}
			else
			{
				foreach (Entity enemy in _enemies.GetEntities())
				{
					if (enemy.enemy.data.type == "boss_regenerator")
					{
						enemy.AddRegenerator(enemy.enemy.data.health, enemy.enemy.data.heal);
					}
				}
			}
		}
	}
}
