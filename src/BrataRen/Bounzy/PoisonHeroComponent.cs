/*
 * Per-entity poison damage, applied once and then removed by PoisonHeroSystem.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	public class PoisonHeroComponent : IComponent
	{
		public int Damage;
	}
}
