/*
 * Single-entity game component storing the hero unit data chosen for the backside slot.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game, SingleEntity]
    public class BacksideHeroUnit : IComponent
    {
        public HeroUnitData value;
    }
}
