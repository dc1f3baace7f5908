/*
 * Flag component with no fields, marking a game entity as a spawn lane.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class SpawnLaneComponent : IComponent
    {

    }
}
