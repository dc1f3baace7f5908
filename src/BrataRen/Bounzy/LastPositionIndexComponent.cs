/*
 * Game component storing one integer y value for an entity.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class LastPositionIndexComponent : IComponent
    {
        public int y;
    }
}
