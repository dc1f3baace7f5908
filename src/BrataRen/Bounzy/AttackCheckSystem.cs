/*
 * Each time the GameStatus component is added, opens the attack-container UI when the status is
 * PLAYER_ATTACKING and closes it otherwise.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using yunCore;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// 检查是否需要开启AttackModel界面(使用英雄特殊能力界面)
	/// </summary>
	public class AttackCheckSystem : IReactiveSystem, ISetPool
	{
	    Pool pool;

	    public TriggerOnEvent trigger
	    {
	        get
	        {
	            return GameMatcher.GameStatus.OnEntityAdded();
	        }
	    }

		public void SetPool (Pool pool)
		{
			this.pool = pool;
		}

		public void Execute (List<Entity> entities)
		{
			foreach (var e in entities)
			{
				// Reads the pool's current status rather than the triggering entity, so every
				// entity in one batch repeats the same open or close call.
				if (pool.gameStatus.value == GameStatus.PLAYER_ATTACKING)
				{
					UiUtils.OpenAttackContainerStatus();
				}
				else
				{
					UiUtils.CloseAttackContainerStatus();
				}
			}
		}
	}
}
