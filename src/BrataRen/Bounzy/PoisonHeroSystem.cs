/*
 * When GameStatus becomes ENEMIES_ADVANCING while any enemy exists, each entity carrying
 * PoisonHero takes its stored damage as type-1 damage and loses the component, so the poison
 * applies once. A pooled poison particle is parented to its view. All spawned particles are
 * tracked in a list and returned to the object pool one second later.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class PoisonHeroSystem : IReactiveSystem, ISetPool, IInitializeSystem, IReactiveExecuteSystem
	{
		Pool pool;
		HeroUnitData heroUnit;
		/// <summary>
		/// Created in Initialize, so Initialize must run before Execute.
		/// </summary>
		List<GameObject> particles;

		public void Initialize ()
		{
			particles = new List<GameObject>();
		}

		public void SetPool (Pool pool)
		{
			this.pool = pool;
			this.heroUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.PoisonIvy);
		}

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}

		public void Execute (System.Collections.Generic.List<Entity> entities)
		{
			foreach (Entity e in entities)
			{
				if(e.gameStatus.value.Equals(GameStatus.ENEMIES_ADVANCING) && pool.GetGroup(GameMatcher.Enemy).count > 0)
				{
					Entity[] poisonHeroEntities = pool.GetGroup(GameMatcher.PoisonHero).GetEntities();
					foreach(Entity entity in poisonHeroEntities)
					{
						// The target view needs an EnemyViewController, and its earlier particles
						// are returned first.
						entity.view.controller.gameObject.GetComponent<EnemyViewController>().ReturnParticles();
						
						GameObject poisonDamage = ObjectPool.GetInstance().GetObject("PoisonivyDamage");
						poisonDamage.gameObject.transform.position = entity.view.controller.gameObject.transform.position;
						poisonDamage.gameObject.transform.SetParent(entity.view.controller.gameObject.transform);
						poisonDamage.transform.localScale = Vector3.one * 0.7f;
						poisonDamage.SetActive(true);
						particles.Add(poisonDamage);
						
						// One delayed call is scheduled per entity. The first to fire returns
						// every listed particle, and later calls find the list empty unless new
						// particles were added in between.
						LeanTween.delayedCall(1, ReturnParticles);
						
						entity.health.ApplyDamage(new Damage(entity.poisonHero.Damage, 1));
						StageUtils.GiveDamageWithHeroUnit(heroUnit.id, heroUnit.level, entity.poisonHero.Damage);
						entity.RemovePoisonHero();
					}
					
					// Plays one sound for the whole batch, and only if at least one entity was
					// poisoned.
					if(poisonHeroEntities.Length > 0)
					{
						GameServices.GetAudioService().PlayEffect("poison_ivy_touch");
					}
				}
			}
		}

		/// <summary>
		/// Returns every tracked particle to the object pool and empties the list.
		/// </summary>
		void ReturnParticles()
		{
			foreach(GameObject go in particles)
			{
				ObjectPool.GetInstance().ReturnObject(go);
			}
			particles.Clear();
		}
	}
}
