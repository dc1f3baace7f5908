/*
 * Creates one lane entity per grid column at start-up, indexed 0 to 5, each with a special enemy
 * spawn ratio of 100.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    public class InitializeLanesSystem : IInitializeSystem, ISetPool
    {
        Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            // Six matches the grid width of 6 set up in InitializeGameSystem.
            for (int i = 0; i < 6; i++)
            {
                pool.CreateEntity().AddLane(i).AddSpecialEnemySpawnRatio(100);
            }
        }
    }
}
