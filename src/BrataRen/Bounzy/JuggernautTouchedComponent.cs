/*
 * Flag component; JuggernautDamageSystem reacts when it is added, then clears it.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class JuggernautTouchedComponent : IComponent
	{
		
	}
}
