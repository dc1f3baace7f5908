/*
 * Moves enemies down the grid when the status becomes ENEMIES_ADVANCING. Rows are walked from the
 * bottom up, and each enemy is moved from its origin cell by its speed, clamped so its footprint
 * stays on the grid. Warning and wall flags are then recomputed from the enemy's new bottom row. A
 * list of free middle-row cells is kept during the pass, and yanmo enemies landing in that band
 * are then moved to a random free cell.
 */
using Entitas;
using BrataRen.Framework.Services.AudioService;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace BrataRen.Bounzy {

	public class FallSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

		Pool _pool;
		Group _walkingEnemies;

		public void SetPool(Pool pool) {
			_pool = pool;
			_walkingEnemies = pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Speed).NoneOf(GameMatcher.Dead));
		}

		public void Execute(List<Entity> entities) {

			if (!_pool.gameStatusEntity.gameStatus.value.Equals(GameStatus.ENEMIES_ADVANCING)) {
				return;
			}
			GridComponent grid = _pool.grid;
			// Free cells are encoded as y * 100 + x and cover rows height-3 down to 2; the
			// encoding needs the grid width to stay below 100.
			List<int> spaces = new List<int>();
			List<Entity> _specials = new List<Entity>();
			for (int y = grid.size.height - 3; y > 1; y--) {
				for (int x = 0; x < grid.size.width; x++) {
					spaces.Add(y * 100 + x);
				}
			}
			for (int y = grid.size.height - 1; y >= 0; y--) {//从最后一行遍历
				if (y == grid.size.height - 1) {
					IAudio audio = GameServices.GetAudioService();
					audio.PlayEffect("enemyenter", 1, 1, false);
				}
				for (int x = 0; x < grid.size.width; x++) {
					Entity entity = grid.nodes[x, y];
					if (entity == null || !entity.hasNode || !entity.hasEnemy) {
						continue;
					}
					// Multi-cell enemies fill several nodes; only their origin node moves them, so
					// each enemy moves once per pass.
					if (entity.node.origin.x != x || entity.node.origin.y != y) {
						continue;
					}
					if (!entity.hasSpeed) {
						continue;
					}
					EnemyComponent enemy = entity.enemy;
					int speeds = entity.node.origin.y == 0 ? 1 : entity.speed.value;//如果是第一行就速度1
					// Example: height 8, enemy height 1, speed 2: from y 5 the sum 8 reaches the
					// height, so targetY clamps to 7; from y 3 it is 5.
					int targetY = (y + speeds + entity.enemy.data.size.height >= grid.size.height) ? grid.size.height - entity.enemy.data.size.height : y + speeds;//目标位置
					OutLog.LogNormal("==>FallSystem new pos:" + targetY);
					Index index = new Index(x, targetY);
					spaces.Remove(targetY * 100 + x);
					if (enemy.data.size.width > 1) {
						spaces.Remove(targetY * 100 + x + 1);
						spaces.Remove((targetY + 1) * 100 + x);
						spaces.Remove((targetY + 1) * 100 + x + 1);
					}
					GridUtils.Remove(_pool, entity);
					GridUtils.ForcePlace(_pool, entity, index, enemy.data.size);
					if (entity.enemy.data.type.Equals("yanmo") && targetY < grid.size.height - 2 && targetY > 1) {
						_specials.Add(entity);
					}
					// Example: height 8, speed 2: a damaging enemy is flagged once its bottom row
					// index is 5 or more.
					entity.isEnemyWarning = entity.hasEnemy && entity.enemy.data.damage > 0 && !(GridUtils.GetBottomIndexY(entity) < grid.size.height - 1 - entity.speed.value);
					entity.isHitWall = (GridUtils.GetBottomIndexY(entity) == grid.size.height - 1);
				}
			}
			foreach (var item in _specials) {
				if (spaces.Count > 0) {
					// Gives an index in 0..Count-1; the yanmo's previous origin goes back into the
					// free list so a later yanmo can land there.
					int r = Random.Range(0, spaces.Count * 100) % spaces.Count;
					int pos = spaces[r];
					OutLog.LogNormal("======>new pos:" + pos);
					spaces.Remove(pos);
					spaces.Add(item.node.origin.y * 100 + item.node.origin.x);
					int x = pos % 100;
					int y = pos / 100;
					Index index = new Index(x, y);
					GridUtils.Remove(_pool, item);
					GridUtils.ForcePlace(_pool, item, index, item.enemy.data.size);
					item.isEnemyWarning = GridUtils.GetBottomIndexY(item) >= grid.size.height - 1 - item.speed.value;
					item.isHitWall = (GridUtils.GetBottomIndexY(item) == grid.size.height - 1);
				}
			}
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
