/*
 * Field-less flag component; only its presence on a game entity carries meaning.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class StormcallerHeroComponent : IComponent
	{
		
	}
}
