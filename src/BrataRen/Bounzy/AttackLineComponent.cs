/*
 * Game component tying an entity to the AttackLineController that draws one attack-line segment.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class AttackLineComponent : IComponent
	{
		public AttackLineController controller;
	}
}
