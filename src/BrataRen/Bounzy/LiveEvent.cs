/*
 * Wraps a backend live-event record and defines serializable detail types for an event's stages
 * and its hat reward. The constructor converts the record's start and end timestamps to DateTime
 * values and copies its id, name, icon id and currency-to-prefab map into fields, keeping the
 * record itself for later reads. Remaining-time getters subtract DateTime.UtcNow from those stored
 * moments, so results depend on the current clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrataRen.Framework.Services.GameBackend.LiveEvent;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Marked Serializable so Unity's serializer can read and write its public fields; the same
    /// holds for the two detail classes below.
    /// </summary>
    [Serializable]
    public class LiveEventStageDetail
    {
        public int stageNo;
        public string rewardType;
        public int rewardAmount;
        public float rewardMultiplier;
    }

    [Serializable]
    public class HatRewardDetail
    {
        public int rewardStage;
        public string rewardId;
    }


    [Serializable]
    public class LiveEventDetails
    {
        public string id;
        public int stageCount;
        public HatRewardDetail hatRewardDetail;
        public List<LiveEventStageDetail> stages;
    }


    public class LiveEvent
    {
        private DateTime eventStart;
        private DateTime eventEnd;
        private string levelId, resourceIconId, eventName;
        public Dictionary<int, string> currencyToPrefabNameDict;

        private LiveEventRO liveEventRO;

        /// <summary>
        /// The record is kept as well as the copied values, so LiveEventRO and GetEventEndTimeEpoch
        /// read it directly.
        /// </summary>
        public LiveEvent(LiveEventRO liveEventRo)
        {
            this.eventStart = Util.GetDateTimeFromTimestamp(liveEventRo.StartDateTimestamp);
            this.eventEnd = Util.GetDateTimeFromTimestamp(liveEventRo.EndDateTimestamp);
            this.levelId = liveEventRo.ID;
            this.eventName = liveEventRo.Name;
            this.resourceIconId = liveEventRo.ResourceIcon;
            this.currencyToPrefabNameDict = liveEventRo.CurrencyToPrefabNameDict;
            this.liveEventRO = liveEventRo;
        }

        public LiveEventRO LiveEventRO
        {
            get { return liveEventRO; }
        }

        public string GetLevelId()
        {
            return levelId;
        }

        public string GetResourceId()
        {
            return resourceIconId;
        }

        public string GetEventName()
        {
            return eventName;
        }

        public DateTime GetEventEndTime()
        {
            return this.eventEnd;
        }
        
        /// <summary>
        /// Returns the record's raw end timestamp rather than the converted eventEnd, so the value
        /// stays in the record's own units.
        /// </summary>
        public long GetEventEndTimeEpoch()
        {
            return this.liveEventRO.EndDateTimestamp;
        }

        /// <summary>
        /// Goes negative once the start has passed: with a start at 10:00 and the current UTC time
        /// at 10:30, the result is minus 30 minutes.
        /// </summary>
        public TimeSpan GetTimeUntilEventStarts()
        {
            System.DateTime utcTime = System.DateTime.UtcNow;
            return this.eventStart - utcTime;
        }

        /// <summary>
        /// Like GetTimeUntilEventStarts, this is negative after the event has ended.
        /// </summary>
        public TimeSpan GetTimeUntilEventEnds()
        {
            System.DateTime utcTime = System.DateTime.UtcNow;
            return this.eventEnd - utcTime;
        }

        public static string FormatTimeSpan(TimeSpan timeSpan)
        {
            string timeToShow = (String.Format("Time", timeSpan.Seconds));

            return timeToShow;
		}

		public static string FormatTimeSpanWithUnits (TimeSpan timeSpan)
		{
			string timeToShow = (String.Format("Time", timeSpan.Seconds));

			return timeToShow;
		}
    }

}
