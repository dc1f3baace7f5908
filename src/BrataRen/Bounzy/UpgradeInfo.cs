/*
 * Outcome of an upgrade check: available, a blocking reason, or ticket pass.
 */
namespace BrataRen.Bounzy
{
    public enum UpgradeInfo
    {
        AVAILABLE,
        INSUFFICENT_LEVEL,
        INSUFFICENT_CURRENCY,
        MAX_LEVEL,
        NOT_YET_UNLOCKED,
        TICKET_PASS
    }
}
