/*
 * Game component holding a lane's index; InitializeLanesSystem assigns indices 0 to 5.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class LaneComponent : IComponent
    {
        public int index;
    }
}
