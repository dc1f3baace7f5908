/*
 * When the game status becomes enemy spawning, each newly spawned enemy that still has visual info
 * gets its visual, health bar color and prefab. Its visual info is then removed, which drops it
 * from the group so it is handled only once.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy {
	public class AddEnemyVisualSystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		Group _lanes;
		public AddEnemyVisualSystem() {}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.EnemyVisualInfo));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;
			
			foreach (Entity e in _enemies.GetEntities()) 
			{
				// These values come from whatever enemy and visual info the entity holds now, so
				// enemy swaps made by the special-enemy systems only show here if those systems
				// ran first.
				e.AddEnemyVisual(e.enemyVisualInfo.key, e.enemyVisualInfo.type);
				e.AddEnemyHealthBarColor(EnemyVisualFactory.Instance.GetEnemyHealthBarColor(e.enemy.data.type));

				e.AddPrefab(e.enemy.data.prefab);

				e.RemoveEnemyVisualInfo();
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
