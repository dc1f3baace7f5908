/*
 * Marker components plus SpawnAmount, a single-entity count that PickLanesSystem uses as the
 * number of lanes to mark.
 */
using Entitas;
using Entitas.CodeGenerator;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	[Game,  SingleEntity]
	public class SpawnAmountComponent : IComponent {
		public int value;
	}

	[Game]
	public class SpecialEnemyComponent : IComponent { }

	[Game]
	public class StrongEnemyComponent : IComponent { }
}
