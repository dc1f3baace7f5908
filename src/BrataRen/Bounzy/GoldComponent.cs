/*
 * Single-entity Meta-pool component storing one integer gold value.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Meta]
	[SingleEntity]
	public class GoldComponent : IComponent
	{
		public int value;
	}
}
