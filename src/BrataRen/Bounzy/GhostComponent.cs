/*
 * Holds whether an enemy's ghost state is currently on.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Idle
	public class GhostComponent : IComponent {
		public bool isActive;
	}
}
