/*
 * Flag component with no fields, belonging to the game context.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class LightningStrikePowerUpComponent : IComponent
	{
	}
}
