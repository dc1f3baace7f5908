/*
 * Reacts to each finger-swipe input entity. When the swipe points mostly downward and starts low
 * enough on screen, every game entity with a View and a Unit or HeroUnit component gets
 * BringDownBalls, one cancel-attack use is counted, and the mage animation is set back to idle.
 * SetPools must run before Execute so both pools are set.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using yunCore;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// 当玩家向下swipe时，让所有已发射的fairy落下。
	/// </summary>
	public class AttackCancelSystem : IReactiveSystem, ISetPools
	{
		Pool gamePool, commonPool;

		public TriggerOnEvent trigger
		{
			get
			{
				return InputMatcher.FingerSwipe.OnEntityAdded();
			}
		}

		public void Execute (List<Entity> entities)
		{
			foreach (var e in entities)
			{
				var delta = e.fingerSwipe.finger.SwipeDelta;
				// Example: a delta of (3, -10) counts as downward because -10 < -3. The swipe must
				// also start below 87.5% of Screen.height, which is under 840 on a 960-pixel
				// screen.
				var startPos = e.fingerSwipe.finger.StartScreenPosition;
	            
				//向下swipe操作事件
				if (delta.y < -Mathf.Abs(delta.x) &&
				    startPos.y < Screen.height*0.875f)
				{
					//获取所有player发射的
					var fairyList = gamePool.GetGroup(Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)).GetEntities();

					StageUtils.IncreaseCancelAttackUsed();

					foreach (var f in fairyList)
					{
						// Skipping entities that already carry BringDownBalls keeps a repeated
						// swipe from adding the component twice.
						if (!f.hasBringDownBalls)
						{
							f.AddBringDownBalls((IntVector2) Vector2.zero);
						}
					}

					commonPool.CreateEntity().AddMageAnimation("idle");
				}
			}
		}
	    
		public void SetPools(Pools pools)
		{
			gamePool = pools.game;
			commonPool = pools.common;
		}
	}
}
