namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains all the data associated to a LiveEvent Gacha entry
    /// </summary>
    public class LiveEventGachaEntryRO
    {
        public LiveEventGachaEntryRO()
        {
        }

        public LiveEventGachaEntryRO(string i_rewardId, int i_weight, int i_quantity)
        {
            RewardId = i_rewardId;
            Weight = i_weight;
            Quantity = i_quantity;
        }

        // ATTRIBUTES
        public string RewardId { get; set; }
        public int Weight { get; set; }
        public int Quantity { get; set; }
    }
}
