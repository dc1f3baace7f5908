/*
 * Single-entity flag component whose generated members use the carries prefix instead of is.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	[CustomPrefix("carries")]
	public class ChestComponent : IComponent
	{
	}
}
