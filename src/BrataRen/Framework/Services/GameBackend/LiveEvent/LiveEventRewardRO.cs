using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains all the data associated to a Tiers-ordered Live Event Reward 
    /// </summary>
    public class LiveEventRewardRO
    {
        public LiveEventRewardRO()
        {
        }

        public LiveEventRewardRO(string i_id)
        {
            ID = i_id;
        }

        public LiveEventRewardRO(string i_id, List<LiveEventRewardTierRO> i_tiers)
        {
            ID = i_id;
            Tiers = i_tiers;
        }

        // ATTRIBUTES
        // Reward ID
        public string ID { get; set; }
        // Array of Rewards ordered by Tiers
        public List<LiveEventRewardTierRO> Tiers { get; set; }
    }
}
