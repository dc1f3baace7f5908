/*
 * Game component that attaches hero unit data to an entity.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
	public class HeroUnitComponent : IComponent
	{
        public HeroUnitData data;
	}
}
