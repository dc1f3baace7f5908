/*
 * Builds live event state and loads an event's details. Create starts a fresh record at stage 1
 * with startStage -1. If the persisted event has the same ID, it then adopts that event's record,
 * stage, start stage and completion flag.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class LiveEventFactory
    {
        public LiveEventFactory()
        {
        }

        public static LiveEventDetails LoadEventDetailsFromJson ( LiveEvent liveEvent )
        {
            // Resources.Load returns null for a missing asset, and reading .text would then throw.
            TextAsset eventDetailsJson = Resources.Load<TextAsset>("Data/Event/" + liveEvent.GetLevelId() + "/details");
            LiveEventDetails liveEventDetails = JsonUtility.FromJson<LiveEventDetails>(eventDetailsJson.text);
            return liveEventDetails;
        }

        public static LiveEventData Create ( LiveEventRO liveEventRo )
        {
            LiveEventData data = new LiveEventData();
            data.ro = liveEventRo;
            data.stage = 1;
            data.startStage = -1;
            LiveEventData persistedData = LiveEventUtils.Load();
            // A save from a different event is ignored, so a new event always starts at stage 1.
            if(persistedData != null && persistedData.ro.ID == data.ro.ID)
            {
                data.ro = persistedData.ro;
                data.stage = persistedData.stage;
                data.startStage = persistedData.startStage;
                data.isCompleted = persistedData.isCompleted;
            }

            return data;
        }
    }
}
