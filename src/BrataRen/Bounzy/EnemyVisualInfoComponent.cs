/*
 * Holds the visual key and enemy type string for an enemy's view.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game] // Data Based (Keys)
	public class EnemyVisualInfoComponent : IComponent {
		public string key;
		public string type;
	}
}
