/*
 * Two single-entity components: a commander flag and a map from string keys to integer counts.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy {
	[Game,SingleEntity]
	public class CommanderComponent : IComponent {}
	[Game,SingleEntity]
	public class EnemyCountComponent : IComponent {
		public Dictionary<string, int> map = new Dictionary<string, int>();
	}
}
