/*
 * Unit placement, with frontline 0 and backside 1, the same numbering as HeroUnitType.
 */
namespace BrataRen.Bounzy
{
    public enum UnitType
    {
        Frontline = 0, Backside = 1
    }
}
