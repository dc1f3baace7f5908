/*
 * Keeps the player's progress and economy in the shared game data and mirrors it into the "ui"
 * binding context. Mutators change the player record, refresh the matching UI keys through the
 * Update*Context methods, raise the level, stage or currency events, and usually call Save. Save
 * flattens the player into a PlayerSaveData JSON string under the "player" key. Load reads that
 * key back, creating a default player or migrating old data first. Most methods read the player
 * through the game property, so the game data must exist in the context before they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BrataRen.DataBinding.Core;
using BrataRen.Framework.Context;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.Persistency;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BrataRen.Bounzy {
    /// <summary>
    /// All state lives in the shared GameData, not in this class; its only fields are the three
    /// static events.
    /// </summary>
    public static class PlayerUtils {
        /// <summary>
        /// Looked up again from the context on every read, so each access sees whatever GameData is
        /// currently stored under "game_context"/"game_data".
        /// </summary>
        private static GameData game {
            get {
                return (GameData) BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
            }
        }

        /// <summary>
        /// The named binding context every Update*Context method writes to; views bound to these
        /// keys show the values.
        /// </summary>
        private static BrataRen.DataBinding.Core.Context uiContext {
            get { return ContextManager.Inst["ui"]; }
        }

        /// <summary>
        /// The static constructor runs the first time anything in this class is used, so both
        /// listeners are registered only once the class has been touched before a game initializes.
        /// </summary>
        static PlayerUtils() {
            // On a normal game start the health keys are filled from the wall's full health, then
            // every UI key is refreshed. At stage level 1 the XP is also reset to 0, and that
            // reset is saved.
            GameController.OnGameInitializing.AddListener((GameData game) => {
                UpdateHealthContext(game.player.commander.wall.health);
                UpdateContext();
                if (game.world.stage.level == 1) {
                    SetXPTo(0);
                }
            });

            // A live-event game start refreshes the same UI keys but leaves the XP alone.
            EventGameController.OnGameInitializing.AddListener((GameData game) => {
                UpdateHealthContext(game.player.commander.wall.health);
                UpdateContext();
            });
        }

        public static GameData GetGame() {
            return game;
        }

        /// <summary>
        /// Builds a new world for the player's current stage level and reports analytics, one event
        /// at stage level 2 and one with the level on every call. Callers must read the returned
        /// GameData, because game.world is replaced.
        /// </summary>
        public static GameData CreateWorld() {
            game.world = WorldFactory.CreateNew(game.player.stageLevel);
            OutLog.LogNormal("====>>Start Level:" + game.player.stageLevel);

            if(game.player.stageLevel == 2)
            {
                WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event7, null);
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("level", game.player.stageLevel.ToString());
            WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event16, dic);

            // The stage index counts worlds created on the same stage level. With
            // previousStageIndex 0 the new world gets index 1 and the stored counter becomes 1.
            // SetCurrentStage and AdvanceStage set the counter back to 0.
            game.world.stage.index = game.player.previousStageIndex + 1;
            game.player.previousStageIndex++;
            return game;
        }

        /// <summary>
        /// Replaces game.world with an event world built from the live event's start level, its
        /// current stage level and the event id. Player stage and index counters are left
        /// unchanged.
        /// </summary>
        public static GameData CreateEventWorld(string eventId) {
            OutLog.LogNormal("====>>CreateEventWorld:" + LiveEventUtils.GetStartStageLevel(true));
            game.world = WorldFactory.CreateNew(LiveEventUtils.GetStartStageLevel(true), LiveEventUtils.GetStageLevel(), eventId);
            return game;
        }

        /// <summary>
        /// OnPlayerLevelUp is raised by AdvanceLevel and SetCommanderLevel, and OnStageLevelUp by
        /// AdvanceStage. OnCurrencyChanged receives the currency and its new balance, not the
        /// delta.
        /// </summary>
        public static event Action OnPlayerLevelUp;
        public static event Action OnStageLevelUp;
        public static event Action<Currency, int> OnCurrencyChanged;

        public static bool CanSeeEvent()
        {
            return false;
        }

        /// <summary>
        /// Only stage levels above 10 qualify, so a player on stage 11 can join and one on stage 10
        /// cannot.
        /// </summary>
        public static bool CanJoinEvent() {
            return game.player.stageLevel > 10;
        }

        public static bool CanSeeAds() {
            return game.player.canSeeAds;
        }

        public static bool DidIAP() {
            return game.player.didIAP;
        }

        /// <summary>
        /// Changes the in-memory flag only; pass save = true to write it to storage at once.
        /// </summary>
        public static void SetCanSeeAds(bool value, bool save = false) {
            game.player.canSeeAds = value;

            if(save) {
                Save();
            }
        }

        public static void SetDidIAP(bool value, bool save = false) {
            game.player.didIAP = value;

            if(save) {
                Save();
            }
        }

        public static int GetWallMaxHealth() {
            return game.player.commander.wall.health;
        }

        /// <summary>
        /// Sums damage over the units UnitUtils returns for the type. An empty list gives 0.
        /// </summary>
        public static int GetUnitsDamage(UnitType unitType) {
            return UnitUtils.GetUnits(unitType).Sum((UnitData u) => {
                return u.damage;
            });
        }

        public static int GetTotalArmyDamage() {
            return game.player.commander.units.Sum((UnitData u) => {
                return u.damage;
            });
        }

        /// <summary>
        /// Builds a throwaway enemy for the player's stage level only to read its health. The event
        /// variant below uses the live world's stage level.
        /// </summary>
        public static int GetEnemyTypeHealth(string enemyType){
            return EnemyFactory.CreateForStage(game.player.stageLevel, enemyType).health;
        }

        public static int GetEnemyTypeHealthForEvent(string enemyType){
            return LiveEventEnemyFactory.CreateForStage(game.world.stage.level, enemyType).health;
        }

        /// <summary>
        /// Returns a PlayerData from storage. When nothing is stored, every migration flag is
        /// marked done and a default player is returned. A fresh install therefore never runs the
        /// migration path later.
        /// </summary>
        public static PlayerData Load() {
            string json = GameServices.GetDB().GetString("player");

            if(string.IsNullOrEmpty(json)) {
                Debug.Log("Creating default player");
                GameServices.GetDB().SetBool("didMigrateToV2", true, true);
                GameServices.GetDB().SetBool("didMigrateToV3", true, true);
                GameServices.GetDB().SetBool("didMigrateToV4", true, true);
                GameServices.GetDB().SetBool("didMigrateToV5", true, true);

                return PlayerFactory.CreateDefault();
            }

            Debug.Log("Loaded player json: " + json);
            // Each of these locals is true when its flag is NOT set in storage. In other words,
            // true means that migration step still has to run.
            bool didMigrateToV2 = !GameServices.GetDB().GetBool("didMigrateToV2");
            bool didMigrateToV3 = !GameServices.GetDB().GetBool("didMigrateToV3");
            bool didMigrateToV4 = !GameServices.GetDB().GetBool("didMigrateToV4");
            bool didMigrateToV5 = !GameServices.GetDB().GetBool("didMigrateToV5");

            // The migration block runs when any of the v2, v3 or v4 steps is pending.
            if(didMigrateToV2 || didMigrateToV3 || didMigrateToV4) {
                // The stored JSON is parsed and converted into PlayerData so the steps below can
                // edit it as an object.
                var jobject = Newtonsoft.Json.Linq.JObject.Parse(json);
                var playerData = jobject.ToObject<PlayerData>();

                if(didMigrateToV2) {
                    Debug.Log("Migrating player json to v2");
                    // For v2 the saved tutorial list is replaced with an empty array on the
                    // converted object.
                    jobject.Remove("tutorials");

                    playerData.tutorials = new TutorialData[] {};
                    GameServices.GetDB().SetBool("didMigrateToV2", true, true);
                }

                // For v3 the barracks, wall and forge maxLevel are set to 59.
                if(didMigrateToV3) {
                    Debug.Log("Migrating player json to v3");
                    playerData.commander.barracks.maxLevel = 59;
                    playerData.commander.wall.maxLevel = 59;
                    playerData.commander.forge.maxLevel = 59;
                    GameServices.GetDB().SetBool("didMigrateToV3", true, true);
                }

                // Save(playerData) writes the migrated object and marks every migration flag done.
                // The JSON is then read back so the final load below parses the migrated form
                // rather than the original string.
                Save(playerData);
                Debug.Log("Migrating player json to v4");
                GameServices.GetDB().SetBool("didMigrateToV4", true, true);
                json = GameServices.GetDB().GetString("player");
            }

            return PlayerFactory.LoadFromSavedData(json);
        }

        /// <summary>
        /// Writes the player to storage as JSON. When migrated is null, the current game's player
        /// is used. After the write, all migration flags are set, so a later Load skips migration.
        /// Nested objects are reduced to plain save records.
        /// </summary>
        public static void Save(PlayerData? migrated = null) {
            var playerData = migrated ?? GetGame().player;
            PlayerSaveData playerSaveData = new PlayerSaveData();

            playerSaveData.stageLevel = playerData.stageLevel;
            playerSaveData.stageLevel = playerData.stageLevel;

            playerSaveData.softCurrency = playerData.softCurrency;
            playerSaveData.hardCurrency = playerData.hardCurrency;
            playerSaveData.stars = playerData.stars;

            playerSaveData.lastTournamentDay = playerData.lastTournamentDay;
            playerSaveData.highestBadge = playerData.highestBadge;
            playerSaveData.currentTournamentBadge = playerData.currentTournamentBadge;
            playerSaveData.tournamentPlayerName = playerData.tournamentPlayerName;
            playerSaveData.didChangePlayerName= playerData.didChangePlayerName;

            playerSaveData.userGainedNewBadge = playerData.userGainedNewBadge;
            playerSaveData.currentTournamentEnded = playerData.currentTournamentEnded;

            playerSaveData.previousStageIndex = playerData.previousStageIndex;

            playerSaveData.didIAP = playerData.didIAP;
            playerSaveData.canSeeAds = playerData.canSeeAds;

            playerSaveData.level = playerData.commander.level;
            playerSaveData.experience = playerData.commander.experience;

            playerSaveData.barracksTier = playerData.commander.barracks.currentTier;

            playerSaveData.forgeTier = playerData.commander.forge.currentTier;
            playerSaveData.forgeUnitPower = playerData.commander.forge.unitPower;

            playerSaveData.wallTier = playerData.commander.wall.currentTier;
            playerSaveData.wallHealth = playerData.commander.wall.health;

            playerSaveData.magicWellTier = playerData.commander.magicWell.currentTier;

#region new save
            // Arrays are sized from the live collections, so the saved counts always equal the
            // in-memory counts at this moment.
            UnitSaveData[] units = new UnitSaveData[playerData.commander.units.Count];
            TutorialSaveData[] tutorials = new TutorialSaveData[playerData.tutorials.Length];
            ChestSaveData[] chests = new ChestSaveData[playerData.chests.Count];

            for (int i = 0; i < playerData.commander.units.Count; i++)
            {
                // Each unit is stored only as its type and power level; Load rebuilds the rest
                // through PlayerFactory.LoadFromSavedData.
                units[i] = new UnitSaveData(playerData.commander.units[i].type, playerData.commander.units[i].powerLevel);
            }

            for(int j = 0; j < playerData.tutorials.Length; j++) {
                tutorials[j] = new TutorialSaveData(playerData.tutorials[j].id, playerData.tutorials[j].isCompleted);
            }

            for(int k = 0; k < playerData.chests.Count; k++) {
                chests[k] = new ChestSaveData(playerData.chests[k].softCurrency, playerData.chests[k].hardCurrency, playerData.chests[k].earnedStage);
            }

            playerSaveData.units = units;
            playerSaveData.tutorials = tutorials;
            playerSaveData.chests = chests;

            // Newtonsoft serializes the whole PlayerSaveData, including the three arrays just
            // built.
            string playerJson = JsonConvert.SerializeObject(playerSaveData);
#endregion

            Debug.Log("Saving player json: " + playerJson);
            // The trailing true argument is passed on every SetString and SetBool call here.
            GameServices.GetDB().SetString("player", playerJson, true);
            GameServices.GetDB().SetBool("didMigrateToV2", true, true);
            GameServices.GetDB().SetBool("didMigrateToV3", true, true);
            GameServices.GetDB().SetBool("didMigrateToV4", true, true);
            GameServices.GetDB().SetBool("didMigrateToV5", true, true);

            // When the backend session is authenticated, the stage level is also sent remotely.
            // Both callbacks are empty, so the outcome of that call does not affect this method.
            if(GameServices.GetBackendService().IsAuthenticated)
            {
                GameServices.GetBackendService().SetData("playerStage", playerSaveData.stageLevel.ToString(), () => {}, (GameBackendServiceException ex) => {});
            }
        }

        // Get
        public static TutorialData[] GetTutorials() {
            return game.player.tutorials;
        }

        /// <summary>
        /// The XP needed to leave the current commander level, computed by CalclUtils from the
        /// commander's base value and modifiers.
        /// </summary>
        public static long GetXpRequiredForNextLevel() {
            return CalclUtils.Calculate(game.player.commander.experienceBase, game.player.commander.experienceModifiers, game.player.commander.level);
        }

        /// <summary>
        /// Total XP earned so far. It adds the requirement of every finished level to the XP held
        /// in the current level. At level 3 with 40 XP, the result is requirement(1) +
        /// requirement(2) + 40. At level 1 the loop does not run and only current XP is returned.
        /// </summary>
        public static long GetTotalXP() {
            long total = game.player.commander.experience;
            for(int i = 1; i <= game.player.commander.level - 1; i++) {
                total += CalclUtils.Calculate(game.player.commander.experienceBase, game.player.commander.experienceModifiers, i);
            }

            return total;
        }

        // Modify
        public static void GainExperience(int amount, bool save = true) {
            // Adds XP without checking for a level-up; callers use CanAdvanceLevel and
            // AdvanceLevel for that. A negative amount lowers XP.
            game.player.commander.experience += amount;

            UpdateLevelContext();

            if(save) {
                Save();
            }
        }

        /// <summary>
        /// Overwrites XP rather than adding to it; the static constructor's level-1 reset uses this
        /// with 0.
        /// </summary>
        public static void SetXPTo(long xp, bool save = true){
            game.player.commander.experience = xp;

            UpdateLevelContext();

            if(save) {
                Save();
            }
        }

        public static long GetXP(){
            return game.player.commander.experience;
        }

        /// <summary>
        /// With a requirement of 200, 199 XP returns false and 200 or more returns true.
        /// </summary>
        public static bool CanAdvanceLevel() {
            return game.player.commander.experience >= GetXpRequiredForNextLevel();
        }

        /// <summary>
        /// Levels up once if enough XP is held. Any XP above the requirement is discarded, not
        /// carried over. Returns whether a level-up happened.
        /// </summary>
        public static bool AdvanceLevel() {
            if(CanAdvanceLevel()) {
                game.player.commander.level++;
                // Every building panel is refreshed after the level change because their level
                // gates compare against commander.level.
                game.player.commander.experience = 0;

                UpdateLevelContext();

                UpdateBarracksContext();
                UpdateMagicWellContext();
                UpdateForgeContext();
                UpdateWallContext();
                UpdateUnitsContext();

                // The event fires before Save, so listeners see the new level before it is stored.
                if(OnPlayerLevelUp != null) {
                    OnPlayerLevelUp();
                }

                Save();
                return true;
            }

            return false;
        }

        public static int GetCommanderLevel() {
            return game.player.commander.level;
        }

        /// <summary>
        /// Same effects as AdvanceLevel, but with no XP check and for any target level, including
        /// lower ones.
        /// </summary>
        public static void SetCommanderLevel(int level) {
            game.player.commander.level = level;
            game.player.commander.experience = 0;
            UpdateLevelContext();

            UpdateBarracksContext();
            UpdateMagicWellContext();
            UpdateForgeContext();
            UpdateWallContext();
            UpdateUnitsContext();

            if(OnPlayerLevelUp != null) {
                OnPlayerLevelUp();
            }

            Save();
        }

        public static int GetCurrentStage() {
            return game.player.stageLevel;
        }

        /// <summary>
        /// Jumps to any stage level, re-inits the GameManager angle for it and resets the per-stage
        /// world counter. Unlike AdvanceStage, it does not touch game.world or raise
        /// OnStageLevelUp.
        /// </summary>
        public static void SetCurrentStage(int level) {
            game.player.stageLevel = level;
            GameManager.Instance.InitAngle(game.player.stageLevel);

            game.player.previousStageIndex = 0;

            UpdateStageContext();

            Save();
        }

        /// <summary>
        /// Requires game.world to exist, because the live world's stage level is incremented
        /// alongside the player's. The order matters: the UI is updated and the game saved first,
        /// and only then is OnStageLevelUp raised.
        /// </summary>
        public static void AdvanceStage() {
            game.player.stageLevel++;

            game.player.previousStageIndex = 0;

            game.world.stage.level++;
            GameManager.Instance.InitAngle(game.player.stageLevel);

            UpdateStageContext();

            Save();

            if(OnStageLevelUp != null) {
                OnStageLevelUp();
            }
        }

        /// <summary>
        /// InitWave receives the index before the increment. At index 2, wave 2 is initialized and
        /// the index becomes 3. Nothing is saved here.
        /// </summary>
        public static void AdvanceWave() {
            GameManager.Instance.InitWave(game.world.stage.currentWaveIndex);
            game.world.stage.currentWaveIndex++;

            UpdateStageContext();
        }

        public static int GetCurrentWave() {
            return game.world.stage.currentWaveIndex;
        }

        public static int GetWaveCount() {
            return game.world.stage.waveCount;
        }

        /// <summary>
        /// Finished once the index reaches the wave count. With 5 waves, index 5 is finished and
        /// index 4 is not.
        /// </summary>
        public static bool AreWavesFinished() {
            return GetCurrentWave() >= GetWaveCount();
        }

        /// <summary>
        /// Any currency value other than Soft or Hard falls through to the soft balance; the other
        /// currency methods follow the same rule.
        /// </summary>
        public static int GetCurrency(Currency currency) {
            switch(currency) {
                case Currency.Soft:
                    return game.player.softCurrency;
                case Currency.Hard:
                    return game.player.hardCurrency;
                default:
                    return game.player.softCurrency;
            }
        }

        /// <summary>
        /// Overwrites the balance, with no range check. The full UpdateContext runs after the
        /// currency keys, so gates that depend on gold, such as button images, are recomputed.
        /// </summary>
        public static void SetCurrency(Currency currency, int amount, bool save = true) {
            switch(currency) {
                case Currency.Soft:
                    game.player.softCurrency = amount;

                    // Listeners get the new balance, which here equals amount.
                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.softCurrency);
                    }

                    break;
                case Currency.Hard:
                    game.player.hardCurrency = amount;

                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.hardCurrency);
                    }

                    break;
                default:
                    game.player.softCurrency = amount;

                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.softCurrency);
                    }

                    break;
            }

            UpdateCurrencyContext();
            UpdateContext();

            if(save) {
                Save();
            }
        }
    
        /// <summary>
        /// A balance equal to the amount is enough: 100 soft covers a price of 100.
        /// </summary>
        public static bool HasEnoughCurrency(int amount, Currency currency) {
            switch(currency) {
                case Currency.Soft:
                    return game.player.softCurrency >= amount;
                case Currency.Hard:
                    return game.player.hardCurrency >= amount;
                default:
                    return game.player.softCurrency >= amount;
            }
        }

        /// <summary>
        /// Deducts only when the balance suffices and returns false otherwise, leaving everything
        /// unchanged. On success it always saves and refreshes only the currency keys, not the full
        /// context.
        /// </summary>
        public static bool SpendCurency(int amount, Currency currency) {
            if(HasEnoughCurrency(amount, currency)) {
                switch(currency) {
                    case Currency.Soft:
                        game.player.softCurrency -= amount;

                        if(OnCurrencyChanged != null) {
                            OnCurrencyChanged(currency, game.player.softCurrency);
                        }

                        break;
                    case Currency.Hard:
                        game.player.hardCurrency -= amount;

                        if(OnCurrencyChanged != null) {
                            OnCurrencyChanged(currency, game.player.hardCurrency);
                        }

                        break;
                    default:
                        game.player.softCurrency -= amount;

                        if(OnCurrencyChanged != null) {
                            OnCurrencyChanged(currency, game.player.softCurrency);
                        }

                        break;
                }

                UpdateCurrencyContext();
                Save();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the amount, which may be negative. Like SetCurrency, it refreshes the currency keys
        /// and then the whole UI. GainHardCurrencyForBadge calls this with save = false.
        /// </summary>
        public static void EarnCurrency(int amount, Currency currency, bool save = true) {
            switch(currency) {
                case Currency.Soft:
                    game.player.softCurrency += amount;

                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.softCurrency);
                    }

                    break;
                case Currency.Hard:
                    game.player.hardCurrency += amount;

                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.hardCurrency);
                    }

                    break;
                default:
                    game.player.softCurrency += amount;

                    if(OnCurrencyChanged != null) {
                        OnCurrencyChanged(currency, game.player.softCurrency);
                    }

                    break;
            }

            UpdateCurrencyContext();
            UpdateContext();

            if(save) {
                Save();
            }
        }

        // Chests
        public static void GiveStageChest(ChestData chest, bool save = true) {
            // Chests are appended, so the list runs from oldest to newest; GetFirstChest and
            // GetLastChest read the two ends.
            game.player.chests.Add(chest);

            if(save) {
                Save();
            }
        }

        /// <summary>
        /// Returns a new empty list when the game or chest list is missing. Adding to that list is
        /// not stored anywhere, while the non-empty case hands back the live list itself.
        /// </summary>
        public static List<ChestData> GetChests() {
            if(game == null || game.player.chests == null) {
                return new List<ChestData>();
            }

            return game.player.chests;
        }

        public static int GetChestCount() {
            return GetChests().Count;
        }

        /// <summary>
        /// Returns null on an empty list, so callers can test the result before using it.
        /// </summary>
        public static ChestData? GetLastChest() {
            if(game.player.chests.Count == 0) {
                return null;
            }

            return game.player.chests[game.player.chests.Count - 1];
        }

        public static ChestData? GetFirstChest() {
            if(game.player.chests.Count == 0) {
                return null;
            }

            return game.player.chests[0];
        }

        /// <summary>
        /// Chests not in the list are ignored. When the chest is present, Remove takes out the
        /// first matching entry. A save happens either way when save is true.
        /// </summary>
        public static void OpenChest(ChestData c, bool save = true) {
            if(game.player.chests.IndexOf(c) != -1) {
                game.player.chests.Remove(c);
            }

            if(save) {
                Save();
            }
        }

        /// <summary>
        /// Drops the newest chest if there is one and logs the count before and after. It does not
        /// call Save.
        /// </summary>
        public static void RemoveLastChest() {
            Debug.Log("Chest count: " + game.player.chests.Count);
            ChestData? c = GetLastChest();

            if(c != null) {
                game.player.chests.Remove((ChestData)c);
            }
            
            Debug.Log("Chest count: " + game.player.chests.Count);
        }

        public static int GetWallLevel() {
            return game.player.commander.wall.currentTier;
        }

        public static int GetForgeLevel() {
            return game.player.commander.forge.currentTier;
        }

        public static int GetBarracksLevel()
        {
            return game.player.commander.barracks.currentTier;
        }

        public static int GetMagicWellLevel()
        {
            return game.player.commander.magicWell.currentTier;
        }

        /// <summary>
        /// Checks run in a fixed order: max level, commander level, gold, then the tutorial ticket.
        /// Only the first failure is reported. With wall tier 4 and commander level 4, the result
        /// is INSUFFICENT_LEVEL whatever the gold.
        /// </summary>
        public static UpgradeInfo CanUpgradeWall() {
            bool reachedMaxLevel = game.player.commander.wall.currentTier == game.player.commander.wall.maxLevel;

            if(reachedMaxLevel) {
                return UpgradeInfo.MAX_LEVEL;
            }

            // The wall tier must stay strictly below the commander level, so each commander level
            // allows one more tier.
            bool lvlRequirement = game.player.commander.wall.currentTier < game.player.commander.level;
            
            if(!lvlRequirement) {
                return UpgradeInfo.INSUFFICENT_LEVEL;
            }

            bool softCurrencyRequirement = HasEnoughCurrency(game.player.commander.wall.price, Currency.Soft);
            
            if(!softCurrencyRequirement) {
                // A "wall" tutorial ticket turns a gold shortfall into TICKET_PASS, but only after
                // the level check has passed.
                if(TutorialController.HasTicket("wall")) {
                    return UpgradeInfo.TICKET_PASS;
                }

                return UpgradeInfo.INSUFFICENT_CURRENCY;
            }

            return UpgradeInfo.AVAILABLE;
        }

        /// <summary>
        /// Upgrades the wall one tier and returns true, or returns false with nothing changed.
        /// </summary>
        public static bool UpgradeWall() {
            var can = CanUpgradeWall();
            int price = game.player.commander.wall.price;

            // With a ticket the price becomes the whole soft balance. A player holding 30 gold for
            // a 100-gold upgrade pays 30, leaving SpendCurency's balance check satisfied.
            if(can == UpgradeInfo.TICKET_PASS) {
                can = UpgradeInfo.AVAILABLE;
                price = game.player.softCurrency;
            }

            if(can == UpgradeInfo.AVAILABLE) {
                // The analytics event logs the tier being bought, which is currentTier + 1 because
                // the increment comes after. The ticket is removed even when it was not used.
                SpendCurency(price, Currency.Soft);
                AnalyticsUtils.SendEconSpendEvent("upgrade", "wall", game.player.commander.wall.currentTier + 1, Currency.Soft, price);
                TutorialController.RemoveTicket("wall");

                // Tier, health and the next price each grow by their fixed per-level amounts. The
                // new health becomes the wall maximum that GetWallMaxHealth and
                // UpdateHealthContext use.
                game.player.commander.wall.currentTier++;
                game.player.commander.wall.health += game.player.commander.wall.healthPerLevel;
                game.player.commander.wall.price += game.player.commander.wall.priceGainPerLevel;

                UpdateWallContext();

                Save();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Same check order as the wall but with no ticket case, so a gold shortfall is always
        /// INSUFFICENT_CURRENCY.
        /// </summary>
        public static UpgradeInfo CanUpgradeForge() {
            bool reachedMaxLevel = game.player.commander.forge.currentTier == game.player.commander.forge.maxLevel;

            if(reachedMaxLevel) {
                return UpgradeInfo.MAX_LEVEL;
            }

            bool lvlRequirement = game.player.commander.forge.currentTier < game.player.commander.level;
            
            if(!lvlRequirement) {
                return UpgradeInfo.INSUFFICENT_LEVEL;
            }

            bool softCurrencyRequirement = HasEnoughCurrency(game.player.commander.forge.price, Currency.Soft);
            
            if(!softCurrencyRequirement) {
                return UpgradeInfo.INSUFFICENT_CURRENCY;
            }

            return UpgradeInfo.AVAILABLE;
        }

        /// <summary>
        /// The analytics event receives the price before priceGainPerLevel is added, which is the
        /// amount actually spent. The units view is refreshed too, alongside the forge.
        /// </summary>
        public static bool UpgradeForge() {
            if(CanUpgradeForge() == UpgradeInfo.AVAILABLE) {
                SpendCurency(game.player.commander.forge.price, Currency.Soft);
                AnalyticsUtils.SendEconSpendEvent("upgrade", "forge", game.player.commander.forge.currentTier + 1, Currency.Soft, game.player.commander.forge.price);

                game.player.commander.forge.currentTier++;
                game.player.commander.forge.unitPower += game.player.commander.forge.unitPowerGainPerLevel;
                game.player.commander.forge.price += game.player.commander.forge.priceGainPerLevel;

                UpdateForgeContext();
                UpdateUnitsContext();

                Save();

                return true;
            }

            return false;
        }

        /// <summary>
        /// True when either unit group reports AVAILABLE. A TICKET_PASS result does not count here.
        /// </summary>
        public static bool CanUpgradeBarracks() {
            return
                CanUpgradeUnits(UnitType.Frontline) == UpgradeInfo.AVAILABLE ||
                CanUpgradeUnits(UnitType.Backside) == UpgradeInfo.AVAILABLE;
        }

        /// <summary>
        /// The first unit of the group stands for the whole group. Its power level drives both the
        /// level gate and the per-unit cost, and the cost is multiplied by the group size. The
        /// group must contain at least one unit.
        /// </summary>
        public static UpgradeInfo CanUpgradeUnits(UnitType unitType) {
            List<UnitData> units = null;

            switch(unitType) {
                case UnitType.Frontline:
                    units = game.player.commander.units.Where((UnitData u) => {
                        return u.type == UnitType.Frontline;
                    }).ToList();
                    break;
                case UnitType.Backside:
                    units = game.player.commander.units.Where((UnitData u) => {
                        return u.type == UnitType.Backside;
                    }).ToList();
                    break;
            }

            // Units may run ahead of the commander by up to levelDiff. With levelDiff 2 and
            // commander level 5, power level 6 can still upgrade and 7 cannot.
            bool lvlRequirement = units[0].powerLevel < game.player.commander.barracks.levelDiff + game.player.commander.level;

            if(!lvlRequirement) {
                return UpgradeInfo.INSUFFICENT_LEVEL;
            }

            // Example: a per-unit cost of 40 for 3 units requires 120 soft currency.
            bool hasEnoughSoftCurrnecy = HasEnoughCurrency(
                CalcUtils.Calculate(
                    game.player.commander.barracks.upgradeCostBase, 
                    game.player.commander.barracks.upgradeCostModifiers, 
                    units[0].powerLevel
                ) * units.Count,
                Currency.Soft
            );

            if(!hasEnoughSoftCurrnecy) {
                // Either unit-upgrade tutorial ticket turns a gold shortfall into TICKET_PASS.
                if(TutorialController.HasTicket("first_unit_upgrade") || TutorialController.HasTicket("second_unit_upgrade")) {
                    return UpgradeInfo.TICKET_PASS;
                }

                return UpgradeInfo.INSUFFICENT_CURRENCY;
            }

            return UpgradeInfo.AVAILABLE;
        }

        /// <summary>
        /// Raises every unit of the group one power level, charges the group price, saves, and
        /// plays the bonus animation. It does not call CanUpgradeUnits.
        /// </summary>
        public static void UpgradeUnits(UnitType unitType) {
            int price = 0;
            var upgradedUnits = new List<UnitData>();

            switch(unitType) {
                case UnitType.Frontline:
                    // The price is taken from the first unit's level before replacement, using the
                    // same formula as CanUpgradeUnits, so the charge matches the displayed cost.
                    List<UnitData> units = UnitUtils.GetUnits(UnitType.Frontline);

                    price = CalcUtils.Calculate(
                        game.player.commander.barracks.upgradeCostBase, 
                        game.player.commander.barracks.upgradeCostModifiers, 
                        units[0].powerLevel
                    ) * units.Count;
                    // The analytics event logs the target level, which is one above the current
                    // first unit.
                    AnalyticsUtils.SendEconSpendEvent("upgrade", "front_units", units[0].powerLevel + 1, Currency.Soft, price);

                    for(int i = 0; i < units.Count; i++) {
                        upgradedUnits.Add(UnitFactory.CreateUnit(
                            UnitType.Frontline, 
                            units[i].powerLevel + 1
                        ));
                    }

                    // New units are built by UnitFactory at the next level rather than edited in
                    // place, so per-level stats come from the factory.
                    UnitUtils.ReplaceUnits(UnitType.Frontline, upgradedUnits);
                    break;
                
                case UnitType.Backside:
                    List<UnitData> units2 = UnitUtils.GetUnits(UnitType.Backside);

                    price = CalcUtils.Calculate(
                        game.player.commander.barracks.upgradeCostBase, 
                        game.player.commander.barracks.upgradeCostModifiers, 
                        units2[0].powerLevel
                    ) * units2.Count;
                    AnalyticsUtils.SendEconSpendEvent("upgrade", "back_units", units2[0].powerLevel + 1, Currency.Soft, price);

                    for(int i = 0; i < units2.Count; i++) {
                        upgradedUnits.Add(UnitFactory.CreateUnit(
                            UnitType.Backside, 
                            units2[i].powerLevel + 1
                        ));
                    }

                    UnitUtils.ReplaceUnits(UnitType.Backside, upgradedUnits);
                    break;
            }

            // Each ticket present is consumed. If gold is short, the price is capped at the
            // current soft balance, so the player pays everything they have. If both tickets are
            // present, both are removed.
            if(TutorialController.HasTicket("first_unit_upgrade")) {
                TutorialController.RemoveTicket("first_unit_upgrade");

                if(!HasEnoughCurrency(price, Currency.Soft)) {
                    price = GetCurrency(Currency.Soft);
                }
            }

            if(TutorialController.HasTicket("second_unit_upgrade")) {
                TutorialController.RemoveTicket("second_unit_upgrade");

                if(!HasEnoughCurrency(price, Currency.Soft)) {
                    price = GetCurrency(Currency.Soft);
                }
            }

            // By this point the units have already been replaced, and the charge is taken
            // afterwards.
            SpendCurency(
                price,
                Currency.Soft
            );

            Save();

            UpdateBarracksContext();

            // This runs after the save, and its per-unit updates are staggered over later frames.
            AnimateUnitBonusText(unitType);
        }

        /// <summary>
        /// The well unlocks at unlockOnCommanderLevel, and each further tier needs one more
        /// commander level. With unlock level 5 and tier 1, the commander must be above level 5, so
        /// level 6 is the first that qualifies.
        /// </summary>
        public static UpgradeInfo CanUpgradeMagicWell() {
            bool unlockRequirement = game.player.commander.magicWell.currentTier + game.player.commander.magicWell.unlockOnCommanderLevel - 1 < game.player.commander.level;
            
            if(!unlockRequirement) {
                return UpgradeInfo.INSUFFICENT_LEVEL;
            }

            bool softCurrencyRequirement = HasEnoughCurrency(game.player.commander.magicWell.price, Currency.Soft);

            if(!softCurrencyRequirement) {
                return UpgradeInfo.INSUFFICENT_CURRENCY;
            }

            return UpgradeInfo.AVAILABLE;
        }

        /// <summary>
        /// Negative levels are ignored. Any other value is stored and saved, but no UI keys are
        /// refreshed.
        /// </summary>
        public static void SetMagicWellLevel(int level)
        {
            if(level >= 0) 
            {
                game.player.commander.magicWell.currentTier = level;
                
                Save();    
            }
        }

        /// <summary>
        /// Charges the current price, logs the target tier, then raises the tier and the next
        /// price.
        /// </summary>
        public static bool UpgradeMagicWell() {
            var can = CanUpgradeMagicWell();

            if(can == UpgradeInfo.AVAILABLE) {
                SpendCurency(game.player.commander.magicWell.price, Currency.Soft);
                AnalyticsUtils.SendEconSpendEvent("upgrade", "magic_well", game.player.commander.magicWell.currentTier + 1, Currency.Soft, game.player.commander.magicWell.price);

                game.player.commander.magicWell.currentTier++;
                game.player.commander.magicWell.price += game.player.commander.magicWell.priceGainPerLevel;
                
                UpdateMagicWellContext();
                Save();

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// True only when the commander has reached the unlock level and the well is still at tier
        /// 0.
        /// </summary>
        public static bool CanUnlockMagicWell() {
            return game.player.commander.level >= game.player.commander.magicWell.unlockOnCommanderLevel && game.player.commander.magicWell.currentTier == 0;
        }

        /// <summary>
        /// Sets tier 1 without checking CanUnlockMagicWell.
        /// </summary>
        public static void UnlockMagicWell() {
            game.player.commander.magicWell.currentTier = 1;
            
            UpdateMagicWellContext();
            Save();
        }

        /// <summary>
        /// Fast-forwards the well tier for a commander already past the unlock level.
        /// </summary>
        public static void OnboardMagicWell() {
            if(game.player.commander.level >= game.player.commander.magicWell.unlockOnCommanderLevel) {
                // Example: commander level 12, unlock level 5 and onboard diff 2 give 12 - 5 - 2 =
                // 5. The result is clamped to between 1 and maxLevel, so a player exactly at the
                // unlock level still gets tier 1.
                game.player.commander.magicWell.currentTier = Mathf.Clamp(game.player.commander.level - game.player.commander.magicWell.unlockOnCommanderLevel - game.player.commander.magicWell.onboardLevelDiff, 1, game.player.commander.magicWell.maxLevel);
                
                UpdateMagicWellContext();
                Save();
            }
        }

        /// <summary>
        /// Refreshes every UI group. The unit, barracks and magic well sections index the first
        /// unit of each group and need game data with units loaded.
        /// </summary>
        public static void UpdateContext()
        {
            UpdateUnitsContext();
            UpdateWallContext();
            UpdateForgeContext();
            UpdateStageContext();
            UpdateEventStageContext();
            UpdateLevelContext();
            UpdateBarracksContext();
            UpdateMagicWellContext();
            UpdateCurrencyContext();
        }

        /// <summary>
        /// currentHealth is the in-battle value, and the wall's health is the maximum. For example,
        /// 150 of 200 gives 0.75. The float cast keeps the division from truncating to 0.
        /// </summary>
        public static void UpdateHealthContext(int currentHealth)
        {
            uiContext.SetValue("commander.health", currentHealth);
            uiContext.SetValue("commander.healthPercentage", (float) currentHealth / game.player.commander.wall.health);
        }

        /// <summary>
        /// XP is published as a fraction of the next requirement, so 50 of 200 shows 0.25.
        /// </summary>
        private static void UpdateLevelContext()
        {
            uiContext.SetValue("commander.level", game.player.commander.level);
            uiContext.SetValue("commander.xp", (float) game.player.commander.experience / GetXpRequiredForNextLevel());
        }

        /// <summary>
        /// The completed level is one below the current stage level. The per-world values are
        /// written only when a world exists, so this is safe to call before CreateWorld.
        /// </summary>
        private static void UpdateStageContext()
        {
            uiContext.SetValue("stage.completedLevel", game.player.stageLevel - 1);
            uiContext.SetValue("stage.level", game.player.stageLevel);
            if (game.world != null)
            {
                uiContext.SetValue("stage.goldEarned", game.world.stage.goldEarned);
                uiContext.SetValue("stage.diamondEarned", game.world.stage.diamondEarned);
                uiContext.SetValue("stage.wave", game.world.stage.currentWaveIndex); 
                // The wave fill divides by a fixed 21 rather than by the stage's waveCount.
                uiContext.SetValue("stage.waveFill", game.world.stage.currentWaveIndex / 21f);
                // The chest marker position moves 20.55 per wave from its first-wave value, so
                // chest wave 3 gives -199.93 + 2 * 20.55 = -158.83.
                uiContext.SetValue("stage.chestWavePosition", -199.93f + (StageUtils.GetChestWave() - 1) * 20.55f);
            }
        }

        /// <summary>
        /// The live event's stage level is written only while a world exists, with the completed
        /// level one below it.
        /// </summary>
        private static void UpdateEventStageContext() 
        {
            if (game.world != null)
            {
                uiContext.SetValue("stage.completedEventLevel", LiveEventUtils.GetStageLevel() - 1);
                uiContext.SetValue("stage.eventLevel", LiveEventUtils.GetStageLevel());
            }
        }

        private static void UpdateCurrencyContext()
        {
            uiContext.SetValue("player.softCurrency", game.player.softCurrency);
            uiContext.SetValue("player.hardCurrency", game.player.hardCurrency);
        }

        /// <summary>
        /// Publishes the wall's current and next values. Button states are derived from
        /// CanUpgradeWall, which runs once for each state checked.
        /// </summary>
        private static void UpdateWallContext()
        {
            uiContext.SetValue("wall.currentTier", game.player.commander.wall.currentTier);
            uiContext.SetValue("wall.nextTier", game.player.commander.wall.currentTier + 1);
            uiContext.SetValue("wall.currentHealth", game.player.commander.wall.health);
            uiContext.SetValue("wall.nextHealth", game.player.commander.wall.health + game.player.commander.wall.healthPerLevel);
            uiContext.SetValue("wall.price", game.player.commander.wall.price);
            uiContext.SetValue("wall.reward", ("+" + game.player.commander.wall.healthPerLevel));
            // Matches the level rule in CanUpgradeWall: the next tier needs a commander level
            // above the current tier, which is at least currentTier + 1.
            uiContext.SetValue("wall.nextUnlockCommanderLevel", game.player.commander.wall.currentTier + 1);

            // The upgrade button is enabled only when the wall is neither level-locked nor maxed.
            // A TICKET_PASS result does not turn the button grey.
            bool isLowLvl = CanUpgradeWall() == UpgradeInfo.INSUFFICENT_LEVEL;
            uiContext.SetValue("wall.lowLevelButtonStatus", isLowLvl);
            bool isMaxLevel = CanUpgradeWall() == UpgradeInfo.MAX_LEVEL;
            uiContext.SetValue("wall.maxLevelButtonStatus", isMaxLevel);
            uiContext.SetValue("wall.upgradeButtonStatus", (!isLowLvl && !isMaxLevel));
            uiContext.SetValue("wall.reward.active", !isMaxLevel);

            bool isNotEnoughtGold = CanUpgradeWall() == UpgradeInfo.INSUFFICENT_CURRENCY;
            uiContext.SetValue("wall.buyButton.image", isNotEnoughtGold ? Resources.Load<Sprite>("Sprites/UI-Button-Grey-L") : Resources.Load<Sprite>("Sprites/UI-Button-Purple-L"));
        }

        /// <summary>
        /// Publishes the forge's current and next values.
        /// </summary>
        private static void UpdateForgeContext()
        {
            uiContext.SetValue("forge.currentTier", game.player.commander.forge.currentTier);
            uiContext.SetValue("forge.nextTier", game.player.commander.forge.currentTier + 1);
            uiContext.SetValue("forge.currentUnit", game.player.commander.forge.unitPower);
            uiContext.SetValue("forge.nextUnit", game.player.commander.forge.unitPower + 1);
            uiContext.SetValue("forge.price", game.player.commander.forge.price);
            uiContext.SetValue("forge.reward", ("+" + game.player.commander.forge.unitPowerGainPerLevel));

            // The button colour follows only the level rule, not the gold check in
            // CanUpgradeForge.
            bool canUp = game.player.commander.forge.currentTier < game.player.commander.level;
            uiContext.SetValue("forge.buyButton.image", canUp ? Resources.Load<Sprite>("Sprites/UI-Button-Purple-L") : Resources.Load<Sprite>("Sprites/UI-Button-Grey-L"));
        }

        /// <summary>
        /// Publishes damage totals, button states, costs and gains for both unit groups. Both
        /// groups must be non-empty, because the cost and gain read element 0.
        /// </summary>
        public static void UpdateBarracksContext()
        {
            List<UnitData> frontlineUnits = UnitUtils.GetUnits(UnitType.Frontline);
            List<UnitData> backsideUnits = UnitUtils.GetUnits(UnitType.Backside);

            uiContext.SetValue("barracks.totalDamage", GetTotalArmyDamage().ToString());
            uiContext.SetValue("barracks.frontline.damage", GetUnitsDamage(UnitType.Frontline));
            uiContext.SetValue("barracks.backside.damage", GetUnitsDamage(UnitType.Backside));

            // For each group, the upgrade button is on unless the level gate fails. A gold
            // shortfall only switches the button image to grey.
            bool isLowLevelFront = CanUpgradeUnits(UnitType.Frontline) == UpgradeInfo.INSUFFICENT_LEVEL;
            uiContext.SetValue("barracks.frontline.upgradeButtonStatus", !isLowLevelFront);
            uiContext.SetValue("barracks.frontline.lowLevelButtonStatus", isLowLevelFront);
            bool isNotEnoughtGoldFront = CanUpgradeUnits(UnitType.Frontline) == UpgradeInfo.INSUFFICENT_CURRENCY;
            uiContext.SetValue("barracks.frontline.buyButton.image", isNotEnoughtGoldFront ? Resources.Load<Sprite>("Sprites/UI-Button-Grey-M") : Resources.Load<Sprite>("Sprites/UI-Button-Green-M"));
            uiContext.SetValue("barracks.frontline.nextUnlockCommanderLevel", game.player.commander.level + 1);

            bool isLowLevelBack = CanUpgradeUnits(UnitType.Backside) == UpgradeInfo.INSUFFICENT_LEVEL;
            uiContext.SetValue("barracks.backside.upgradeButtonStatus", !isLowLevelBack);
            uiContext.SetValue("barracks.backside.lowLevelButtonStatus", isLowLevelBack);
            bool isNotEnoughtGoldBack = CanUpgradeUnits(UnitType.Backside) == UpgradeInfo.INSUFFICENT_CURRENCY;
            uiContext.SetValue("barracks.backside.buyButton.image", isNotEnoughtGoldBack ? Resources.Load<Sprite>("Sprites/UI-Button-Grey-M") : Resources.Load<Sprite>("Sprites/UI-Button-Green-M"));
            uiContext.SetValue("barracks.backside.nextUnlockCommanderLevel", game.player.commander.level + 1);

            // This is the same cost formula as CanUpgradeUnits and UpgradeUnits, so the shown cost
            // matches the charge.
            int upgradeCostFront = CalcUtils.Calculate(
                game.player.commander.barracks.upgradeCostBase, 
                game.player.commander.barracks.upgradeCostModifiers, 
                frontlineUnits[0].powerLevel
            ) * frontlineUnits.Count;

            int upgradeCostBack = CalcUtils.Calculate(
                game.player.commander.barracks.upgradeCostBase, 
                game.player.commander.barracks.upgradeCostModifiers, 
                backsideUnits[0].powerLevel
            ) * backsideUnits.Count;

            uiContext.SetValue("barracks.frontline.upgradeCost", upgradeCostFront.ToString());
            uiContext.SetValue("barracks.backside.upgradeCost", upgradeCostBack.ToString());

            // Gain is the first unit's per-level damage gain times the group size: 5 per unit
            // across 4 units shows "+20".
            int upgradeGainFront = frontlineUnits[0].damageGainPerLevel * frontlineUnits.Count;
            int upgradeGainBack = backsideUnits[0].damageGainPerLevel * backsideUnits.Count;
            uiContext.SetValue("barracks.frontline.upgradeGain", ("+" + upgradeGainFront.ToString()));
            uiContext.SetValue("barracks.backside.upgradeGain", ("+" + upgradeGainBack.ToString()));
        }

        /// <summary>
        /// Publishes well tier, unlock info and price, then one block of keys per hero unit. A
        /// comma-separated id list lets the view know which blocks exist.
        /// </summary>
        public static void UpdateMagicWellContext()
        {
            var greenBtn = Resources.Load<Sprite>("Sprites/UI-Button-Green-M");
            var greyBtn = Resources.Load<Sprite>("Sprites/UI-Button-Grey-M");

            var purpleBtn = Resources.Load<Sprite>("Sprites/UI-Button-Purple-L");
            var greyBtnLarge = Resources.Load<Sprite>("Sprites/UI-Button-Grey-L");

            uiContext.SetValue("magicWell.currentTier", game.player.commander.magicWell.currentTier);
            uiContext.SetValue("magicWell.nextTier", game.player.commander.magicWell.currentTier + 1);
            // unlockedLevel counts commander levels since the unlock, including the unlock level
            // itself. Level 7 with unlock level 5 shows 3.
            uiContext.SetValue("magicWell.unlockedLevel", game.player.commander.level - game.player.commander.magicWell.unlockOnCommanderLevel + 1);
            // This mirrors CanUpgradeMagicWell: the next tier needs a commander level above
            // currentTier + unlockOnCommanderLevel - 1, which is this value.
            uiContext.SetValue("magicWell.nextUnlockCommanderLevel", game.player.commander.magicWell.currentTier + game.player.commander.magicWell.unlockOnCommanderLevel);
            uiContext.SetValue("magicWell.levelUpInfo", game.player.commander.magicWell.currentTier >= 1);
            uiContext.SetValue("magicWell.price", game.player.commander.magicWell.price);

            bool isLowLvl = CanUpgradeMagicWell() == UpgradeInfo.INSUFFICENT_LEVEL;
            uiContext.SetValue("magicWell.upgradeButtonStatus", !isLowLvl);
            uiContext.SetValue("magicWell.lowLevelButtonStatus", isLowLvl);
            bool isNotEnoughtGold = CanUpgradeMagicWell() == UpgradeInfo.INSUFFICENT_CURRENCY;
            uiContext.SetValue("magicWell.buyButton.image", isNotEnoughtGold ? greyBtnLarge : purpleBtn);

            // Each hero unit gets keys under its index, for example "frontline.0.name". The
            // buttons are bound to the hero unit object itself.
            var frontlineUnits = HeroUnitUtils.GetHeroUnitsOfType(HeroUnitType.Frontline);
            var backsideUnit = HeroUnitUtils.GetHeroUnitsOfType(HeroUnitType.Backside);

            string[] frontlineIds = new string[frontlineUnits.Length];
            string[] backsideIds = new string[backsideUnit.Length];

            // The id array and the key prefix share the same index i, so the joined list names
            // exactly the blocks written here.
            for(int i = 0; i <frontlineIds.Length; i++)
            {
                frontlineIds[i] = "frontline." + i;
                var canUpgrade = HeroUnitUtils.CanUpgradeHeroUnit(frontlineUnits[i]);

                uiContext.SetValue(string.Format("frontline.{0}.name", i), frontlineUnits[i].name);
                uiContext.SetValue(string.Format("frontline.{0}.level", i), frontlineUnits[i].level);
                uiContext.SetValue(string.Format("frontline.{0}.damage", i), frontlineUnits[i].Damage);
                uiContext.SetValue(string.Format("frontline.{0}.damageupgrade", i), ("+" + frontlineUnits[i].DamageUpgrade));

                uiContext.SetValue(string.Format("frontline.{0}.icon", i), Resources.Load<Sprite>(frontlineUnits[i].icon));
                uiContext.SetValue(string.Format("frontline.{0}.price", i), frontlineUnits[i].UpgradeCost);
                uiContext.SetValue(string.Format("frontline.{0}.upgradeimage", i), canUpgrade == UpgradeInfo.AVAILABLE ? greenBtn : greyBtn);
                uiContext.SetValue(string.Format("frontline.{0}.content", i), canUpgrade != UpgradeInfo.NOT_YET_UNLOCKED);
                uiContext.SetValue(string.Format("frontline.{0}.lock", i), canUpgrade == UpgradeInfo.NOT_YET_UNLOCKED);
                uiContext.SetValue(string.Format("frontline.{0}.levellock", i), canUpgrade == UpgradeInfo.INSUFFICENT_LEVEL);
                uiContext.SetValue(string.Format("frontline.{0}.unlocklevel", i), game.player.commander.magicWell.currentTier + 1);
                uiContext.SetValue(string.Format("frontline.{0}.pricecontainer", i), canUpgrade != UpgradeInfo.INSUFFICENT_LEVEL);
                uiContext.SetValue(string.Format("frontline.{0}.unlockinfo", i), frontlineUnits[i].unlockLevel);

                uiContext.SetValue(string.Format("frontline.{0}.infobutton", i), frontlineUnits[i]);
                uiContext.SetValue(string.Format("frontline.{0}.upgradebutton", i), frontlineUnits[i]);
            }

            for(int i = 0; i < backsideIds.Length; i++)
            {
                backsideIds[i] = "backside." + i;
                var canUpgrade = HeroUnitUtils.CanUpgradeHeroUnit(backsideUnit[i]);

                uiContext.SetValue(string.Format("backside.{0}.name", i), backsideUnit[i].name);
                uiContext.SetValue(string.Format("backside.{0}.level", i), backsideUnit[i].level);
                uiContext.SetValue(string.Format("backside.{0}.damage", i), backsideUnit[i].Damage);
                uiContext.SetValue(string.Format("backside.{0}.damageupgrade", i), ("+" + backsideUnit[i].DamageUpgrade));

                uiContext.SetValue(string.Format("backside.{0}.icon", i), Resources.Load<Sprite>(backsideUnit[i].icon));
                uiContext.SetValue(string.Format("backside.{0}.price", i), backsideUnit[i].UpgradeCost);
                uiContext.SetValue(string.Format("backside.{0}.upgradeimage", i), canUpgrade == UpgradeInfo.AVAILABLE ? greenBtn : greyBtn);
                uiContext.SetValue(string.Format("backside.{0}.content", i), canUpgrade != UpgradeInfo.NOT_YET_UNLOCKED);
                uiContext.SetValue(string.Format("backside.{0}.lock", i), canUpgrade == UpgradeInfo.NOT_YET_UNLOCKED);
                uiContext.SetValue(string.Format("backside.{0}.levellock", i), canUpgrade == UpgradeInfo.INSUFFICENT_LEVEL);
                uiContext.SetValue(string.Format("backside.{0}.unlocklevel", i), game.player.commander.magicWell.currentTier + 1);
                uiContext.SetValue(string.Format("backside.{0}.pricecontainer", i), canUpgrade != UpgradeInfo.INSUFFICENT_LEVEL);
                uiContext.SetValue(string.Format("backside.{0}.unlockinfo", i), backsideUnit[i].unlockLevel);

                uiContext.SetValue(string.Format("backside.{0}.infobutton", i), backsideUnit[i]);
                uiContext.SetValue(string.Format("backside.{0}.upgradebutton", i), backsideUnit[i]);
            }

            // With two frontline heroes this is "frontline.0,frontline.1". An empty group gives an
            // empty string.
            uiContext.SetValue("frontline", string.Join(",", frontlineIds));
            uiContext.SetValue("backside", string.Join(",", backsideIds));
        }

        /// <summary>
        /// Fills 20 one-based slots per group. Slots up to the unit count are shown with the icon
        /// for the unit's power level, and the rest are hidden. Units past the twentieth get no
        /// slot.
        /// </summary>
        private static void UpdateUnitsContext()
        {
            List<UnitData> frontlineUnits = UnitUtils.GetUnits(UnitType.Frontline);
            List<UnitData> backsideUnits = UnitUtils.GetUnits(UnitType.Backside);

            for(int i = 0; i < 20; i++)
            {
                if(i < frontlineUnits.Count)
                {
                    uiContext.SetValue(string.Format("frontline.unit.{0}", i + 1), true);
                    uiContext.SetValue(string.Format("frontline.unit.icon.{0}", i + 1), UnitVisualFactory.Instance.GetUnitVisual(frontlineUnits[i].powerLevel).visual);
                }
                else
                {
                    uiContext.SetValue(string.Format("frontline.unit.{0}", i + 1), false);
                }
            }

            for(int i = 0; i < 20; i++)
            {
                if(i < backsideUnits.Count)
                {
                    uiContext.SetValue(string.Format("backside.unit.{0}", i + 1), true);
                    uiContext.SetValue(string.Format("backside.unit.icon.{0}", i + 1), UnitVisualFactory.Instance.GetUnitVisual(backsideUnits[i].powerLevel).visual);
                }
                else
                {
                    uiContext.SetValue(string.Format("backside.unit.{0}", i + 1), false);
                }
            }
        }

        /// <summary>
        /// Plays the upgrade effect for each unit in turn; the first unit starts at once and unit i
        /// starts after 5 * i frames.
        /// </summary>
        private static void AnimateUnitBonusText(UnitType unitType) {
            List<UnitData> units = UnitUtils.GetUnits(unitType);
            string unitName = unitType == UnitType.Frontline ? "frontline" : "backside";

            for(int i = 0; i < units.Count; i++) {
                StartUnitBonusAnimation(
                    unitName, 
                    i, 
                    UnitVisualFactory.Instance.GetUnitVisual(units[i].powerLevel).visual
                );
            }
        }

        /// <summary>
        /// Unit index 3 waits 15 frames. The animation key is set to "start" and then to "end" in
        /// the same frame, after which the slot is shown with its new icon and the sound plays.
        /// </summary>
        private static void StartUnitBonusAnimation(string unitName, int index, Sprite visual) {
            SceneAttachment.AttachCoroutine(PerformAfter(5 * index, () => {
                uiContext.SetValue(unitName + string.Format(".unit.icon.animation.{0}", index + 1), "start");
                uiContext.SetValue(unitName + string.Format(".unit.icon.animation.{0}", index + 1), "end");

                uiContext.SetValue(string.Format(unitName + ".unit.{0}", index + 1), true);
                uiContext.SetValue(string.Format(unitName + ".unit.icon.{0}", index + 1), visual); 

                GameServices.GetAudioService().PlayEffect("spellupgrade");
            }));
        }

        /// <summary>
        /// Each yield of null in a Unity coroutine waits one frame, so work runs after exactly
        /// frames frames. With 0 it runs on the coroutine's first step.
        /// </summary>
        static IEnumerator PerformAfter(int frames, System.Action work) {
            for(int i = 0; i < frames; i++) {
                yield return null;
            }
            
            work();
        }

        public static int LastBadgeGained()
        {
            return game.player.userGainedNewBadge;
        }

        /// <summary>
        /// Adds the badge reward as hard currency without saving. The analytics event reports the
        /// previous stage, GetCurrentStage() - 1.
        /// </summary>
        public static void GainHardCurrencyForBadge() {
            int reward = GetHardCurrencyForCurrentBadge();
            EarnCurrency(reward, Currency.Hard, false);

            AnalyticsUtils.SendEconEarnEvent("badge_reward", GetCurrentStage() - 1, Currency.Hard, reward);
        }

        /// <summary>
        /// The reward is looked up by the badge id modulo 50, one-based: badge 53 gives 53 % 50 = 3
        /// and reads index 2.
        /// </summary>
        public static int GetHardCurrencyForCurrentBadge() {
            return Constants.TOURNAMENT_BADGE_REWARDS[GetGame().player.currentTournamentBadge % 50 - 1];
        }

        /// <summary>
        /// Stars are sent to the tournament service only; game.player.stars is not changed here.
        /// </summary>
        public static void AddStars(int starCount)
        {
            GameServices.GetTournamentService().AddScore(starCount);
        }

        public static int GetStars()
        {
            return game.player.stars;
        }

        public static void SetStars(int starCount, bool save = true)
        {
            game.player.stars = starCount;

            if(save) {
                Save();
            }
        }

        public static bool HaveEnoughStarForTournament()
        {
            return game.player.stars >= 0;
        }

        /// <summary>
        /// A zero id counts as no badge, so the other id is returned: (0, 7) gives 7. Otherwise the
        /// smaller id wins: (3, 7) gives 3.
        /// </summary>
        public static int CalculateHigherBadge(int firstBadgeId, int secondBadgeId)
        {
            if(firstBadgeId == 0 || secondBadgeId == 0)
            {
                return firstBadgeId + secondBadgeId;
            }
            else
            {
                return firstBadgeId < secondBadgeId ? firstBadgeId : secondBadgeId;
            }
        }

        public static int GetHighestBadge()
        {
            return game.player.highestBadge;
        }

        /// <summary>
        /// Sets a storage flag and then changes the badge in memory. The player record itself is
        /// written only on the next Save.
        /// </summary>
        public static void SetHighestBadge(int badgeId)
        {
            GameServices.GetDB().SetBool("highest_badge_earned", true, true);
            game.player.highestBadge = badgeId;
        }

        public static int GetCurrentBadge()
        {
            return game.player.currentTournamentBadge;
        }

        /// <summary>
        /// Works like SetHighestBadge but with its own storage flag; the player record is not saved
        /// here.
        /// </summary>
        public static void SetCurrentBadge(int badgeId)
        {
            GameServices.GetDB().SetBool("current_badge_changed", true, true);
            game.player.currentTournamentBadge = badgeId;
        }

        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so the suffix is at least 1984840
        /// and below 9435430. The new name is not saved here.
        /// </summary>
        public static void ResetPlayerName() {
            game.player.didChangePlayerName = false;
            game.player.tournamentPlayerName = "Guest" + UnityEngine.Random.Range(1984840, 9435430);
        }
    }
}
