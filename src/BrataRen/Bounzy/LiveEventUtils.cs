/*
 * Reads and updates the current live event's progress and details from the live event service,
 * persists that progress as JSON under the event key, and builds display values such as countdown
 * text, backgrounds and reward hats. LiveEvent and LiveEventDetails are fetched from the service
 * on every access, so all methods share the service's current objects rather than a cached copy.
 * Progress readers treat a missing event as a neutral value (-1, empty string, NOT_STARTED,
 * false), while ControlEventCompleted and the detail and reward lookups do not check for null.
 */
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Contains utility methods to get event-related data 
    /// </summary>
    public static class LiveEventUtils
    {
        /// <summary>
        /// Captures a reference to the current event data
        /// </summary>
        public static LiveEventData LiveEvent
        {
            get
            {
                return GameServices.GetLiveEventService().EventData;
            }
        }

        public static LiveEventDetails LiveEventDetails
        {
            get
            {
                return GameServices.GetLiveEventService().EventDetails;
            }
        }

        /// <summary>
        /// Saves the LiveEventData to Database.
        /// </summary>
        public static void Save()
        {
            // With no event, JsonConvert writes the text null, which Load would turn back into a
            // null result.
            var dataJson = JsonConvert.SerializeObject(LiveEvent);
            Debug.Log("[LiveEvent] Saving event json: " + dataJson);

            ((IWDataStore)GameServices.GetDB()).SetString("event", dataJson, true);
        }

        /// <summary>
        /// Loads the LiveEventData from Database.
        /// </summary>
        public static LiveEventData Load()
        {
            string dataStr = GameServices.GetDB().GetString("event", null);

            // The parsed data is only returned; it is not handed to the live event service.
            return dataStr == null ? null : JsonConvert.DeserializeObject<LiveEventData>(dataStr);
        }

        /// <summary>
        /// Gets the state of the current event. 
        /// This indicates the current phase of the event like: Teaser, 
        /// Started, etc.
        /// 
        /// Use this method to check if the event can  be played in the 
        /// app or not
        /// </summary>
        public static EnumLiveEventStatus GetState()
        {
            if (LiveEvent == null)
            {
                return EnumLiveEventStatus.NOT_STARTED;
            }

            return LiveEvent.ro.Status;
        }

        /// <summary>
        /// Gets the event id string
        /// </summary>
        public static string GetEventId()
        {
            return LiveEvent == null ? string.Empty : LiveEvent.ro.ID;
        }

        public static string GetEventName()
        {
            return LiveEvent == null ? string.Empty : LiveEvent.ro.Name;
        }

        /// <summary>
        /// Gets the level of the stage from which the user is participating
        /// in the current live event
        /// </summary>
        public static int GetStartStageLevel(bool update = true)
        {
            if (LiveEvent == null)
            {
                return -1;
            }

            // startStage -1 marks an unset start. With update true, the first call records the
            // player's current stage and saves it, while update false can return -1.
            if (LiveEvent.startStage == -1 && update)
            {
                LiveEvent.startStage = PlayerUtils.GetCurrentStage();
                Save();
            }

            return LiveEvent.startStage;
        }

        public static int GetStageLevel()
        {
            return LiveEvent == null ? -1 : LiveEvent.stage;
        }

        /// <summary>
        /// stage is one-based, so stage 3 gives index 2; with no event, both this and GetStageLevel
        /// return -1.
        /// </summary>
        public static int GetStageIndex()
        {
            return LiveEvent == null ? -1 : LiveEvent.stage - 1;
        }

        public static void AdvanceStage()
        {
            if (LiveEvent != null)
            {
                LiveEvent.stage++;
                // Called only inside the null check, since ControlEventCompleted reads LiveEvent
                // without one.
                ControlEventCompleted();
            }
            Save();
        }

        public static void ControlEventCompleted()
        {
            // Advancing past the last stage clamps back and completes the event: with stageCount
            // 5, stage 6 becomes 5 and isCompleted is set, so stage never stays above stageCount
            // after this check.
            if (LiveEvent.stage > LiveEventDetails.stageCount)
            {
                LiveEvent.stage = LiveEventDetails.stageCount;
                LiveEvent.isCompleted = true;
            }
        }

        public static bool IsCompletedEvent()
        {
            if (LiveEvent == null) return false;
            return LiveEvent.isCompleted;
        }

        public static void SetStartStage(int stage, bool save = true)
        {
            if (LiveEvent != null)
            {
                LiveEvent.startStage = stage;
            }

            // Storage is written even when no event is loaded, unless save is false.
            if (save) Save();
        }

        public static string GetRewardType(int stage)
        {
            // The argument is used directly as a zero-based index into stages, and an out-of-range
            // value throws.
            return LiveEventDetails.stages[stage].rewardType;
        }

        public static LiveEventStageDetail GetStageDetail(int stageNo)
        {
            return LiveEventDetails.stages[stageNo];
        }

        public static HatRewardDetail GetRewardHatDetail()
        {
            return LiveEventDetails.hatRewardDetail;
        }

        public static void UnlockEventHat(string hatId)
        {
            HatFactory.Instance.UnlockHat(hatId);
        }

        public static HatData GetActiveEventRewardHatData()
        {
            return GetRewardHatData(GetRewardHatDetail().rewardId);
        }

        public static HatData GetRewardHatData(string id)
        {
            return HatFactory.Instance.GetHat(id);
        }
        
        public static Sprite GetBackground()
        {
            // Without an event, the region lookup uses an empty id.
            return EventRegionFactory.Instance.GetEventRegionDataById(GetEventId()).background;
        }

        public static Sprite GetRewardHatSprite()
        {
            return HatFactory.Instance.GetHat(GetRewardHatDetail().rewardId).hatImage;
        }

        public static bool EventHasTimeCounting()
        {
            return  GetState() == EnumLiveEventStatus.TEASER ||
                    GetState() == EnumLiveEventStatus.STARTED;
        }

        public static string GetEventTimeText()
        {
            // Only TEASER counts down to the start; every other state, including ones with no
            // running timer, shows the time until the end.
            if (GetState() == EnumLiveEventStatus.TEASER)
            {
                return GetEventStartTimeText();
            }
            else
            {
                return GetEventEndTimeText();
            }
        }

        public static string GetEventStartTimeText()
        {
            var timeLeft = GameServices.GetLiveEventService().GetEvent().GetTimeUntilEventStarts();

            return FormatTimeSpan(timeLeft);
        }

        public static string GetEventEndTimeText()
        {
            var timeLeft = GameServices.GetLiveEventService().GetEvent().GetTimeUntilEventEnds();

            return FormatTimeSpan(timeLeft);
        }

        static string FormatTimeSpan(TimeSpan time)
        {
            // More than one hour shows whole total hours and minutes, for example 26h05m as 26:05;
            // otherwise it shows minutes and seconds, for example 45m07s as 45:07.
            if (time.TotalHours > 1)
            {
                return String.Format("{0:0}:{1:00}", Math.Floor(time.TotalHours), time.Minutes);
            }
            else
            {
                return String.Format("{0:0}:{1:00}", time.Minutes, time.Seconds);
            }
        }
    }
}
