/*
 * Per-entity integer speed value on the game pool.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	public class SpeedComponent : IComponent
	{
		public int value;
	}
}
