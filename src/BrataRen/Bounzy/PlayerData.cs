/*
 * Defines the flat save shape of a player and the runtime player struct built from it.
 * PlayerSaveData keeps plain numbers for the commander's level, experience and each building's
 * tier and stats, plus unit, tutorial and chest records. PlayerFactory.LoadFromSavedData turns
 * these back into full data objects. TutorialSaveData, UnitSaveData and ChestSaveData are small
 * records used only for that round trip.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public class PlayerSaveData
    {
        public int stageLevel;
        public int softCurrency;
        public int hardCurrency;
        public int previousStageIndex;
        public int stars;


        public int lastTournamentDay;
        public int highestBadge;
        public int currentTournamentBadge;
        public string tournamentPlayerName;
        public bool didChangePlayerName;
        public int userGainedNewBadge;
        public int currentTournamentEnded;

        public bool didIAP;
        public bool canSeeAds;

        public DateTime installDate;

        public int level;
        /// <summary>
        /// Copied directly into commander.experience on load.
        /// </summary>
        public long experience;

        public int barracksTier;
        public int barracksArmySize;

        public int forgeTier;
        public int forgeUnitPower;

        public int wallTier;
        public int wallHealth;

        public int magicWellTier;

        // This approach is for more than two type of units
        public UnitSaveData [] units;

        /// <summary>
        /// On load, entries are matched to the bundled tutorial list by position and id.
        /// </summary>
        public TutorialSaveData [] tutorials;

        /// <summary>
        /// May be null; the loader then treats the save as having no chests.
        /// </summary>
        public ChestSaveData [] chests;
    }

    public class TutorialSaveData
    {
        public string id;
        public bool isCompleted;

        public TutorialSaveData(string id, bool isCompleted)
        {
            this.id = id;
            this.isCompleted = isCompleted;
        }
    }

    public class UnitSaveData
    {
        /// <summary>
        /// Used by the loader as the unit's power level.
        /// </summary>
        public int id;
        public UnitType type;

        public UnitSaveData()
        {

        }

        public UnitSaveData(UnitType type, int id)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ChestSaveData
    {
        public int softCurrency;
        public int hardCurrency;
        /// <summary>
        /// Copied as-is into ChestData.earnedStage on load.
        /// </summary>
        public int earnedStage;

        public ChestSaveData()
        {

        }

        public ChestSaveData(int softCurrency, int hardCurrency, int earnedStage)
        {
            this.softCurrency = softCurrency;
            this.hardCurrency = hardCurrency;
            this.earnedStage = earnedStage;
        }
    }

    /*
     * Player state: stage level, both currency balances, stars, tournament name and badges, purchase
     * and ad flags, the commander, tutorials and chests. The commander is a nested struct, so edits to
     * a copy of it do not reach the player.
     */
    public struct PlayerData
    {
        public int stageLevel;
        public int softCurrency;
        public int hardCurrency;
        public int previousStageIndex;
        public int stars;
        public int lastTournamentDay;
        public int highestBadge;
        public int currentTournamentBadge;
        public string tournamentPlayerName;
        public bool didChangePlayerName;
        public int userGainedNewBadge;
        public int currentTournamentEnded;
        public bool didIAP;
        public bool canSeeAds;
        public CommanderData commander;
        public TutorialData[] tutorials;
        /// <summary>
        /// A List here but an array in PlayerSaveData; the loader copies the entries one by one.
        /// </summary>
        public List<ChestData> chests;
    }
}
