/*
 * Single-entity component holding the current GameStatus, which several systems match on.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class GameStatusComponent : IComponent
	{
		public GameStatus value;
	}
}
