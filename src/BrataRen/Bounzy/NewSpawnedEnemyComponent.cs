/*
 * Marks an enemy created in the current spawn phase; it carries no data.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game]
	public class NewSpawnedEnemyComponent : IComponent {
	}
}
