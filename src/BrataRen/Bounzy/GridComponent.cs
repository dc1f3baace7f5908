/*
 * Single-entity grid with its size and an x-by-y array of occupying entities.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
	[Game]
	[SingleEntity]
	public class GridComponent : IComponent
	{
		public Size size;
		public Entity[,] nodes;
	}
}
