/*
 * Flag marking boss enemies; boss systems filter new spawns by it.
 */
using Entitas;

namespace BrataRen.Bounzy {
	[Game]
	public class BossEnemyComponent : IComponent {}
}
