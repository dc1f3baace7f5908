/*
 * Single-entity count of hits the ninja hero may still deal.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class NinjaHeroComponent : IComponent
	{
		public int hitCount;
	}
}
