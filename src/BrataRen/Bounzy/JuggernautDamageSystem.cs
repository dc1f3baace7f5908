/*
 * Spends a shared damage budget on entities the juggernaut touches. Each touched entity with
 * Health gets type-1 damage of at most its current health, that amount is taken from the budget,
 * and the touched flag is then cleared.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class JuggernautDamageSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem
	{
		Pool pool;
		HeroUnitData heroUnit;
		
		public TriggerOnEvent trigger {
			get { return GameMatcher.JuggernautTouched.OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			foreach(Entity entity in entities)
			{
				if(pool.hasJuggernautRemainingDamage && pool.juggernautRemainingDamage.value > 0)
				{
					if (entity.hasHealth)
					{
						// Budget 10 against health 4 queues 4 and leaves 6; against health 15 it
						// queues 10 and leaves 0. Damage already queued isn't counted.
						int damageToApply = Mathf.Min(entity.health.value, pool.juggernautRemainingDamage.value);
						entity.health.ApplyDamage(new Damage(damageToApply, 1));
						StageUtils.GiveDamageWithHeroUnit(heroUnit.id, heroUnit.level, damageToApply);
						pool.ReplaceJuggernautRemainingDamage(pool.juggernautRemainingDamage.value - damageToApply);
					}
				}
				entity.IsJuggernautTouched(false);
			}
		}

		public void SetPool (Pool pool)
		{
			this.pool = pool;
			// The hero data is looked up once, when the pool is set.
			this.heroUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.Juggernaut);
		}
	}
}
