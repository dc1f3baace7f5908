/*
 * Loads, saves, queries and upgrades the hero units held in the shared GameData, gating them on
 * the commander's magic well tier. A hero unlocks when currentTier reaches its unlockLevel and may
 * reach level currentTier - unlockLevel + 1. Mutating calls change the instance stored in
 * game.heroUnits, persist the whole array as JSON under the heroUnits key, and refresh the player
 * context.
 */
using System;
using System.Linq;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.Database;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class HeroUnitUtils
    {
        private static GameData game
        {
            get
            {
                return (GameData)Context.GetInstance().GetData("game_context", "game_data");
            }
        }

        public static HeroUnitData[] Load()
        {
            // A missing or empty heroUnits entry yields factory defaults, which are not written
            // back here.
            var saveData = GameServices.GetDB().GetString("heroUnits", null);
            if (string.IsNullOrEmpty(saveData))
            {
                Debug.Log("Creating default hero units");
                var defaultHeroUnits = HeroUnitFactory.CreateDefault();
                return defaultHeroUnits;
            }
            else
            {
                return HeroUnitFactory.LoadFromSavedData(saveData);
            }
        }

        public static void Save(HeroUnitData[] heroUnits)
        {
            var jsonData = JsonConvert.SerializeObject(heroUnits);
            ((IWDataStore)GameServices.GetDB()).SetString("heroUnits", jsonData, true);
        }

        /// <summary>
        /// Checks run in order, so a locked hero reports NOT_YET_UNLOCKED first, and MAX_LEVEL wins
        /// over INSUFFICENT_LEVEL. Example: with unlockLevel 3 and tier 5, level 2 can upgrade if
        /// affordable. Level 3 is at the cap of 5-3+1 = 3 and reports MAX_LEVEL when 5 is the
        /// well's maxLevel, otherwise INSUFFICENT_LEVEL.
        /// </summary>
        public static UpgradeInfo CanUpgradeHeroUnit(HeroUnitData heroUnitData)
        {
            if (game.player.commander.magicWell.currentTier < heroUnitData.unlockLevel)
            {
                return UpgradeInfo.NOT_YET_UNLOCKED;
            }

            if (game.player.commander.magicWell.currentTier == heroUnitData.level + heroUnitData.unlockLevel - 1
                && game.player.commander.magicWell.maxLevel == game.player.commander.magicWell.currentTier)
            {
                return UpgradeInfo.MAX_LEVEL;
            }

            if (!(heroUnitData.level < game.player.commander.magicWell.currentTier - heroUnitData.unlockLevel + 1))
            {
                return UpgradeInfo.INSUFFICENT_LEVEL;
            }

            if (!PlayerUtils.HasEnoughCurrency(heroUnitData.UpgradeCost, Currency.Soft))
            {
                return UpgradeInfo.INSUFFICENT_CURRENCY;
            }

            return UpgradeInfo.AVAILABLE;
        }

        public static void UpgradeHeroUnit(HeroUnitData heroUnitData)
        {
            // Looks up the stored hero by heroType instead of using the argument, so the change
            // lands in game.heroUnits. Single throws if no hero, or more than one, has that type.
            var heroUnit = GetHeroUnitOfType(heroUnitData.heroType);

            // UpgradeCost is read before level++, so the spend and the analytics event use the
            // pre-upgrade cost while the event reports the new level.
            PlayerUtils.SpendCurency(heroUnit.UpgradeCost, Currency.Soft);
            AnalyticsUtils.SendEconSpendEvent(
                    "upgrade",
                    heroUnit.id,
                    heroUnit.level + 1,
                    Currency.Soft,
                    heroUnit.UpgradeCost);

            heroUnit.level++;

            Save(game.heroUnits);

            PlayerUtils.UpdateContext();
        }

        public static void OnboardHeroUnits()
        {
            foreach (var heroUnit in game.heroUnits)
            {
                // Sets each unlocked hero to currentTier - unlockLevel; for example, tier 5 and
                // unlockLevel 3 give level 2. Heroes not yet unlocked keep their level.
                var diff = game.player.commander.magicWell.currentTier - heroUnit.unlockLevel;
                if (diff >= 0) heroUnit.level = diff;
            }

            PlayerUtils.UpdateContext();
            Save(game.heroUnits);
        }

        public static HeroUnitData GetUnlockedHero()
        {
            for (var i = 0; i < game.heroUnits.Length; i++)
            {
                // Returns the first hero whose unlockLevel equals the current tier exactly, or
                // null if none does.
                if (game.heroUnits[i].unlockLevel == game.player.commander.magicWell.currentTier)
                {
                    return game.heroUnits[i];
                }
            }

            return null;
        }

        public static HeroUnitData[] GetHeroUnits()
        {
            return game.heroUnits;
        }

        public static HeroUnitData[] GetHeroUnitsOfType(HeroUnitType heroUnitType)
        {
            return GetHeroUnits().Where(h => h.heroUnitType == heroUnitType).ToArray();
        }

        public static HeroUnitData[] GetUnlockedHeroUnits()
        {
            return game.heroUnits.Where(h => h.unlockLevel <= game.player.commander.magicWell.currentTier).ToArray();
        }

        public static HeroUnitData[] GetUnlockedHeroUnitsOfType(HeroUnitType heroUnitType)
        {
            return GetUnlockedHeroUnits().Where(h => h.heroUnitType == heroUnitType).ToArray();
        }

        public static HeroUnitData GetHeroUnitOfType(HeroType heroType)
        {
            return game.heroUnits.Single(h => h.heroType == heroType);
        }
    }
}
