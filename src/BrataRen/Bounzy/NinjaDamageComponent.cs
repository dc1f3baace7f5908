/*
 * Per-entity damage request that NinjaDamageSystem applies at most once and then removes.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	public class NinjaDamageComponent : IComponent
	{
		public int value;
	}
}
