using System;
using Entitas;
using Random = UnityEngine.Random;
using BrataRen.Framework.Context;
using BrataRen.Framework.LeanTween;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Context.Executors;

namespace BrataRen.Bounzy {
	[Game]
	public class WaveComponent : IComponent {
		public int value;
	}
}
