/*
 * Flag FallSystem sets when an enemy's bottom touches the last grid row.
 */
using Entitas;
using System;
using Random = UnityEngine.Random;

using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	[Game]
	public class HitWallComponent : IComponent { }
}
