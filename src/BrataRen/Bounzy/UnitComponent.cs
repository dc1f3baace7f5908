/*
 * UnitData of a launched unit, attached by UnitSystem.CreateUnit.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class UnitComponent : IComponent
    {
        public UnitData data;
    }
}
