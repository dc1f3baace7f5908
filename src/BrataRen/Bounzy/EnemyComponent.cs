/*
 * Holds the EnemyData an enemy entity was created from.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Data Based
	public class EnemyComponent : IComponent {
		public EnemyData data;
	}
}
