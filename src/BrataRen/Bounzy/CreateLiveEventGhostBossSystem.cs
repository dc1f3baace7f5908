using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Observes newly spawned boss enemies and changes enemy type
    /// to be ghosts if they are ghost type.
    /// This system only effects the live event regions.
    /// </summary>
    public class CreateLiveEventGhostBossSystem : IReactiveSystem, ISetPool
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
				foreach (var enemy in _enemies.GetEntities())
				{
					if (enemy.enemy.data.type == "boss_ghost")
					{
						enemy.AddGhost(true);
					}
				}
			}
		}
	}
}
