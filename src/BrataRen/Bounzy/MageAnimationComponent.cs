/*
 * Common-context component naming an animator trigger for MageAnimationSystem to fire.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Common]
	public class MageAnimationComponent : IComponent
	{
        public string name;
	}
}
