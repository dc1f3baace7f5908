/*
 * Counts down the last-hit time during an attack, in steps of at least 0.1 s. After each step it
 * tells the UI whether to show the end-attack control.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class LastHitSystem : IExecuteSystem, ISetPool
	{
		Pool pool;

		float timer;
		bool showEndAttack;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

		public void Execute()
		{
			timer += Time.deltaTime;
			if (timer < 0.1f)
				return;
			
			if (pool.gameStatus.value == GameStatus.PLAYER_ATTACKING)
			{
				if (pool.lastHit.time <= 0)
				{
					showEndAttack = true;
				}
				else
				{
					showEndAttack = false;
					// This subtracts the whole accumulated step, for example 0.12 s, not a fixed
					// 0.1 s.
					pool.lastHit.time -= timer;
				}
			}
			else if(pool.gameStatus.value == GameStatus.PLAYER_START_ATTACK)
			{
				// Entering an attack resets the countdown to 4 s and hides the control until the
				// countdown reaches zero.
				pool.lastHit.time = 4;
				showEndAttack = false;
			}
			timer = 0;
			UiUtils.UpdateEndAttackStatus (showEndAttack);
		}
	}
}
