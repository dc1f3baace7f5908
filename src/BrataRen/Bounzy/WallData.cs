/*
 * Wall state: tier, health and price, how much each grows per upgrade, and the maximum level.
 */
namespace BrataRen.Bounzy
{
    public struct WallData
    {
        // Wall's current tier.
        public int currentTier;

        // Wall's current health.
        public int health;

        // Amount of health increase when wall is upgraded.
        public int healthPerLevel;

        // Wall's current price.
        public int price;

        // Amount of price increase when wall is upgraded.
        public int priceGainPerLevel;

        // Maximum level that wall can upgrade to.
        public int maxLevel;
    }
}
