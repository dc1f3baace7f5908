/*
 * Forge state: tier, unit power and price, the amount each grows per upgrade, and the maximum
 * level.
 */
namespace BrataRen.Bounzy
{
    public struct ForgeData
    {
        // Forge's current tier.
        public int currentTier;

        // Forge's unit power.
        public int unitPower;

        // Amount of power increase when forge is upgraded.
        public int unitPowerGainPerLevel;

        // Forge's current price.
        public int price;

        // Amount of price increase when forge is upgraded
        public int priceGainPerLevel;

        // Maximum level that the forge can upgrade to.
        public int maxLevel;
    }
}
