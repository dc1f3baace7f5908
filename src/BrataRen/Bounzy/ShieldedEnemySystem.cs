/*
 * Two flag components; CreateEnemy sets Shield after a probability roll.
 */
using Entitas;
using System;
using Random = UnityEngine.Random;
using UnityEngine;

namespace BrataRen.Bounzy {
	[Game]
	public class ShieldComponent : IComponent { }

	[Game]
	public class ShieldedEnemyComponent : IComponent { }
}
