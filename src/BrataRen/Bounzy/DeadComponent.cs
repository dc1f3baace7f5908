/*
 * Field-less flag component; HealthSystem destroys every game entity carrying it on its next
 * Execute.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class DeadComponent : IComponent
	{
		
	}
}
