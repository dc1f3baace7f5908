/*
 * The six heroes, numbered 0 to 5, each marked as tank, melee or ranged.
 */
namespace BrataRen.Bounzy
{
    public enum HeroType
    {
        Juggernaut = 0,     // TANK
        Kamikaze   = 1,     // MELEE
        Ninja      = 2,     // MELEE
        PoisonIvy  = 3,     // RANGED
        Hotshot    = 4,     // RANGED
        Stormcaller = 5     // RANGED
    }
}
