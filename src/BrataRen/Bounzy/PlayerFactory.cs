/*
 * Builds the runtime player either from bundled defaults or from a save. Both paths start from the
 * bundled player and commander JSON, attach fresh barracks, forge, wall, magic well and tutorial
 * data, keep or generate a tournament name, and call GameManager.Instance.InitAngle with the stage
 * level. Loading then overwrites the defaults with saved numbers, rebuilds units from their saved
 * type and power level, restores tutorial completion, and converts saved chests.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class PlayerFactory
    {
        public static PlayerData CreateDefault ()
        {
            TextAsset playerJson = Resources.Load<TextAsset>("Data/player");
            TextAsset commanderJson = Resources.Load<TextAsset>("Data/commander");

            PlayerData player = JsonConvert.DeserializeObject<PlayerData>(playerJson.text);
            CommanderData commander = JsonConvert.DeserializeObject<CommanderData>(commanderJson.text);

            // A new player starts at stage 1 with no units, no experience and no chests, whatever
            // the JSON holds.
            player.stageLevel = 1;
            player.commander = commander;
            player.commander.units = new System.Collections.Generic.List<UnitData>();
            player.commander.experience = 0;
            player.chests = new System.Collections.Generic.List<ChestData>();
            GameManager.Instance.InitAngle(player.stageLevel);

            Debug.Log("Player JSON: " + playerJson);
            Debug.Log("Commander JSON: " + commanderJson);
            for (int i = 0; i < player.commander.experienceModifiers.Length; i++)
            {
                Debug.Log(player.commander.experienceModifiers[i]);
            }

            // The starting army is initialFrontlineSize frontline units followed by
            // initialBacksideSize backside units, each at power level 1.
            for (int i = 0; i < player.commander.initialFrontlineSize; i++)
            {
                player.commander.units.Add(UnitFactory.CreateBaseUnit(UnitType.Frontline));
            }
            for (int i = 0; i < player.commander.initialBacksideSize; i++)
            {
                player.commander.units.Add(UnitFactory.CreateBaseUnit(UnitType.Backside));
            }
            player.commander.barracks = BarracksFactory.CreateNew();
            player.commander.forge = ForgeFactory.CreateNew();
            player.commander.wall = WallFactory.CreateNew();
            player.commander.magicWell = MagicWellFactory.CreateNew();

            player.tutorials = TutorialFactory.Create();

            player.didIAP = false;
            player.canSeeAds = false;
            // Create tournament name
            player.tournamentPlayerName = UpdateTournamentName(player);

            return player;
        }

        /// <summary>
        /// Bundled defaults are loaded first, so any field the save does not restore keeps its
        /// bundled value.
        /// </summary>
        public static PlayerData LoadFromSavedData (string json)
        {
            Debug.Log("Loading from save data: " + json);

            TextAsset playerJson = Resources.Load<TextAsset>("Data/player");
            TextAsset commanderJson = Resources.Load<TextAsset>("Data/commander");

            PlayerData player = JsonConvert.DeserializeObject<PlayerData>(playerJson.text);
            CommanderData commander = JsonConvert.DeserializeObject<CommanderData>(commanderJson.text);
            // save.units and save.tutorials are read below without null checks, so the json must
            // contain both.
            PlayerSaveData save = JsonConvert.DeserializeObject<PlayerSaveData>(json);

            player.commander = commander;
            player.stageLevel = save.stageLevel;
            player.softCurrency = save.softCurrency;
            player.hardCurrency = save.hardCurrency;
            player.stars = save.stars;

            player.lastTournamentDay = save.lastTournamentDay;
            player.highestBadge = save.highestBadge;
            player.currentTournamentBadge = save.currentTournamentBadge;
            player.tournamentPlayerName = save.tournamentPlayerName;
            player.didChangePlayerName = save.didChangePlayerName;
            player.userGainedNewBadge = save.userGainedNewBadge;
            player.currentTournamentEnded = save.currentTournamentEnded;
            player.previousStageIndex = save.previousStageIndex;
            player.didIAP = save.didIAP;
            player.canSeeAds = save.canSeeAds;

            player.commander.level = save.level;
            player.commander.experience = save.experience;

            // Buildings are rebuilt from bundled data, and only their tier and a few stats are
            // restored from the save.
            player.commander.barracks = BarracksFactory.CreateNew();
            player.commander.forge = ForgeFactory.CreateNew();
            player.commander.wall = WallFactory.CreateNew();
            player.commander.magicWell = MagicWellFactory.CreateNew();

            player.tutorials = TutorialFactory.Create();

            player.commander.barracks.currentTier = save.barracksTier;

            player.commander.forge.currentTier = save.forgeTier;
            player.commander.forge.unitPower = save.forgeUnitPower;
            // The price is derived from the tier: base price 100, priceGainPerLevel 20 and saved
            // forgeTier 4 give 100 + 3 * 20 = 160. Tier 1 keeps the base price.
            player.commander.forge.price += (save.forgeTier - 1) * player.commander.forge.priceGainPerLevel;

            player.commander.wall.currentTier = save.wallTier;
            player.commander.wall.health = save.wallHealth;
            // Same tier-based price rule as the forge.
            player.commander.wall.price += (save.wallTier - 1) * player.commander.wall.priceGainPerLevel;

            player.commander.magicWell.currentTier = save.magicWellTier;
            // The magic well can be at tier 0, so the tier is raised to at least 1 first: tiers 0
            // and 1 keep the base price, and tier 3 adds two steps.
            player.commander.magicWell.price += (Mathf.Max(save.magicWellTier, 1) - 1) * player.commander.magicWell.priceGainPerLevel;

            player.commander.units = new System.Collections.Generic.List<UnitData>();
            player.chests = new System.Collections.Generic.List<ChestData>();
            // CreateUnit reloads the base unit and scales its damage to the saved power level.
            for (int i = 0; i < save.units.Length; i++)
            {
                UnitData unitData = UnitFactory.CreateUnit(save.units[i].type, save.units[i].id);
                player.commander.units.Add(unitData);
            }



            // Entries pair by index and must also match by id. Bundled entries with no match,
            // including those beyond the save's length, keep their bundled completion state.
            for (int i = 0; i < player.tutorials.Length; i++)
            {
                if (i < save.tutorials.Length && player.tutorials[i].id.Equals(save.tutorials[i].id))
                {
                    player.tutorials[i].isCompleted = save.tutorials[i].isCompleted;
                }
            }

            if (save.chests == null)
            {
                save.chests = new ChestSaveData[0];
            }
            for (int i = 0; i < save.chests.Length; i++)
            {
                var data = new ChestData();
                data.softCurrency = save.chests[i].softCurrency;
                data.hardCurrency = save.chests[i].hardCurrency;
                data.earnedStage = save.chests[i].earnedStage;
                player.chests.Add(data);
            }

            // Update Tournament name, also used for backwards compatibility.
            player.tournamentPlayerName = UpdateTournamentName(player);

            GameManager.Instance.InitAngle(player.stageLevel);

            return player;
        }

        /// <summary>
        /// Keeps an existing name. A null or empty name becomes Guest followed by an integer from
        /// Unity's int Random.Range, which excludes the upper bound; each call on an unnamed player
        /// gives a new name.
        /// </summary>
        private static string UpdateTournamentName(PlayerData player)
        {
            if (string.IsNullOrEmpty(player.tournamentPlayerName))
            {
                return "Guest" + Random.Range(1984840, 9435430).ToString();
            }
            else {
                return player.tournamentPlayerName;
            }
        }
    }
}
