/*
 * Advances the turn state machine whenever GameStatus is set. ENEMIES_MOVE_COMPLETE and
 * ENEMIES_ATTACKING go to ENEMIES_ATTACK_OVER, ENEMIES_ATTACK_OVER goes to WAITING_INPUT, and
 * PLAYER_ATTACK_OVER goes to ENEMIES_SPAWNING. Every other status, including STAGE_ENDED, is left
 * unchanged.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class GameStatusSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem
	{
		Pool pool;

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			if(pool.gameStatus.value.Equals(GameStatus.STAGE_ENDED))
				return;
			
			// The switch reads the pool's current status rather than the triggering entities, so
			// only the latest value decides the transition.
			switch(pool.gameStatus.value)
			{
				case GameStatus.ENEMIES_MOVE_COMPLETE:
					pool.ReplaceGameStatus(GameStatus.ENEMIES_ATTACK_OVER);
					break;
				
				case GameStatus.ENEMIES_ATTACK_OVER:
					pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
					break;
					
				case GameStatus.PLAYER_ATTACK_OVER:
					pool.ReplaceGameStatus(GameStatus.ENEMIES_SPAWNING);
					break;
					
				case GameStatus.ENEMIES_ATTACKING:
					pool.ReplaceGameStatus(GameStatus.ENEMIES_ATTACK_OVER);
					break;
				
			}
		}

		/// <summary>
		/// Must run before Execute, which reads the pool's single GameStatus.
		/// </summary>
		public void SetPool (Pool pool)
		{
			this.pool = pool;
		}
	}
}
