/*
 * Holds the SpawnProbability data attached to an enemy entity.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Data Based
	public class EnemySpawnProbabilityComponent : IComponent {
		public SpawnProbability probability;
	}
}
