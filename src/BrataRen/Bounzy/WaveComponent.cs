/*
 * Holds the wave index an enemy was created in, set by CreateEnemy.
 */
using System;
using Entitas;
using Random = UnityEngine.Random;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	[Game]
	public class WaveComponent : IComponent {
		public int value;
	}
}
