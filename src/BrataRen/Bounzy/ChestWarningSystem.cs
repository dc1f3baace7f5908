/*
 * When enemies start advancing, scans the whole grid for chest-carrying entities near the bottom.
 * It queues a "chest_warning" tutorial entity for each cell that qualifies, and TutorialSystem
 * later delivers those entries.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class ChestWarningSystem : IReactiveSystem, ISetPool
    {
        private Pool _pool;
        private const int CHEST_WARNING_DISTANCE = 2;

        public ChestWarningSystem ()
        {}

        public void SetPool (Pool pool)
        {
            _pool = pool;
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.GameStatus.OnEntityAdded();
            }
        }

        public void Execute (List<Entity> entities)
        {
            if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_ADVANCING)) {
                return;
            }

            GridComponent grid = _pool.grid;

            for (int y = grid.size.height - 1; y >= 0; y--)
            {
                for (int x = 0; x < grid.size.width; x++)
                {
                    Entity nodeEntity = grid.nodes[x, y];
                    // Cells may be null and are skipped; an entity filling several cells is
                    // checked once per cell.
                    if (nodeEntity == null || !nodeEntity.carriesChest) {
                        continue;
                    }

                    // A cell warns when the entity's bottom row is within two rows plus its speed
                    // of the last row. With height 10 and speed 1, a bottom index of 7 or more
                    // qualifies.
                    bool isChestWarning = GridUtils.GetBottomIndexY(nodeEntity) >= grid.size.height - CHEST_WARNING_DISTANCE - nodeEntity.speed.value;
                    if (isChestWarning) {
                        _pool.CreateEntity().AddTutorial("chest_warning");
                    }
                }
            }
        }
    }
}
