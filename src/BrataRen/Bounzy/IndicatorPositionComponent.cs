/*
 * Single-entity game component holding the world position for the first-unit indicator.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

namespace BrataRen.Bounzy
{
	[Game, SingleEntity]
	public class IndicatorPositionComponent : IComponent
	{
		public Vector3 value;
	}
}
