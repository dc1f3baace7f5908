/*
 * Plain data holder for one gacha tier of a live event: a prefab name, a cost, min/max pairs for
 * resources and rewards, and its entries. The parameterless constructor leaves the numbers at 0
 * and Items null; the other constructor copies each argument as given.
 */
namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains all the data associated to a LiveEvent Gacha tier
    /// </summary>
    public class LiveEventGachaTierRO
    {
        // ATTRIBUTES
        public string PrefabName { get; set; }
        public int Cost { get; set; }
        public int MinResource { get; set; }
        public int MaxResource { get; set; }
        public int MinRewards { get; set; }
        public int MaxRewards { get; set; }
        /// <summary>
        /// Array of gacha entries
        /// </summary>
        public LiveEventGachaEntryRO[] Items;

        public LiveEventGachaTierRO()
        {
        }

        public LiveEventGachaTierRO(string i_prefabName, int i_cost, int i_minResource, int i_maxResource, int i_minRewards, int i_maxRewards, LiveEventGachaEntryRO[] i_items)
        {
            PrefabName = i_prefabName;
            Cost = i_cost;
            MinResource = i_minResource;
            MaxResource = i_maxResource;
            MinRewards = i_minRewards;
            MaxRewards = i_maxRewards;
            // Stores the caller's array reference, so later changes to that array show through
            // Items.
            Items = i_items;
        }
    }
}
