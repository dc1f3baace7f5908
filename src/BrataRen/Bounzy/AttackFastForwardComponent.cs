/*
 * Single-entity flag marking that the held-finger attack fast-forward is active.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class AttackFastForwardComponent : IComponent
	{
	}
}
