/*
 * Positions grid entities in world space. When an entity with both Health and Node triggers the
 * system, its view moves to the average world position of the cells it covers.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class GridSystem : IReactiveSystem, IReactiveExecuteSystem
	{
		public TriggerOnEvent trigger {
			get { return Matcher.AllOf(GameMatcher.Health, GameMatcher.Node).OnEntityAdded(); }
		}

		public void Execute (List<Entity> entities)
		{
			foreach(var entity in entities)
			{
				entity.view.controller.position = GetWorldGridPosition(entity.node.indices);
			}
		}

		/// <summary>
		/// Each cell maps to x = 2.03*col - 5.063 and y = 10.53 - 2.03*row at z 15, and the results
		/// are averaged. For example, cells (0,0) and (1,0) give (-4.048, 10.53, 15). An empty
		/// array gives NaN components.
		/// </summary>
		public static Vector3 GetWorldGridPosition(Index[] indeces)
		{
			Vector3 averageWorldPos = Vector3.zero;
			
			foreach(Index i in indeces)
			{
				float xWorldIndex = i.x * 2.03f - 5.063f;
				float yWorldIndex = 10.53f - i.y * 2.03f;
				
				averageWorldPos += new Vector3(xWorldIndex, yWorldIndex, 15f);
			}
			
			return averageWorldPos / (float) indeces.Length;
		}
	}
}
