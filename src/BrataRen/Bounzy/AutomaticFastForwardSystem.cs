/*
 * Runs every frame. ENEMIES_ADVANCING resets a frame counter and a done flag. During
 * PLAYER_ATTACKING the system counts frames, and once 300 is reached it multiplies each Unit or
 * HeroUnit rigidbody velocity by 1.7, only once per attack. Other statuses leave the counter
 * unchanged.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    public class AutomaticFastForwardSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        private int tick;
        private bool addedFastForward;
        
        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }
        
        public void Execute()
        {
            if (pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING)
            {
                tick = 0;
                addedFastForward = false;
            }
            else if (pool.gameStatus.value == GameStatus.PLAYER_ATTACKING)
            {
                tick += 1;
                
                // Counts Execute calls, not seconds; at 60 frames per second, 300 ticks is five
                // seconds.
                if (tick >= 300 && addedFastForward == false)
                {
                    addedFastForward = true;
                    
                    var allFairy = pool.GetEntities(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit));
                    foreach (var fairy in allFairy)
                    {
                        ((ViewController)fairy.view.controller).rigidbody.velocity *= 1.7f;
                    }
                }
            }
        }
    }
}
