/*
 * Records and reports per-stage statistics, chest and key state, and power-up charges. It does
 * this by reading and writing fields of the current stage inside the game data fetched from a
 * shared context. Every accessor fetches that data again on each call, so values follow whatever
 * game data the context holds at that moment. Gameplay code calls the Add, Increase and Set
 * methods as events happen and reads the totals back through the Get methods. A static constructor
 * hooks both game-initialization events to reset commander health, the starting army damage and a
 * ranged-damage accumulator kept outside the stage data. Chest rewards are computed from earned
 * gold plus an estimate of the gold still available in remaining waves.
 */
using BrataRen.DataBinding.Core;
using UnityEngine;
using I2.Loc;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public static class StageUtils
    {
        /// <summary>
        /// Running total of ranged enemy damage queued to land. It lives in this static field
        /// rather than in stage data, so only the initialization handlers below reset it.
        /// </summary>
        private static int _upcomingRangedEnemyDamage;
        /// <summary>
        /// A static constructor runs before the first access to any StageUtils member, so these
        /// listeners are registered only once something has touched this class. The regular and
        /// event game controllers get identical handlers.
        /// </summary>
        static StageUtils(){
            GameController.OnGameInitializing.AddListener((GameData game) => {
                // Snapshot wall health and total army damage at game start, so
                // GetInitialArmyDamage can be read alongside GetFinalArmyDamage, which recomputes
                // the current value.
                StageUtils.SetCommanderHealth(game.player.commander.wall.health);
                StageUtils.SetInitialArmyDamage(PlayerUtils.GetTotalArmyDamage());
                _upcomingRangedEnemyDamage = 0;
            });
            
            EventGameController.OnGameInitializing.AddListener((GameData game) => {
                StageUtils.SetCommanderHealth(game.player.commander.wall.health);
                StageUtils.SetInitialArmyDamage(PlayerUtils.GetTotalArmyDamage());
                _upcomingRangedEnemyDamage = 0;
            });
        }
        /// <summary>
        /// Looks the game data up in the shared context on every access instead of caching it, so
        /// all getters follow the data currently registered there. The cast assumes the stored
        /// object is GameData.
        /// </summary>
        private static GameData game {
            get {
                return (GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
            }
        }

        private static Context uiContext { get {return ContextManager.Inst["ui"]; } }
        
        public static float GetAverageAttackDuration(){
            // LINQ Average and Max throw on an empty sequence, so a stage with no recorded attacks
            // reports 0 instead.
            if(game.world.stage.attackDurations.Count == 0){
                return 0;
            }
            return game.world.stage.attackDurations.Average();
        }
        
        public static float GetMaxAttackDuration(){
            if(game.world.stage.attackDurations.Count == 0){
                return 0;
            }
            return game.world.stage.attackDurations.Max();
        }
        
        public static float GetStageTimeElapsed(){
            return game.world.stage.duration;
        }
        
        public static int GetLastWavePlayed(){
            return game.world.stage.currentWaveIndex;
        }
        
        public static int GetStage(){
            return game.world.stage.level;
        }
        
        public static int GetStageIndex()
        {
            return game.world.stage.index;
        }

        public static int GetAttackCount(){
            return game.world.stage.attackCount;
        }
        
        public static int GetHitCount(){
            return game.world.stage.hitCount;
        }
        
        public static int GetFastForwardUsed(){
            return game.world.stage.fastForwardUsed;
        }
        
        public static int GetCancelAttackUsed(){
            return game.world.stage.cancelAttackUsed;
        }
        
        public static int GetGoldEarned(){
            return game.world.stage.goldEarned;
        }
        public static int GetDiamondEarned(){
            return game.world.stage.diamondEarned;
        }

        public static int GetXpEarned(){
            return game.world.stage.xpEarned;
        }

        public static int GetGoldSpend(){
            return game.world.stage.goldSpent;
        }
        
        public static int GetDamageTaken(){
            return game.world.stage.damageTaken;
        }
        
        public static int GetDamageDealt(){
            return game.world.stage.damageDealt;
        }
        
        public static int GetEnemyKilled(){
            return game.world.stage.enemiesKilled;
        }
        
        public static int GetInitialArmyDamage(){
            return game.world.stage.initialTotalUnitDamage;
        }

        /// <summary>
        /// Unlike the initial value, which is a snapshot taken at game start, this recomputes the
        /// army damage at call time.
        /// </summary>
        public static int GetFinalArmyDamage(){
            return PlayerUtils.GetTotalArmyDamage();
        }
        
        public static int GetCommanderHealth(){
            return game.world.stage.commanderHealth;
        }
        
        public static Dictionary<string, int> GetUsedPowerUps(){
            return game.world.stage.powerUpCounts;
        }
        
        public static Dictionary<string, int> GetEnemyDamages(){
            return game.world.stage.enemyDamages;
        }

        public static Dictionary<string, HeroUsageData> GetUsedHeroes(){
            return game.world.stage.heroUsage;
        }
        
        public static int GetDeathWave(){
            return game.world.stage.deathWave;
        }

        /// <summary>
        /// Estimates the gold still obtainable from waves not yet played; AddSoftCurrencyToChest
        /// adds this estimate to the chest.
        /// </summary>
        public static int GetPossibleGold()
        {
            float goldReward = 0;
            // Generated stages add one reward per remaining wave. The reward comes from the
            // strongest enemy kind listed for that wave, and its per-enemy reward is multiplied by
            // the mean of the configured min and max counts. Example: a standard reward of 10 with
            // counts 3 to 5 adds 10 * 4 = 40 for that wave.
            if (!game.world.stage.isACustomStage)
            {
                // Starts after the current wave and runs up to waveCount inclusive, skipping the
                // wave whose index is waveCount - 1.
                for (int i = game.world.stage.currentWaveIndex+1; i <= game.world.stage.waveCount; i++)
                {
                    if (game.world.stage.waveCount - 1 == i)
                        continue;

                    //Super Strong Enemy
                    if (game.world.stage.superStrongEnemySpawnWaves.Contains(i))
                        goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["superstrong"].currencyReward *
                                     ( ( ((float)game.world.stage.enemyCounts["superstrong"].max + (float)game.world.stage.enemyCounts["superstrong"].min) *0.5f) );
                    else if (game.world.stage.strongEnemySpawnWaves.Contains(i))
                        goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["strong"].currencyReward *
                                      (((float)game.world.stage.enemyCounts["strong"].max + (float)game.world.stage.enemyCounts["strong"].min) * 0.5f);
                    else
                        goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["standard"].currencyReward * (((float)game.world.stage.enemyCounts["standard"].max + (float)game.world.stage.enemyCounts["standard"].min) * 0.5f);
                }
            }
            else
            {
                // Custom stages start at the current wave itself and walk every row of the slot
                // grid, reading six slots per row. Slot types 1, 2 and 3 add one standard, strong
                // or superstrong reward; any other type adds nothing.
                for (int i = game.world.stage.currentWaveIndex; i < game.world.stage.waveSlots.GetLength(0); i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        switch (game.world.stage.waveSlots[i,j].type)
                        {
                            case 1:
                                goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["standard"].currencyReward;
                                break;
                            case 2:
                                goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["strong"].currencyReward;
                                break;
                            case 3:
                                goldReward += EnemyFactory.GetEnemySet(EnemyDifficulty.Default)["superstrong"].currencyReward;
                                break;
                        }
                    }
                }
            }

            // The float total is rounded to a whole gold amount.
            return Mathf.RoundToInt(goldReward);
        }
    
        public static bool IsChestDropped() {
            return game.world.stage.isChestDropped;
        }
        
        public static void AddAttackDuration(float duration){
            game.world.stage.attackDurations.Add(duration);
        }
        
        public static void AddStageTimeElapsed(float deltaTime){
            game.world.stage.duration += deltaTime;
        }
        
        public static void IncreaseAttackCount(){
            game.world.stage.attackCount++;
        }
        
        public static void IncreaseHitCount(){
            game.world.stage.hitCount++;
        }
        
        public static void IncreaseFastForwardUsed(){
            game.world.stage.fastForwardUsed++;
        }
        
        public static void IncreaseCancelAttackUsed(){
            game.world.stage.cancelAttackUsed++;
        }
        
        public static void AddGoldEarned(int amount){
            game.world.stage.goldEarned += amount;
        }

        public static void AddDiamondEarned(int amount){
            game.world.stage.diamondEarned += amount;
        }

        public static void AddXpEarned(int amount)
        {
            game.world.stage.xpEarned += amount;
        }

        public static void AddGoldSpend(int amount){
            game.world.stage.goldSpent += amount;
        }
        
        public static void AddDamageTaken(int damage){
            game.world.stage.damageTaken += damage;
        }
        
        public static void AddDamageDealt(int damage){
            game.world.stage.damageDealt += damage;
        }
        
        public static void IncreaseEnemyKilled(){
            game.world.stage.enemiesKilled++;
        }

        public static void SetInitialArmyDamage(int damage){
            game.world.stage.initialTotalUnitDamage = damage;
        }
        
        public static void SetCommanderHealth(int health){
            game.world.stage.commanderHealth = health;
        }
        
        public static void SetDeathWave(int wave){
            game.world.stage.deathWave = wave;
        }
        
        /// <summary>
        /// Inserting 0 before incrementing means the first use of a spell records a count of 1.
        /// </summary>
        public static void UsePowerUp(string spellId){
            if(!game.world.stage.powerUpCounts.ContainsKey(spellId)){
                game.world.stage.powerUpCounts.Add(spellId, 0);
            }
            game.world.stage.powerUpCounts[spellId]++;
        }

        public static void UseHeroUnit(string heroId, int heroLevel){
            // The hero's level is stored only when the hero is first seen; later calls with a
            // different level leave it unchanged.
            if(!game.world.stage.heroUsage.ContainsKey(heroId)){
                game.world.stage.heroUsage.Add(heroId, new HeroUsageData(heroLevel));
            }
            game.world.stage.heroUsage[heroId].moves++;
        }
        
        /// <summary>
        /// Counts a hit and adds its damage to the hero's entry, creating the entry on first use
        /// just as UseHeroUnit does.
        /// </summary>
        public static void GiveDamageWithHeroUnit(string heroId, int heroLevel, int damage){
            if(!game.world.stage.heroUsage.ContainsKey(heroId)){
                game.world.stage.heroUsage.Add(heroId, new HeroUsageData(heroLevel));
            }
            game.world.stage.heroUsage[heroId].hits++;
            game.world.stage.heroUsage[heroId].damage += damage;
        }
        
        public static void GiveDamageWithEnemies(string enemyId, int damage){
            // Enemy ids are stored under short analytics codes. Ids outside the switch map to an
            // empty string, so all of them share one key.
            enemyId = GetAnalyticsIdOfEnemy(enemyId);
            if(!game.world.stage.enemyDamages.ContainsKey(enemyId)){
                game.world.stage.enemyDamages.Add(enemyId, 0);
            }
            game.world.stage.enemyDamages[enemyId] += damage;
        }

        private static string GetAnalyticsIdOfEnemy(string enemyId){
            switch (enemyId) {
                case "standard" : return "std";
                case "shielded" : return "shl";
                case "strong" : return "str";
                case "fast" : return "fst";
                case "regenerator" : return "rgn";
                case "ghost" : return "gst";
                case "ranged" : return "arc";
                case "projectile" : return "arw";
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Chest Stuff
        /// </summary>
        public static int GetChestWave(){
            return game.world.stage.chestWave;
        }
        
        /// <summary>
        /// Marks the chest as dropped and stores its initial contents; AddSoftCurrencyToChest and
        /// RewardChest act only once this flag is set.
        /// </summary>
        public static void DropChest(int softCurrency, int hardCurrency, int earnedStage){
            game.world.stage.isChestDropped = true;
            game.world.stage.chest = new ChestData{softCurrency = softCurrency, hardCurrency = hardCurrency, earnedStage = earnedStage};
        }

        public static void AddSoftCurrencyToChest(int liveEnemyReward)
        {
            if (IsChestDropped())
            {
                // The chest is rebuilt because it is held as a nullable value and can't be changed
                // through Value. Soft currency is replaced, not added to: it becomes live enemy
                // reward plus gold already earned plus GetPossibleGold. Hard currency and earned
                // stage are copied over.
                game.world.stage.chest = new ChestData() { softCurrency = liveEnemyReward + GetGoldEarned() + GetPossibleGold(),
                    hardCurrency = game.world.stage.chest.Value.hardCurrency,
                    earnedStage = game.world.stage.chest.Value.earnedStage };
            }
        }
        /// <summary>
        /// Builds an event chest from scratch, so whichever currency isn't chosen stays 0. It reads
        /// earnedStage from the existing chest, so a chest must already be stored or Value throws.
        /// </summary>
        public static void AddSoftCurrenyToEventChest(int stage, int liveEnemyReward)
        {

            ChestData data = new ChestData();
            // Diamond rewards take the fixed amount of the stage detail found through
            // LiveEventUtils.GetStageIndex(). Other rewards scale live enemy reward plus earned
            // gold by the given stage's multiplier, for example (30 + 70) * 1.5 rounds to 150.
            if(LiveEventUtils.GetRewardType(stage) == "diamond")
            {
                data.hardCurrency = LiveEventUtils.GetStageDetail(LiveEventUtils.GetStageIndex()).rewardAmount;
            }
            else
            {
                data.softCurrency += Mathf.RoundToInt((liveEnemyReward + GetGoldEarned())* LiveEventUtils.GetStageDetail(stage).rewardMultiplier);
            }

            data.earnedStage = game.world.stage.chest.Value.earnedStage;
            
            game.world.stage.chest = data;

        }

        /// <summary>
        /// Pays out only when a chest was dropped, passing true as the second argument.
        /// RewardEventChest pays without checking the flag and passes false, so it needs a stored
        /// chest.
        /// </summary>
        public static void RewardChest(){
            if (IsChestDropped())
            {
                PlayerUtils.GiveStageChest(game.world.stage.chest.Value, true);
            }
        }

        public static void RewardEventChest()
        {
            PlayerUtils.GiveStageChest(game.world.stage.chest.Value, false);
        }
        
        
        public static bool IsKeyDropped(){
            return game.world.stage.isKeyDropped;
        }
        
        public static void SetChestDropped(bool value){
            game.world.stage.isChestDropped = value;
        }
        
        public static bool IsKeyAnimationFinished(){
            return game.world.stage.isKeyAnimationFinished;
        }
        
        public static void KeyAnimationFinished(){
            game.world.stage.isKeyAnimationFinished = true;
        }
        
        public static void GiveKey(){
            game.world.stage.isKeyDropped = true;
        }
        
        /// <summary>
        /// Meteor damage is half the strong enemy health rounded up, but never below standard enemy
        /// health. Example: strong health 25 gives 13, and standard health 15 raises it to 15.
        /// </summary>
        public static int GetMeteorStrikeDamage()
        {
            int maxHealthOnStrong = PlayerUtils.GetEnemyTypeHealth("strong");
            int maxHealthOnStandard = PlayerUtils.GetEnemyTypeHealth("standard");

            int potentialDamageOnHP = Mathf.CeilToInt(maxHealthOnStrong * 0.5f);
            
            if (potentialDamageOnHP < maxHealthOnStandard)
            {
                potentialDamageOnHP = maxHealthOnStandard;
            }

            return potentialDamageOnHP;
        }
        
        /// <summary>
        /// Same rule as GetMeteorStrikeDamage, using the event health values.
        /// </summary>
        public static int GetMeteorStrikeDamageForEvent()
        {
            int maxHealthOnStrong = PlayerUtils.GetEnemyTypeHealthForEvent("strong");
            int maxHealthOnStandard = PlayerUtils.GetEnemyTypeHealthForEvent("standard");

            int potentialDamageOnHP = Mathf.CeilToInt(maxHealthOnStrong * 0.5f);
            
            if (potentialDamageOnHP < maxHealthOnStandard)
            {
                potentialDamageOnHP = maxHealthOnStandard;
            }

            return potentialDamageOnHP;
        }
        
        /// <summary>
        /// Lightning damage is a third of standard enemy health rounded up; for example, 10 gives
        /// 4.
        /// </summary>
        public static int GetLightningStrikeDamage()
        {
            int maxHealthOnStandard = PlayerUtils.GetEnemyTypeHealth("standard");
            
            
            int potentialDamageOnHP = Mathf.CeilToInt(maxHealthOnStandard / 3f);

            return potentialDamageOnHP;
        }
        
        /// <summary>
        /// Same rule as GetLightningStrikeDamage, using the event health values.
        /// </summary>
        public static int GetLightningStrikeDamageForEvent()
        {
            int maxHealthOnStandard = PlayerUtils.GetEnemyTypeHealthForEvent("standard");
            
            
            int potentialDamageOnHP = Mathf.CeilToInt(maxHealthOnStandard / 3f);

            return potentialDamageOnHP;
        }
        
        /// <summary>
        /// True only while the stage still holds more than zero lightning charges.
        /// </summary>
        public static bool CanCastLightningStrike()
        {
            if (game.world.stage.useableLightningPowerUp> 0)
            {
                return true;
            }
            return false;
        }
        
        public static bool CanCastMeteorStrike()
        {
            if (game.world.stage.useableMeteorPowerUp > 0)
            {
                return true;
            }
            return false;
        }
        public static int GetUseableLightningCount()
        {
          
            return game.world.stage.useableLightningPowerUp;
        }
        
        public static int GetUseableMeteorCount()
        {
          
            return game.world.stage.useableMeteorPowerUp;
        }
        
        /// <summary>
        /// Takes one lightning charge; gate calls with CanCastLightningStrike so only available
        /// charges are spent.
        /// </summary>
        public static void ReduceUseableLightning()
        {
            
            game.world.stage.useableLightningPowerUp--;
            Debug.Log("ReduceUseableLightning" + game.world.stage.useableLightningPowerUp);
        }
		
        /// <summary>
        /// Takes one meteor charge; gate calls with CanCastMeteorStrike in the same way.
        /// </summary>
        public static void ReduceUseableMeteor()
        {
          
            game.world.stage.useableMeteorPowerUp--;
            Debug.Log("ReduceUseableMeteor" + game.world.stage.useableMeteorPowerUp);
        }

        /// <summary>
        /// Reads the accumulator filled by AddRangedEnemyDamageToHappen. Nothing here subtracts
        /// from it, so it grows until the next game initialization resets it.
        /// </summary>
        public static int UpcomingRangedEnemyDamage()
        {
            return _upcomingRangedEnemyDamage;
        }
        
        public static void AddRangedEnemyDamageToHappen(int damage){
            _upcomingRangedEnemyDamage += damage;
        }

	}
}
