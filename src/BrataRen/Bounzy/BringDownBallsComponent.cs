/*
 * Single-entity marker; the swipe-cancel code sets its IntVector2 value to zero.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class BringDownBallsComponent : IComponent
	{
		public IntVector2 value;
	}
}
