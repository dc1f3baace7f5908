/*
 * Hero placement: frontline is 0, backside is 1.
 */
namespace BrataRen.Bounzy
{
    public enum HeroUnitType
    {
        Frontline = 0,
        Backside = 1
    }
}
