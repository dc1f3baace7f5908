/*
 * Consumes NinjaDamage requests. While the pool's ninja hero has hits left, each request on an
 * entity with Health spends one hit and queues its value as type-1 damage. The request is removed
 * either way, so unserved requests are dropped.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class NinjaDamageSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem
	{
		Pool pool;
		HeroUnitData heroUnit;
		
		public TriggerOnEvent trigger {
			get { return GameMatcher.NinjaDamage.OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			foreach (Entity entity in entities)
			{
				if (pool.hasNinjaHero && pool.ninjaHero.hitCount > 0)
				{
					if (entity.hasHealth)
					{
						// Entities without Health use up no hit.
						pool.ReplaceNinjaHero(pool.ninjaHero.hitCount - 1);
						entity.health.ApplyDamage(new Damage(entity.ninjaDamage.value, 1));
						StageUtils.GiveDamageWithHeroUnit(heroUnit.id, heroUnit.level, entity.ninjaDamage.value);
					}
				}
				
				entity.RemoveNinjaDamage();
			}
		}

		public void SetPool (Pool pool)
		{
			this.pool = pool;
			this.heroUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.Ninja);
		}
	}
}
