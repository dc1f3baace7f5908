/*
 * Flag component with no fields, marking a game entity as a chest lane.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ChestLaneComponent : IComponent
    {

    }
}
