/*
 * Flag component with no fields, marking a game entity as a boss lane.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class BossLaneComponent : IComponent
    {

    }
}
