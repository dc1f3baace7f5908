/*
 * Single-entity game component storing the chosen frontline hero unit data; HeroUnitSystem
 * replaces it.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game, SingleEntity]
    public class FrontlineHeroUnit : IComponent
    {
        public HeroUnitData value;
    }
}
