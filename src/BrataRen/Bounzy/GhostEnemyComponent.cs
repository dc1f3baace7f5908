/*
 * Marks an enemy as a ghost enemy; it carries no data.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Idle
	public class GhostEnemyComponent : IComponent {
	}
}
