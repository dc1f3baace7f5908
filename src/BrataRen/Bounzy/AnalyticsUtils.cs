/*
 * Builds flat string-to-string dictionaries that describe game activity and routes every one
 * through SendEvent. SendEvent appends common player fields and hands the finished payload to two
 * sinks: the platform bridge as a JSON string and the analytics service as an event. The
 * end-of-stage report, tutorial milestones and currency spending also report to WelneViaSDKManager
 * directly, mapping certain inputs to fixed MTA_EVENT_TYPE values. A dictionary passed to
 * SendEvent is filled in place, so it must not already hold a common key, and the same dictionary
 * cannot be sent twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelneVia;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Helper class for sending analytics events.
    /// </summary>
    public static class AnalyticsUtils
    {
        /// <summary>
        /// Sends an event.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventData">Event data.</param>
        public static void SendEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            // A null argument gets a fresh dictionary, while a passed one is modified in place, so
            // the caller sees the added keys afterwards.
            if (eventData == null)
                eventData = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on an existing key, so callers must leave
            // game_index, u_level, gold_count, diamond_count, star_count and event_name out of
            // their data.
            eventData.Add("game_index", GameServices.GetDB().GetInt("game_index").ToString());
            eventData.Add("u_level", PlayerUtils.GetCommanderLevel().ToString());
            eventData.Add("gold_count", PlayerUtils.GetCurrency(Currency.Soft).ToString());
            eventData.Add("diamond_count", PlayerUtils.GetCurrency(Currency.Hard).ToString());
            eventData.Add("star_count", PlayerUtils.GetStars().ToString());
            string eventNameKey = GameServices.GetDB().GetString("liveeventnamekey");
            // event_name is added only while the stored liveeventnamekey value is non-empty;
            // otherwise events go out without it.
            if (!eventNameKey.Equals(string.Empty))
                eventData.Add("event_name", eventNameKey);
            // Both sinks get the same payload, because every key is added before the JSON is
            // serialized; the platform call receives only the data, not eventName.
            WelneViaHelper.callPlatformFunc("analytics", MiniJSON.Json.Serialize(eventData));
            GameServices.GetAnalytics().TrackEvent(eventName, eventData);
        }

        /// <summary>
        /// Sends a UI event.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        /// <param name="screen">Screen where event is triggered.</param>
        public static void SendUIEvent(string type, string screen)
        => SendEvent("ui", new Dictionary<string, string> { { "type", type }, { "screen", screen }, { "ms_timestamp", DateTime.UtcNow.Ticks.ToString() } });

        /// <summary>
        /// Sends a start UI event.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        public static void SendStartEvent(string type)
        {
            // Captures stage and building levels when a stage begins. army_damage here uses the
            // initial value, while SendEndEvent reports the final one, so the two can be compared
            // per stage.
            SendEvent("start", new Dictionary<string, string>
            {
                { "type", type },
                { "level", StageUtils.GetStage().ToString() },
                { "level_index", StageUtils.GetStageIndex().ToString() },
                { "barracks_level", PlayerUtils.GetBarracksLevel().ToString() },
                { "wall_level", PlayerUtils.GetWallLevel().ToString() },
                { "forge_level", PlayerUtils.GetForgeLevel().ToString() },
                { "army_damage", StageUtils.GetInitialArmyDamage().ToString() }
            });
        }
        /// <summary>
        /// Sends an end UI event.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        public static void SendEndEvent(string type)
        {
            // The fixed fields come first. The loops below add keys whose names come from the
            // data, so a generated key that repeats a fixed one makes Add throw and the event is
            // not sent.
            var data = new Dictionary<string, string>
            {
                { "type", type },
                { "level", StageUtils.GetStage().ToString() },
                { "level_index", StageUtils.GetStageIndex().ToString() },
                { "duration", StageUtils.GetStageTimeElapsed().ToString() },
                { "avg_attack_dur", StageUtils.GetAverageAttackDuration().ToString() },
                { "max_attack_dur", StageUtils.GetMaxAttackDuration().ToString() },
                { "moves_count", StageUtils.GetAttackCount().ToString() },
                { "xp_earned", StageUtils.GetXpEarned().ToString() },
                { "damage_taken", StageUtils.GetDamageTaken().ToString() },
                { "damage_dealt", StageUtils.GetDamageDealt().ToString() },
                { "health_left", StageUtils.GetCommanderHealth().ToString() },
                { "barracks_level", PlayerUtils.GetBarracksLevel().ToString() },
                { "wall_level", PlayerUtils.GetWallLevel().ToString() },
                { "forge_level", PlayerUtils.GetForgeLevel().ToString() },
                { "army_size", UnitUtils.GetUnitCount().ToString() },
                { "hit_count", StageUtils.GetHitCount().ToString() },
                { "enemies_killed", StageUtils.GetEnemyKilled().ToString() },
                { "army_damage", StageUtils.GetFinalArmyDamage().ToString() },
                { "last_wave", StageUtils.GetLastWavePlayed().ToString() },
                { "fast_forward", StageUtils.GetFastForwardUsed().ToString() },
                { "cancel", StageUtils.GetCancelAttackUsed().ToString() }
            };

            // Power-up entries keep their own keys unchanged, while enemy damage keys get a
            // prefix; for example, an enemy key k becomes damage_k.
            foreach (var item in StageUtils.GetUsedPowerUps())
            {
                data.Add(item.Key, item.Value.ToString());
            }
            foreach (var item in StageUtils.GetEnemyDamages())
            {
                data.Add("damage_" + item.Key, item.Value.ToString());
            }
            // Each hero adds four keys built from its key, for example k gives k_level, k_moves,
            // k_damage and k_hits. The hotshot_projectile entry adds only its damage and hits.
            foreach (var item in StageUtils.GetUsedHeroes())
            {
                if (item.Key != "hotshot_projectile")
                {
                    data.Add(item.Key + "_level", item.Value.level.ToString());
                    data.Add(item.Key + "_moves", item.Value.moves.ToString());
                }

                data.Add(item.Key + "_damage", item.Value.damage.ToString());
                data.Add(item.Key + "_hits", item.Value.hits.ToString());
            }

            // A death wave of 0 is left out rather than sent, so the key appears only for a
            // non-zero wave.
            if (StageUtils.GetDeathWave() != 0)
            {
                data.Add("death_wave", StageUtils.GetDeathWave().ToString());
            }

            // SendEvent runs first and adds the common fields into data; SendDataToMTA then reads
            // only its type and level keys.
            SendEvent("endgame", data);

            SendDataToMTA(data);
        }

        private static void SendDataToMTA(Dictionary<string, string> _data)
        {
            // Returns without reporting when there is no data or no type key.
            if (_data == null || !_data.ContainsKey("type")) return;
            // level holds the text of StageUtils.GetStage(), and int.Parse throws FormatException
            // if that text is not an integer.
            int _levelIndex = int.Parse(_data["level"]);
            if (_data["type"] == "success")
            {
                //发送mta通关打点
                WelneViaMTAManager.MTA_EVENT_TYPE _event = WelneViaMTAManager.MTA_EVENT_TYPE.none;
                // Only levels 3, 5, 10, 15 and 20 map to a milestone event, and any other level
                // keeps none and skips the first report. For example, a success on level 10
                // reports event13 and then event18 with level 10.
                if (_levelIndex == 3)
                    _event = WelneViaMTAManager.MTA_EVENT_TYPE.event11;
                else if (_levelIndex == 5)
                    _event = WelneViaMTAManager.MTA_EVENT_TYPE.event12;
                else if (_levelIndex == 10)
                    _event = WelneViaMTAManager.MTA_EVENT_TYPE.event13;
                else if (_levelIndex == 15)
                    _event = WelneViaMTAManager.MTA_EVENT_TYPE.event14;
                else if (_levelIndex == 20)
                    _event = WelneViaMTAManager.MTA_EVENT_TYPE.event15;
                if (_event != WelneViaMTAManager.MTA_EVENT_TYPE.none)
                    WelneViaSDKManager.instance.ReportCustomKVEvent(_event);

                // event18 with the level is reported on every success, whether or not the level is
                // a milestone.
                _event = WelneViaMTAManager.MTA_EVENT_TYPE.event18;
                var _dic = new Dictionary<string, string>();
                _dic.Add("level", _levelIndex.ToString());
                WelneViaSDKManager.instance.ReportCustomKVEvent(_event, _dic);
                OutLog.LogNormal("====>>Send Level:" + string.Format("LV_{0}", _levelIndex - 1) + " - " + _data["type"]);
            }
            else
            {
                //发送mta关卡中游戏打点
                if (_levelIndex == 1)
                    WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event4);
                else if (_levelIndex == 2)
                    WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event8);

                // For any type other than success, levels 1 and 2 each add one extra event above,
                // and event17 with the level is reported for every level.
                var _dic = new Dictionary<string, string>();
                _dic.Add("level", _levelIndex.ToString());
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event17, _dic);
                OutLog.LogNormal("====>>Send Level:" + string.Format("LV_{0}", _levelIndex) + " - " + _data["type"]);
            }
        }

        /// <summary>
        /// Sends a tutorial UI event.
        /// </summary>
        /// <param name="tutorialStep">The tutorial step.</param>
        public static void SendTutorialEvent(int tutorialStep, string tutorialId)
        {
            // Each milestone below needs both the step number and the id to match. For example,
            // step 3 with AimShootTut reports event3, but step 3 with any other id reports nothing
            // extra.
            OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            //发送mta新手打点
            if (tutorialStep == 1 && tutorialId == "UnderAttackTut")
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event2);
            if (tutorialStep == 3 && tutorialId == "AimShootTut")
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event3);
            if (tutorialStep == 8 && tutorialId == "TreasureGain")
            {
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event5);
                OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            }
            if (tutorialStep == 13 && tutorialId == "CloseAcademy")
            {
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event6);
                OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            }
            // Step 14 with PlayEnd only logs and reports no platform event.
            if (tutorialStep == 14 && tutorialId == "PlayEnd")
            {
                OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            }
            if (tutorialStep == 15 && tutorialId == "OrbGain")
            {
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event9);
                OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            }
            if (tutorialStep == 22 && tutorialId == "CloseWall")
            {
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event10);
                OutLog.LogNormal("====>>Tutorial:" + tutorialStep + " - " + tutorialId);
            }
            // The funnel event is sent for every step, whether or not a milestone matched above.
            SendEvent("tutorial_funnel", new Dictionary<string, string> { { "step", tutorialStep.ToString() }, { "type", tutorialId.ToString() } });
        }

        /// <summary>
        /// Sends a hint UI event.
        /// </summary>
        /// <param name="hintID">The hint identifier.</param>
        public static void SendHintEvent(int hintID)
        => SendEvent("hint_funnel", new Dictionary<string, string> { { "type", hintID.ToString() } });

        /// <summary>
        /// Sends an event for earning econ.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        /// <param name="level">Stage index.</param>
        /// <param name="currency">Currency.</param>
        /// <param name="amount">Amount.</param>
        /// <param name="item">Item.</param>
        /// <param name="itemLevel">Item level.</param>
        public static void SendEconEarnEvent(string type, int level, Currency currency, int amount, string item = null, int? itemLevel = null)
        {
            // Any currency other than Soft, Hard and Star leaves the currency field empty.
            string currencyString = string.Empty;
            switch (currency)
            {
                case Currency.Soft:
                    currencyString = "gold";
                    break;
                case Currency.Hard:
                    currencyString = "diamond";
                    break;

                case Currency.Star:
                    currencyString = "star";
                    break;
                default:
                    break;
            }

            // ms_timestamp holds DateTime.UtcNow.Ticks, which count 100-nanosecond intervals, so
            // one millisecond adds 10,000 to the value.
            var data = new Dictionary<string, string>
        {
            { "currency", currencyString },
            { "type", type },
            { "level", level.ToString() },
            { "amount", amount.ToString() },
            { "ms_timestamp", DateTime.UtcNow.Ticks.ToString() }
        };
            // item and item_level are added only when the caller supplies them; level here is
            // whatever stage index the caller passes.
            if (item != null)
                data.Add("item", item);

            if (itemLevel != null)
                data.Add("item_level", itemLevel.Value.ToString());

            SendEvent("econ_earn", data);
        }

        /// <summary>
        /// Sends an event for spending econ.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        /// <param name="item">Item.</param>
        /// <param name="itemLevel">Item level.</param>
        /// <param name="currency">Currency.</param>
        /// <param name="amount">Amount.</param>
        public static void SendEconSpendEvent(string type, string item, int itemLevel, Currency currency, int amount)
        {
            var dic = new Dictionary<string, string>();
            dic.Add("amount", amount.ToString());
            dic.Add("type", type);
            dic.Add("item", item);
            // Soft maps to PAY_coin, and every other currency, Star included, maps to PAY_gem. The
            // analytics event below likewise labels anything but Soft as diamond.
            if (currency == Currency.Soft)
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.PAY_coin, dic);
            else
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.PAY_gem, dic);
            // The platform report carries only amount, type and item, while this analytics event
            // also adds currency, item_level and the timestamp.
            SendEvent("econ_spend", new Dictionary<string, string>
        {
            { "currency", currency == Currency.Soft ? "gold" : "diamond" },
            { "type", type },
            { "item", item },
            { "item_level", itemLevel.ToString() },
            { "amount", amount.ToString() },
            { "ms_timestamp", DateTime.UtcNow.Ticks.ToString() }
        });
        }

        /// <summary>
        /// Sends an event for store funnel.
        /// </summary>
        /// <param name="type">Type of the event.</param>
        /// <param name="screen">Screen.</param>
        /// <param name="item">Item.</param>
        public static void SendStoreFunnelEvent(string type, string screen, string item = null)
        {
            // store_type is always iap, and item is added only when given.
            var data = new Dictionary<string, string>
        {
            { "store_type", "iap" },
            { "type", type },
            { "screen", screen }
        };
            if (item != null)
                data.Add("item", item);

            SendEvent("store_funnel", data);
        }

        /// <summary>
        /// Sends a level up event.
        /// </summary>
        /// <param name="level">New level.</param>
        public static void SendLevelUpEvent(int level)
        {
            SendEvent("level_up", new Dictionary<string, string>());
        }

        /// <summary>
        /// Sends a chest open event.
        /// </summary>
        /// <param name="type">Type of the chest.</param>
        /// <param name="softCurrency">Soft currency.</param>
        /// <param name="hardCurrency">Hard currency.</param>
        /// <param name="star">Star.</param>
        /// <param name="unitLevel">Unit level.</param>
        /// <param name="unitType">Unit type.</param>
        public static void SendChestOpenEvent(string type, int softCurrency, int hardCurrency, int star, int unitLevel, UnitType unitType)
        {
            var data = new Dictionary<string, string>
        {
            { "type", type },
            { "gold", softCurrency.ToString() },
            { "diamond", hardCurrency.ToString() },
            { "star", star.ToString() },
        };
            // Unit fields are sent only when unitLevel is above 0. unit_place is back for
            // UnitType.Backside and front for every other type.
            if (unitLevel > 0)
            {
                data.Add("unit_level", unitLevel.ToString());
                data.Add("unit_place", unitType == UnitType.Backside ? "back" : "front");
            }
            SendEvent("chest", data);
        }

        /// <summary>
        /// Sends a badge earn event.
        /// </summary>
        /// <param name="badge">Badge.</param>
        /// <param name="highestBadge">Highest badge.</param>
        /// <param name="country">Country ISO code.</param>
        /// <param name="level">User level.</param>
        public static void SendBadgeEarnEvent(string badge, string highestBadge, string country, int level)
        {
            SendEvent("badge_earn", new Dictionary<string, string>
        {
            { "badge", badge },
            { "highest_badge", highestBadge },
            { "country", country },
            { "level", level.ToString() }
        });
        }

        /// <summary>
        /// Sends an user name change event.
        /// </summary>
        /// <param name="name">User name.</param>
        public static void SendNameChangeEvent(string name)
        => SendEvent("name_change", new Dictionary<string, string> { { "name", name } });

        /// <summary>
        /// Sends an language change event.
        /// </summary>
        /// <param name="name">Language.</param>
        public static void SendLanguageChangeEvent(string name)
        => SendEvent("language", new Dictionary<string, string> { { "type", name } });

        /// <summary>
        /// Sends a Facebook connect event.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="screen">Screen.</param>
        public static void SendFBConnectEvent(string type, string screen)
        => SendEvent("fb_connect_funnel", new Dictionary<string, string> { { "type", type }, { "screen", screen } });

        /// <summary>
        /// Sends a Facebook profile event.
        /// </summary>
        /// <param name="profileData">Facebook profile data.</param>
        public static void SendFacebookProfileEvent(FacebookProfileData profileData)
        {
            // Copies the profile fields as given, turning timezone and verified into text with
            // ToString.
            var data = new Dictionary<string, string>
        {
            { "id", profileData.id },
            { "name", profileData.name },
            { "first_name", profileData.first_name },
            { "last_name", profileData.last_name },
            { "gender", profileData.gender },
            { "locale", profileData.locale },
            { "timezone", profileData.timezone.ToString() },
            { "verified", profileData.verified.ToString() }
        };

            // A missing age_range adds no age keys, and a bound of 0 is treated as absent. For
            // example, a range with min 18 and max 0 sends min_age but no max_age.
            if (profileData.age_range != null)
            {
                if (profileData.age_range.min != 0)
                    data.Add("min_age", profileData.age_range.min.ToString());

                if (profileData.age_range.max != 0)
                    data.Add("max_age", profileData.age_range.max.ToString());
            }

            SendEvent("fb_profile", data);
        }

        /// <summary>
        /// Sends a Facebook invite event.
        /// </summary>
        /// <param name="type">Type.</param>
        public static void SendFacebookInviteEvent(string type)
        => SendEvent("fb_invite", new Dictionary<string, string> { { "type", type } });

        /// <summary>
        /// Sends a Facebook gift chest event.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="fbId">Facebook ID.</param>
        public static void SendChestGiftEvent(string type, string fbId)
        => SendEvent("chest_gift", new Dictionary<string, string> { { "type", type }, { "facebook_id", fbId } });

        /// <summary>
        /// Sends a Live Event funnel event.
        /// </summary>
        /// <param name="eventStep">Event step.</param>
        public static void SendLiveEventFunnelEvent(string eventStep)
        => SendEvent("event_funnel", new Dictionary<string, string> { { "step", eventStep } });

        /// <summary>
        /// Sends a Live Event reward event.
        /// </summary>
        /// <param name="rewardType">Reward type.</param>
        /// <param name="amount">Reward amount.</param>
        /// <param name="rewardId">Pack reward ID.</param>
        public static void SendLiveEventRewardEvent(string rewardType, int amount, string rewardId = null)
        => SendEvent("event_reward", new Dictionary<string, string> { { "type", rewardType }, { "amount", amount.ToString() }, { "event_stage", LiveEventUtils.GetStageLevel().ToString() }, { "reward_id", rewardId } });

        /// <summary>
        /// Sends a hat selection event.
        /// </summary>
        /// <param name="hatId">Hat ID.</param>
        public static void SendHatSelectionEvent(string hatId)
        => SendEvent("hat_selection", new Dictionary<string, string> { { "hat_id", hatId } });
    }
}
