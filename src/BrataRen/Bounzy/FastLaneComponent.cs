/*
 * Flag component with no fields, marking a game entity as a fast lane.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class FastLaneComponent : IComponent
    {

    }
}
