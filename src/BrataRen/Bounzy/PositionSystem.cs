/*
 * Copies each triggered entity's position component onto its view controller. It applies only to
 * entities that have both a view and a position, so the view follows the component.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
	public class PositionSystem : IReactiveSystem
	{
		public TriggerOnEvent trigger
		{
			get
			{
				return Matcher.AllOf(GameMatcher.View, GameMatcher.Position)
                              .OnEntityAdded();
			}
		}

		public void Execute(List<Entity> entities)
		{
			foreach (var entity in entities)
			{
				entity.view.controller.position = new UnityEngine.Vector3(entity.position.value.x, entity.position.value.y, entity.position.value.z);

			}
		}
	}
}
