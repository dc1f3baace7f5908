/*
 * A product sold through the billing service: its id, its default price and the diamonds
 * (reward) and gold (rewardGold) it gives.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
    public struct Product
    {
        public string id;
        public float defaultPrice;
        public int reward;
        public int rewardGold;

        public override string ToString()
        {
            return "Product ID: " + id + " Price: " + defaultPrice + " Diamonds: " + reward + " Gold: " + rewardGold;
        }
    }
}
