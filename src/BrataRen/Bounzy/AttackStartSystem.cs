/*
 * When the AttackStart flag is added, switches the game status to PLAYER_START_ATTACK and
 * broadcasts the combo-recover and attack-start events. It then clears the flag so it can be set
 * again and starts the mage's attack animation.
 */
using System.Collections.Generic;
using Entitas;
using yunCore;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// 监听游戏状态是否切换到"攻击阶段"，开启攻击动画
	/// </summary>
	public class AttackStartSystem : IReactiveSystem, ISetPools
	{
	    private Pool gamePool;
	    private Pool commonPool;
	    
		public TriggerOnEvent trigger
		{
			get
			{
				return GameMatcher.AttackStart.OnEntityAdded();
			}
		}

		public void Execute (List<Entity> entities)
		{
			gamePool.ReplaceGameStatus (GameStatus.PLAYER_START_ATTACK);

			EventDispatcher.Broadcast (EventName.EV_RecoverCombo);
			EventDispatcher.Broadcast (EventName.EV_attackStart);

			gamePool.isAttackStart = false;

			commonPool.CreateEntity().AddMageAnimation("attack");
		}

		public void SetPools (Pools pools)
		{
			gamePool = pools.game;
			commonPool = pools.common;
		}
	}
}
