/*
 * Grid placement of an entity: its origin cell and every cell it covers, set and reset by
 * GridUtils.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Game]
	public class NodeComponent : IComponent
	{
		public Index origin;
		public Index[] indices;
	}
}
