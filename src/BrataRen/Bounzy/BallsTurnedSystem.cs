/*
 * Whenever a Unit or HeroUnit component is removed, sets the status to PLAYER_ATTACK_OVER if no
 * entity has either component left. It does nothing once the stage has ended. The first time this
 * happens in the system's lifetime, it also sends the first_attack_over tutorial trigger.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// 所有的球和英雄都死掉的时候，标记进入状态PLAYER_ATTACK_OVER
	/// </summary>
	public class BallsTurnedSystem : IReactiveSystem, ISetPool
	{
		Pool pool;
		bool didFirstAttackFinish = false;

	    public void SetPool(Pool pool)
	    {
	        this.pool = pool;
	    }

		public void Execute (List<Entity> entities)
		{
			//过关后暂时保持发射球的状态，直到点击领取按钮才刷新状态
			if (pool.gameStatus.value.Equals (GameStatus.STAGE_ENDED))
			{
				return;
			}

			foreach (var e in entities)
			{
				if (pool.GetGroup (Matcher.AnyOf (GameMatcher.Unit, GameMatcher.HeroUnit)).GetEntities ().Length == 0)
				{
					pool.ReplaceGameStatus (GameStatus.PLAYER_ATTACK_OVER);
					if (!didFirstAttackFinish)
					{
						didFirstAttackFinish = true;
						TutorialController.context.AddTrigger ("first_attack_over");
					}
				}
			}
		}

		public TriggerOnEvent trigger
		{
			get
			{
				return Matcher.AnyOf (GameMatcher.Unit, GameMatcher.HeroUnit).OnEntityRemoved();
			}
		}
	}
}
