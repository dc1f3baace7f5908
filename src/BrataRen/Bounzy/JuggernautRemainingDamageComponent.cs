/*
 * Single-entity damage budget that JuggernautDamageSystem draws down per touched entity.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class JuggernautRemainingDamageComponent : IComponent
	{
		public int value;
	}
}
