/*
 * Applies a one-shot physics push. When Force is added to an entity that also has View and is a
 * Unit or HeroUnit, strength times direction is added to the view's Rigidbody2D.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class ForceSystem : IReactiveSystem, IReactiveExecuteSystem
	{
		public TriggerOnEvent trigger {
			get { return Matcher.AllOf(GameMatcher.Force, GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit).OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			foreach (Entity entity in entities)
			{
				entity.view.controller.gameObject.GetComponent<Rigidbody2D>().AddForce(entity.force.strength * entity.force.direction);
				// Removing Force right after use means each push happens once; a new push needs
				// Force added again.
				entity.RemoveForce();
			}
		}
	}

	[Game]
	public class ForceComponent : IComponent
	{
		public float strength;
		public Vector3 direction;
	}
}
