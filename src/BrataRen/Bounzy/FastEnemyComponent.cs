/*
 * Marks an enemy entity as fast; it carries no data.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Idle
	public class FastEnemyComponent : IComponent {
	}
}
