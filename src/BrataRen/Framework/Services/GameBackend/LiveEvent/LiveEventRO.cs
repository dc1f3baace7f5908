/*
 * Carries one live event between the backend and the game. The mock backend service keeps these in
 * memory keyed by ID and matches the active one by ID. LiveEventService builds its event data,
 * event and details from the one it receives. Every property is a plain settable value with no
 * checks.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LiveEvent
{
    /// <summary>
    /// Contains all the data associated to a LiveEvent
    /// </summary>
    public class LiveEventRO
    {
        /// <summary>
        /// Leaves every property at its default: null for strings and references, false, zero
        /// timestamps, and the zero value of the status enum.
        /// </summary>
        public LiveEventRO()
        {
        }

        /// <summary>
        /// Copies each argument into the property of the same name. The reward, gacha and
        /// dictionary references are kept as given, so the caller's later changes to those objects
        /// show through here.
        /// </summary>
        public LiveEventRO(string i_id, string i_name, string i_description, bool i_isEnabled, EnumLiveEventStatus i_status, string i_platform, string i_appId, string i_version, long i_startDateTimestamp, long i_endDateTimestamp, long i_midDateTimestamp, LiveEventRewardRO i_reward, LiveEventGachaRO i_gacha, string i_resourceIcon, Dictionary<int, string> i_currencyToPrefabNameDict, string i_data)
        {
            ID = i_id;
            Name = i_name;
            Description = i_description;
            IsEnabled = i_isEnabled;
            Status = i_status;
            Platform = i_platform;
            AppId = i_appId;
            Version = i_version;
            StartDateTimestamp = i_startDateTimestamp;
            EndDateTimestamp = i_endDateTimestamp;
            MidDateTimestamp = i_midDateTimestamp;
            Reward = i_reward;
            Gacha = i_gacha;
            ResourceIcon = i_resourceIcon;
            CurrencyToPrefabNameDict = i_currencyToPrefabNameDict;
            Data = i_data;
        }

        // ATTRIBUTES
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public EnumLiveEventStatus Status { get; set; }
        // Platform, application and version the event is meant for
        public string Platform { get; set; }
        public string AppId { get; set; }
        public string Version { get; set; }
        // Unix timestamps in seconds
        public long StartDateTimestamp { get; set; }
        public long EndDateTimestamp { get; set; }
        public long MidDateTimestamp { get; set; }
        public LiveEventRewardRO Reward { get; set; }
        public LiveEventGachaRO Gacha { get; set; }
        public string ResourceIcon { get; set; }
        /// <summary>
        /// Null unless set, for example after the parameterless constructor.
        /// </summary>
        public Dictionary<int, string> CurrencyToPrefabNameDict { get; set; }
        // Extra event data as text
        public string Data { get; set; }
    }
}
