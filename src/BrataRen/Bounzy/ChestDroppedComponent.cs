/*
 * Single-entity component naming the pooled chest object to show when a chest drops.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class ChestDroppedComponent : IComponent
	{
		public string chestType;
	}
}
