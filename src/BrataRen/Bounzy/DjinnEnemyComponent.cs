/*
 * Tag component with no data, attached to entities in the Game context.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class DjinnEnemyComponent : IComponent
    {
    }
}
