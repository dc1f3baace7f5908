/*
 * While the game is in PLAYER_ATTACKING, a finger held down creates the single AttackFastForward
 * flag entity and multiplies the rigidbody velocity of every viewed Unit or HeroUnit by 1.5.
 * Releasing the finger destroys that flag and divides those velocities by 1.5. The flag guards
 * both sides, so repeated held-down events do not stack the speed-up, and a release with no flag
 * does nothing.
 */
using System.Collections.Generic;
using Entitas;
using yunCore;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// 按住屏幕时，设置FastForward
	/// </summary>
	public class AttackFastForwardSystem : IMultiReactiveSystem, ISetPools
	{
		private Pool gamePool;

		public TriggerOnEvent[] triggers
		{
			get
			{
				return new[]
				{
					InputMatcher.FingerHeldDown.OnEntityAdded(), InputMatcher.FingerHeldUp.OnEntityAdded()
				};
			}
		}

		public void Execute (List<Entity> entities)
		{
			foreach (var e in entities)
			{
				if (e.hasFingerHeldDown)
				{
					if (!gamePool.isAttackFastForward && 
					    gamePool.gameStatus.value == GameStatus.PLAYER_ATTACKING)
					{
						gamePool.CreateEntity().IsAttackFastForward(true);

						var allFairy = gamePool.GetEntities(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit));
						foreach (var fairy in allFairy)
						{
							if (!fairy.hasView) continue;
							((ViewController)fairy.view.controller).rigidbody.velocity *= 1.5f;
						}
					}
				}
				// Release does not check the game status, so a speed-up begun during an attack is
				// undone even if the status has changed since.
				if (e.hasFingerHeldUp)
				{
					if (gamePool.isAttackFastForward)
					{
						gamePool.DestroyEntity(gamePool.attackFastForwardEntity);

						var allFairy = gamePool.GetEntities(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit));
						foreach (var fairy in allFairy)
						{
							if (!fairy.hasView) continue;
							((ViewController)fairy.view.controller).rigidbody.velocity /= 1.5f;
						}
					}
				}
			}
		}

		public void SetPools (Pools pools)
		{
			gamePool = pools.game;
		}
	}
}
