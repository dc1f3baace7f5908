/*
 * Flag component with no fields, belonging to the input context.
 */
using Entitas;

namespace BrataRen.Bounzy
{
	[Input]
	public class InsideGameAreaComponent : IComponent
	{
	}
}
