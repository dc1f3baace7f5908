/*
 * Game component holding an integer ratio, set to 100 on each lane at start.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class SpecialEnemySpawnRatioComponent : IComponent
	{
		public int ratio;
	}
}
