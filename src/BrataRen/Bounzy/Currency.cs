/*
 * Currency kinds, numbered zero to three as listed.
 */
namespace BrataRen.Bounzy
{
    public enum Currency
    {
        Soft = 0,   // Gold
        Hard = 1,   // Diamond
        Real = 2,   // Ad or IAP
        Star = 3    // PASS
    }
}
