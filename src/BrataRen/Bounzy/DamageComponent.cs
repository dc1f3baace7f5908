/*
 * Integer damage amount, copied from unit or hero data at launch.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class DamageComponent : IComponent
    {
        public int value;
    }
}
