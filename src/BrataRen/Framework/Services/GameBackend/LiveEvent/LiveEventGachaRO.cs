using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains all the data associated to a LiveEvent Gacha
    /// </summary>
    public class LiveEventGachaRO
    {
        public LiveEventGachaRO()
        {
            GachaTierMap = new Dictionary<string, LiveEventGachaTierRO>();
        }

        public LiveEventGachaRO(Dictionary<string, LiveEventGachaTierRO> i_gachaTierMap)
        {
            GachaTierMap = i_gachaTierMap;
        }
        // ATTRIBUTES
        /// <summary>
        /// Map of gacha tiers
        /// </summary>
        public Dictionary<string, LiveEventGachaTierRO> GachaTierMap { get; set; }

    }
}
