/*
 * When BringDownBalls is added to an entity, drops it, but only entities with a View and a Unit or
 * HeroUnit pass ensureComponents. The collider becomes a trigger, the velocity is zeroed, a
 * downward force of 1000 is applied and the entity is marked dead. Units whose collider was solid
 * also get a destroy particle at double scale at their position. That particle returns to the
 * object pool after twice its duration.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using yunCore;

namespace BrataRen.Bounzy
{
	public class BringDownBallsSystem : IReactiveSystem, IEnsureComponents
	{
		public TriggerOnEvent trigger
		{
			get
			{
				return GameMatcher.BringDownBalls.OnEntityAdded();
			}
		}

		public IMatcher ensureComponents
		{
			get
			{
				return Matcher.AllOf (GameMatcher.View).AnyOf (GameMatcher.HeroUnit, GameMatcher.Unit);
			}
		}
		
		public void Execute (List<Entity> entities)
		{
			bool needRecovery = false;
			foreach (var e in entities)
			{
				if (e.view.controller.gameObject.transform.position.y < -8.8f)
	            {
	                e.isDead = true;
	            }

				ViewController vc = (ViewController)e.view.controller;
	            // Set again for each entity, so each unit's particle depends only on its own
	            // collider.
	            needRecovery = !vc.collider.isTrigger;
	            vc.collider.isTrigger = true;

	            e.view.controller.gameObject.GetComponent<Rigidbody2D>().
	                velocity = new Vector2(0, 0);
	            e.view.controller.gameObject.GetComponent<Rigidbody2D>().
	                AddForce(new Vector2(0,-1)* 1000f);

	            e.isDead = true;
	            
	            if (needRecovery)
	            {
	                GameObject particle = ObjectPool.GetInstance().GetObject("destroy_unit_particle");
	                particle.transform.localScale = Vector3.one * 2f;
	                particle.transform.GetChild(0).localScale = Vector3.one * 2f;
	                particle.transform.position = e.view.controller.position;
	                particle.SetActive(true);

	                float duration = particle.GetComponent<ParticleSystem>().main.duration;
	                Util.DelayedCall(duration * 2, () =>
	                {
	                    ObjectPool.GetInstance().ReturnObject(particle);
	                });
	            }
			}
		}
	}
}
