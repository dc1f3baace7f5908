/*
 * Magic well state: tier, price and its growth per upgrade, the commander level that unlocks it, a
 * level difference used during onboarding, and the maximum level.
 */
namespace BrataRen.Bounzy
{
    public struct MagicWellData
    {
        // Magic well's current tier.
        public int currentTier;

        // Magic well's current price.
        public int price;

        // Amount of price increase when magic well is upgraded.
        public int priceGainPerLevel;

        // The level when it is unlocked.
        public int unlockOnCommanderLevel;

        // The level difference during the core intensive game period.
        public int onboardLevelDiff;

        // Maximum level that the magic well can upgrade to.
        public int maxLevel;
    }
}
