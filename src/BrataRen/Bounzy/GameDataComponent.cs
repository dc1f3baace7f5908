/*
 * Single-entity game component holding one shared attack direction vector.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class GameDataComponent : IComponent
	{
		public Vector3 attackDirection;
	}
}
