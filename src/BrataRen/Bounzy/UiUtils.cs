/*
 * Static helpers that push game state into the "ui" data-binding context, where UI bindings read
 * values by string key. They cover treasury chest states, stage map pins, randomised grid tile
 * sprites, backgrounds, tournament stars, flags and power-up counts. The class also raises static
 * events that UI components subscribe to for power-up buttons, attack status, fast-forward and the
 * mage animation. The static constructor hooks the initializing events of both game controllers,
 * so usable power-up counts refresh when either one initializes a game. Each treasury setter
 * rewrites the same group of keys, so a call with true leaves only its own state switched on.
 */
using System.Collections.Generic;
using BrataRen.DataBinding.Core;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BrataRen.Bounzy
{
	public static class UiUtils
	{
        /// <summary>
        /// This field is never assigned in this class, so the default patch sprite written by
        /// UpdateBackgrounds is null.
        /// </summary>
        private static Sprite emptySprite;

        /// <summary>
        /// Runs once, before the first use of any UiUtils member. The initializing listeners
        /// therefore exist only after some other part of the program has touched this class.
        /// </summary>
        static UiUtils()
        {
            GameController.OnGameInitializing.AddListener( game => UpdateUseablePowerUpCounts() );
            EventGameController.OnGameInitializing.AddListener( game => UpdateUseablePowerUpCounts() );
        }

		/// <summary>
		/// The context is looked up on every access, so each SetValue goes to whatever context
		/// ContextManager holds under "ui" at that moment.
		/// </summary>
		private static Context uiContext
		{
			get { return ContextManager.Inst["ui"]; }
		}

        /// <summary>
        /// Each event is raised by its matching public method below, and that method null-checks
        /// first, so a call with no subscribers does nothing.
        /// </summary>
        public static event Action OnDisablePowerUpButtons;
        public static event Action OnEnablePowerUpButtons;
        public static event Action OnOpenAttackContainerStatus;
        public static event Action OnCloseAttackContainerStatus;
        public static event Action OnOpenFastForwardButton;
        public static event Action OnCloseFastForwardButton;

        public static event Action OnCloseMageAnimation;

		/// <summary>
		/// Refreshes the rewarded-video keys from the ad manager before notifying listeners, so
		/// handlers see the current ad availability.
		/// </summary>
		public static void DisablePowerUpButtons()
		{
            UpdateRewardedStatus( GameServices.GetAdManager().CanShowRewardedVideo() );

            if( OnDisablePowerUpButtons != null )
            {
                OnDisablePowerUpButtons();
            }
        }

        /// <summary>
        /// Does the same rewarded-video refresh as DisablePowerUpButtons, then raises
        /// OnEnablePowerUpButtons.
        /// </summary>
        public static void EnablePowerUpButtons()
        {
            UpdateRewardedStatus( GameServices.GetAdManager().CanShowRewardedVideo() );

            if ( OnEnablePowerUpButtons != null )
            {
                OnEnablePowerUpButtons();
            }
        }

        public static void OpenAttackContainerStatus()
        {
            if( OnOpenAttackContainerStatus != null )
            {
                OnOpenAttackContainerStatus();
            }
        }

        public static void CloseAttackContainerStatus()
        {
            if ( OnCloseAttackContainerStatus != null )
            {
                OnCloseAttackContainerStatus();
            }
        }

        public static void OpenFastForwardButton()
        {
            if ( OnOpenFastForwardButton != null )
            {
                OnOpenFastForwardButton();
            }
        }

        public static void CloseFastForwardButton()
        {
            if ( OnCloseFastForwardButton != null )
            {
                OnCloseFastForwardButton();
            }
        }

        public static void CloseMageAnimation()
        {
            if( OnCloseMageAnimation != null ) {
                OnCloseMageAnimation();
            }
        }

        /// <summary>
        /// Plays the wall-hit sound and shows a pooled particle just below the enemy. The particle
        /// is scaled 1.5 for "superstrong", 1.2 for "strong" and 1 for every other type, and it
        /// goes back to the pool after its main duration.
        /// </summary>
        public static void EnemyHitWallAnimation( string enemyType, Vector3 enemyPosition )
        {
            GameServices.GetAudioService().PlayEffect( "walldamage", 1f, 1f );

            GameObject wallCollider = ObjectPool.GetInstance().GetObject( "enemy_hit_wall_particle" );
            // Resets the scale first, because a pooled object may still carry the scale from its
            // last use.
            wallCollider.transform.localScale = Vector3.one;

            if( enemyType.Equals( "superstrong" ) )
            {
                wallCollider.transform.localScale = Vector3.one * 1.5f;
            }else if( enemyType.Equals( "strong" ) )
            {
                wallCollider.transform.localScale = Vector3.one * 1.2f;
            }

            float wallColliderDuration = wallCollider.GetComponent<ParticleSystem>().main.duration;
            // The cast to Vector2 drops z, so the particle sits at z 0, placed 0.7 units below the
            // enemy.
            wallCollider.transform.position = (Vector2)enemyPosition - new Vector2( 0f, 0.7f );
            wallCollider.transform.localEulerAngles = new Vector3( 0f, 0f, 0f );
            wallCollider.SetActive( true );

            Util.DelayedCall( wallColliderDuration, () =>
            {
                ObjectPool.GetInstance().ReturnObject( wallCollider );
            } );
        }

        /// <summary>
        /// Resets the map to its non-animated layout, refreshes the chest count and switches all
        /// rewarded-video keys off.
        /// </summary>
        public static void UpdateContext()
		{
			UpdateMap();
            UpdateChestCountContext();
            UpdateRewardedStatus( false );
		}

		/// <summary>
		/// With setToDefault it uses the stage 1 background and emptySprite as the patch. Otherwise
		/// it uses the current stage's background and patch from RegionFactory.
		/// </summary>
		public static void UpdateBackgrounds( bool setToDefault = false )
		{
            int stage = setToDefault ? 1 : PlayerUtils.GetCurrentStage();
			Sprite env1 =  setToDefault ? RegionFactory.Instance.GetRegionBackgroundForStage(1) : RegionFactory.Instance.GetRegionBackgroundForStage(PlayerUtils.GetCurrentStage() );
            Sprite env2 = setToDefault ? emptySprite : RegionFactory.Instance.GetRegionPatchForStage(stage);

            uiContext.SetValue("saga.background.1", env1);
            uiContext.SetValue("saga.background.patch", env2);
		}

        public static void UpdateBackgroundsForEvent()
        {
            Sprite background = LiveEventUtils.GetBackground();

            uiContext.SetValue( "liveevent.background.sprite", background );
        }

        public static void ToggleLiveEventBackground( bool value ) {
            uiContext.SetValue( "liveevent.background.active", value );
        }

        /// <summary>
        /// Fills 54 grid cells with random base, detail and grass sprites. It first builds two
        /// pools of exactly 54 codes each, then every cell draws one code from each pool without
        /// replacement, so each code lands on exactly one cell.
        /// </summary>
        public static void UpdateGrids(bool setToDefault = false)
		{
            List<string> grassPicks = new List<string>();
            List<string> detailPicks = new List<string>();
            
            // Integer Random.Range excludes its max, which gives 16–20 grass1, 11–15 grass2 and
            // 7–11 grass3 tiles, with the rest filled with "0". For example, 18 + 12 + 9 = 39
            // grass tiles and 15 blanks.
            int grass1count = UnityEngine.Random.Range(16, 21);
            int grass2count = UnityEngine.Random.Range(11, 16);
            int grass3count = UnityEngine.Random.Range( 7, 12 );

            for ( int i = 1; i <= 54; i++ )
            {
                if( grass1count > 0 )
                {
                    grassPicks.Add( "1" );
                    grass1count--;
                }
                else if(grass2count > 0) {
                    grassPicks.Add( "2" );
                    grass2count--;
                }else if ( grass3count > 0 ) {
                    grassPicks.Add( "3" );
                    grass3count--;
                }
                else
                {
                    grassPicks.Add( "0" );
                }
            }

            // Integer ranges exclude the max, and Range(1,1) returns 1, so these counts are always
            // 1,1,1,2,1,1,2,3,2,2. That makes 16 detail tiles, and the other 38 cells get "0".
            int detail1count = UnityEngine.Random.Range( 1, 2 );
            int detail2count = UnityEngine.Random.Range( 1, 2 );
            int detail3count = UnityEngine.Random.Range( 1, 1 );
            int detail4count = UnityEngine.Random.Range( 2, 3 );
            int detail5count = UnityEngine.Random.Range( 1, 1 );
            int detail6count = UnityEngine.Random.Range( 1, 2 );
            int detail7count = UnityEngine.Random.Range( 2, 3 );
            int detail8count = UnityEngine.Random.Range( 3, 4 );
            int detail9count = UnityEngine.Random.Range( 2, 3 );
            int detail10count = UnityEngine.Random.Range( 2, 3 );

            for ( int i = 1; i <= 54; i++ )
            {
                if( detail1count > 0 ) { detailPicks.Add( "1" ); detail1count--; }
                else if(detail2count > 0 ) { detailPicks.Add( "2" ); detail2count--; }
                else if(detail3count > 0 ) { detailPicks.Add( "3" ); detail3count--; }
                else if ( detail4count > 0 ) { detailPicks.Add( "4" ); detail4count--; }
                else if ( detail5count > 0 ) { detailPicks.Add( "5" ); detail5count--; }
                else if ( detail6count > 0 ) { detailPicks.Add( "6" ); detail6count--; }
                else if ( detail7count > 0 ) { detailPicks.Add( "7" ); detail7count--; }
                else if ( detail8count > 0 ) { detailPicks.Add( "8" ); detail8count--; }
                else if ( detail9count > 0 ) { detailPicks.Add( "9" ); detail9count--; }
                else if ( detail10count > 0 ) { detailPicks.Add( "10" ); detail10count--; }
                else
                {
                    detailPicks.Add( "0" );
                }
            }

            // Loads every sprite under the Grid resources path on each call. Cell sprites are then
            // found by name in this array.
            Sprite[] sprites = LoadSprites();            
            
            for ( int i = 1; i <= 54; i++ )
            {
                // Picks base variant 1, 2 or 3, since the max of 4 is excluded.
                int greenRand = UnityEngine.Random.Range( 1, 4 );
                uiContext.SetValue( String.Format( "grid.{0}.base", i ), GetSpriteFromPack( sprites, "Base" + greenRand.ToString() ) );
                
                // Draws a random entry and removes it, so the pool shrinks by one per cell and is
                // empty after cell 54.
                int detailRand = UnityEngine.Random.Range( 0, detailPicks.Count );
                
                string detailResult = detailPicks[detailRand];
                detailPicks.RemoveAt( detailRand );
                // Codes such as "0" map to sprite names like "detail0". If no sprite has that
                // name, GetSpriteFromPack gives null for the cell.
                uiContext.SetValue( String.Format( "grid.{0}.detail", i ), GetSpriteFromPack( sprites, "detail"+detailResult ) );
                
                int grassRand = UnityEngine.Random.Range( 0, grassPicks.Count );
                
                string grassResult = grassPicks[grassRand];
                grassPicks.RemoveAt( grassRand );
                uiContext.SetValue( String.Format( "grid.{0}.grass", i ), GetSpriteFromPack( sprites, "grass" + grassResult ) );
            }
        }

        static Sprite[] LoadSprites()
        {
            return Resources.LoadAll<Sprite>( "Sprites/Grids/Grid" );
        }
        
        static Sprite[] LoadSagaSprites()
        {
            return Resources.LoadAll<Sprite>( "Sprites/Grids/GridSaga" );
        }

        /// <summary>
        /// Linear search by sprite name. The first match wins, and the result is null when nothing
        /// matches.
        /// </summary>
        static Sprite GetSpriteFromPack(Sprite[] pack, string name)
        {
            for( int i = 0; i < pack.Length; i++ )
            {
                if( pack[i].name == name )
                {
                    return pack[i];
                }
            }

            return null;
        }

        public static void UpdateTournament()
        {
            uiContext.SetValue( "tournament.daysRemaining", GameServices.GetTournamentService().GetRemainingDayCount() );
        }

        /// <summary>
        /// Writes the player's star total and their progress toward the next badge limit.
        /// </summary>
        public static void UpdateStarCount()
        {
            uiContext.SetValue( "tournament.starCount", PlayerUtils.GetGame().player.stars );
            uiContext.SetValue( "tournament.starBar", CalculateStarRatio() );
        }

        private static Sprite[] flags;

        /// <summary>
        /// Loads the flag sprites once and caches them, then sets "flag" to the sprite named
        /// countryCode. If no sprite matches, the key keeps its previous value.
        /// </summary>
        public static void UpdateFlag( string countryCode) {
            if( flags == null )
            {
                flags = Resources.LoadAll<Sprite>( "Sprites/UI-Flags" );
            }

            foreach ( var flag in flags )
            {
                if( flag.name == countryCode )
                {
                    uiContext.SetValue( "flag", flag );
                }
            }
        }

        /// <summary>
        /// Reads the country code stored under "flag" in the DB, defaulting to "_", and returns the
        /// sprite with that name. Without a match it returns the sprite named "_", or null if that
        /// is missing too.
        /// </summary>
        public static Sprite GetFlag()
        {
            if( flags == null )
            {
                flags = Resources.LoadAll<Sprite>( "Sprites/UI-Flags" );
            }
            
            // The full loop runs when nothing matches, so the "_" sprite is found wherever it sits
            // in the array.
            string countryCode = GameServices.GetDB().GetString("flag","_");

            Sprite nullFlag = null;

            foreach( var flag in flags )
            {
                if( flag.name == "_" )
                {
                    nullFlag = flag;
                }
                
                if( flag.name == countryCode )
                {
                    return flag;
                }
            }

            return nullFlag;
        }

        /// <summary>
        /// Returns the fraction of the way from the last badge limit reached to the next one,
        /// assuming the limits ascend. For example, limits {10, 30} and 18 stars give (18 - 10) /
        /// 20 = 0.4. Once stars reach the final limit, it returns 1.
        /// </summary>
        private static float CalculateStarRatio()
        {
            float stars = PlayerUtils.GetGame().player.stars;

            int first = 0;
            int second = 0;
            
            for( int i = 0; i < Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length; i++ )
            {
                second = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i] - first;

                if( stars < Constants.TOURNAMENT_BADGE_STAR_LIMITS[i] )
                {
                    return ( stars - first ) / second;
                }
                first = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i];
            }

            return 1f;
        }

        public static void UpdateTournamentName()
        {
            // setName is true only while a tournament is available, the player hasn't changed
            // their name and they have enough stars.
            uiContext.SetValue( "tournament.setName", GameServices.GetTournamentService().IsTournamentAvailable() && ( PlayerUtils.GetGame().player.didChangePlayerName == false ) && PlayerUtils.HaveEnoughStarForTournament() );
            uiContext.SetValue( "tournament.changeName", PlayerUtils.GetGame().player.tournamentPlayerName );
        }

        /// <summary>
        /// The three flags always move together. The percentage text is always "+50 %".
        /// </summary>
        public static void UpdateRewardedStatus( bool value )
        {
            uiContext.SetValue( "rewarded.status", value );
            uiContext.SetValue( "rewarded.interactable", value);
            uiContext.SetValue( "rewarded.active", value);
            uiContext.SetValue( "rewarded.percentage", "+" + Mathf.RoundToInt(50f).ToString() + " %" );
        }

        /// <summary>
        /// Connection-error state. With true only connectionError is on, and with false the other
        /// display keys are on. Loading and loadfail are always cleared, and the chest animation is
        /// "chest_3".
        /// </summary>
        public static void UpdateConnectionErrorContext( bool value )
        {
            uiContext.SetValue( "treasury.connectionError", value);
            uiContext.SetValue( "treasury.time", !value );
            uiContext.SetValue( "treasury.readyToOpen", !value);           
            uiContext.SetValue( "treasury.noChest", !value );
            uiContext.SetValue( "treasury.noChestText", !value );
            uiContext.SetValue( "treasury.chestAnim", "chest_3" );
            uiContext.SetValue( "treasury.chestParticles", !value );
            uiContext.SetValue( "treasury.loading", false );
            uiContext.SetValue( "treasury.loadfail", false );
        }

        /// <summary>
        /// Countdown state, mirroring UpdateConnectionErrorContext with time as the key that
        /// follows value and "chest_1" as the animation.
        /// </summary>
        public static void UpdateTimeContainerContext( bool value )
        {
            uiContext.SetValue("treasury.connectionError", !value);
            uiContext.SetValue("treasury.time", value);
            uiContext.SetValue("treasury.readyToOpen", !value);
            uiContext.SetValue("treasury.noChest", !value);
            uiContext.SetValue("treasury.noChestText", !value );
            uiContext.SetValue("treasury.chestAnim", "chest_1");
            uiContext.SetValue("treasury.chestParticles", !value);
            uiContext.SetValue( "treasury.loading", false );
            uiContext.SetValue( "treasury.loadfail", false );
        }

        /// <summary>
        /// Ready-to-open state. Here chestParticles follows value together with readyToOpen, and
        /// the animation is "chest_2".
        /// </summary>
        public static void UpdateReadyToOpenContainerContext(bool value)
        {
            uiContext.SetValue("treasury.connectionError", !value);
            uiContext.SetValue("treasury.time", !value);
            uiContext.SetValue("treasury.readyToOpen", value);
            uiContext.SetValue("treasury.noChest", !value);
            uiContext.SetValue("treasury.noChestText", !value);
            uiContext.SetValue("treasury.chestAnim", "chest_2");
            uiContext.SetValue("treasury.chestParticles", value);
            uiContext.SetValue("treasury.loading", false);
            uiContext.SetValue("treasury.loadfail", false);
        }

        /// <summary>
        /// No-chest state. noChest and noChestText follow value, and the animation is "chest_3".
        /// </summary>
        public static void UpdateNoChestContainerContext(bool value)
        {
            uiContext.SetValue("treasury.connectionError", !value);
            uiContext.SetValue("treasury.time", !value);
            uiContext.SetValue("treasury.readyToOpen", !value);
            uiContext.SetValue("treasury.noChest", value);
            uiContext.SetValue("treasury.noChestText", value);
            uiContext.SetValue("treasury.chestAnim", "chest_3");
            uiContext.SetValue("treasury.chestParticles",  !value );
            uiContext.SetValue("treasury.loading", false);
            uiContext.SetValue("treasury.loadfail", false);
        }

        /// <summary>
        /// Turns every treasury state off except noChest, then shows loading, or loadfail when
        /// noWifi is set. chestAnim is left as it was.
        /// </summary>
        public static void DisableChestContainer( bool noWifi = false )
        {
            uiContext.SetValue( "treasury.connectionError", false );
            uiContext.SetValue( "treasury.time", false );
            uiContext.SetValue( "treasury.readyToOpen", false );            
            uiContext.SetValue( "treasury.noChest", true );
            uiContext.SetValue( "treasury.noChestText", false );
            uiContext.SetValue( "treasury.chestParticles", false );
            uiContext.SetValue( "treasury.loading", !noWifi );
            uiContext.SetValue( "treasury.loadfail", noWifi );
        }
        
        public static void UpdatePowerUpHighlightStatus(bool value)
        {
            uiContext.SetValue("powerup.highlight.status", value);            
        }
        
		public static void UpdatePowerUpsDamage()
		{
			uiContext.SetValue("powerup.lightning.damage", StageUtils.GetLightningStrikeDamage() );
			uiContext.SetValue("powerup.meteor.damage", StageUtils.GetMeteorStrikeDamage() );
		}

        public static void UpdatePowerUpsDamageForEvent()
        {
            uiContext.SetValue( "powerup.lightning.damage", StageUtils.GetLightningStrikeDamageForEvent() );
            uiContext.SetValue( "powerup.meteor.damage", StageUtils.GetMeteorStrikeDamageForEvent() );
        }

        public static void UpdateUseablePowerUpCounts()
		{
			uiContext.SetValue("powerup.lightning.count", StageUtils.GetUseableLightningCount() );
			uiContext.SetValue("powerup.meteor.count", StageUtils.GetUseableMeteorCount() );
        }
        
        /// <summary>
        /// Formats a second count as HH:MM when at least an hour remains, MM:SS when at least a
        /// minute remains, and 00:SS otherwise. For example, 3725 gives "01:02" and 125 gives
        /// "02:05".
        /// </summary>
        public static void UpdateRemainingTimeContext( int value )
        {
            int displaySeconds = value % 60;

            int totalMins = value / 60;
            int displayMins = totalMins % 60;
            
            int displayHour = totalMins / 60;

            if ( displayHour > 0 )
            {
                uiContext.SetValue( "treasury.remainingTime", string.Format( "{0:D2}:{1:D2}", displayHour, displayMins ) );
            }
            else if ( displayMins > 0 )
            {
                uiContext.SetValue( "treasury.remainingTime", string.Format( "{0:D2}:{1:D2}", displayMins, displaySeconds ) );
            }
            else
            {
                uiContext.SetValue( "treasury.remainingTime", string.Format( "00:{0:D2}", displaySeconds ) );
            }
        }

        public static void UpdateEndAttackStatus(bool value)
        {
            uiContext.SetValue("endAttack.status", value);            
        }
        
        public static void UpdateChestCountContext()
        {
            uiContext.SetValue("treasury.chestCount", PlayerUtils.GetChestCount());            
        }

        public static void UpdateChestStatus( bool value )
		{
            uiContext.SetValue("stage.chestActive", value);            
        }

        /// <summary>
        /// Writing the amounts also clears the cancel flags, so a cancel from an earlier popup
        /// doesn't carry over.
        /// </summary>
        public static void UpdateChestOpenPopupContext( int softCurrency, int hardCurrency, int starEarn )
		{
			uiContext.SetValue( "chest.goldEarned", softCurrency);
			uiContext.SetValue( "chest.diamondEarned", hardCurrency);
            uiContext.SetValue( "chest.starEarned", starEarn);
            uiContext.SetValue( "chest.goldEarned.cancel", false );
            uiContext.SetValue( "chest.diamondEarned.cancel", false );
            uiContext.SetValue( "chest.starEarned.cancel", false );
        }

        /// <summary>
        /// Gold-only variant. The diamond and star keys, and their cancel flags, keep their old
        /// values.
        /// </summary>
        public static void UpdateChestOpenPopupContext( int softCurrency )
        {
            uiContext.SetValue( "chest.goldEarned", softCurrency );
            uiContext.SetValue( "chest.goldEarned.cancel", false );
        }

        /// <summary>
        /// Raises all three cancel flags. They stay true until UpdateChestOpenPopupContext clears
        /// them.
        /// </summary>
        public static void CancelChestOpenPopupAnimation()
        {
            uiContext.SetValue("chest.goldEarned.cancel", true);
            uiContext.SetValue("chest.diamondEarned.cancel", true);
            uiContext.SetValue("chest.starEarned.cancel", true);
        }

		public static void CancelBadgePopupAnimation()
		{
            uiContext.SetValue("badge.diamondEarned.cancel", true);
        }

        public static void BadgeScreenDiamondCount( int diamondCount )
        {
            uiContext.SetValue( "badge.diamondEarned.count", diamondCount );
        }

        public static void UpdateChestUnlockCostContext(int amount)
		{
			uiContext.SetValue("chest.unlockCost", amount);
        }

        /// <summary>
        /// Lays out a static map window from two stages before the current one, clamped at stage 1,
        /// to two after, with the container offset reset to 0.
        /// </summary>
        public static void UpdateMap()
        {
            uiContext.SetValue("stagecontainer", 0);

            int currentStage = PlayerUtils.GetCurrentStage();
            int minStage = Mathf.Max(1, currentStage - 2);
            int maxStage = currentStage + 2;

            PopulateProgressionMap(currentStage, minStage, maxStage);
		}

        /// <summary>
        /// Builds a window that starts three stages back, with the container at 200, then after 2
        /// seconds shifts the pins. AnimateMapProgression uses only the length of the stages array,
        /// so its empty entries don't matter.
        /// </summary>
        public static void UpdateMapProgression()
        {
            uiContext.SetValue("stagecontainer", 200f);

            int currentStage = PlayerUtils.GetCurrentStage();
            int minStage = Mathf.Max(1, currentStage - 3);
            int maxStage = currentStage + 2;

            string[] stages = new string[maxStage - minStage + 1];

            PopulateProgressionMap(currentStage, minStage, maxStage);
            LeanTween.delayedCall(2f, () => AnimateMapProgression( minStage, stages));
        }

        /// <summary>
        /// Writes per-stage keys for each stage from minStage to maxStage and publishes their names
        /// as the comma-joined "stages" key. For example, current stage 5 in UpdateMap gives stages
        /// 3 to 7 and "stage.3,stage.4,stage.5,stage.6,stage.7".
        /// </summary>
        private static void PopulateProgressionMap(int currentStage, int minStage, int maxStage)
        {
            string[] stages = new string[maxStage - minStage + 1];

            for (int i = 0; i < stages.Length; i++)
            {
                stages[i] = "stage." + (minStage + i);

                uiContext.SetValue(string.Format("stage.{0}.rightnode", minStage + i), true);

                // Disable left-node if it's the first stage in the progression
                if (minStage + i == 1)
                {
                    uiContext.SetValue(string.Format("stage.{0}.leftnode", minStage + i), false);
                }
                else
                {
                    uiContext.SetValue(string.Format("stage.{0}.leftnode", minStage + i), true);
                }

                // Stages before the current one get the completed pin, the current stage is scaled
                // to 1.1 with the current pin, and later stages get the next pin.
                if ((minStage + i) < currentStage )
                {
                    uiContext.SetValue(string.Format("stage.{0}.scale", minStage + i), 1f);
                    uiContext.SetValue(string.Format("stage.{0}.sprite", minStage + i), Resources.Load<Sprite>("Sprites/UI-Map-Pin-Completed"));
                }
                else if ( (minStage + i) == currentStage )
                {
                    uiContext.SetValue(string.Format("stage.{0}.scale", minStage + i), 1.1f);
                    uiContext.SetValue(string.Format("stage.{0}.sprite", minStage + i), Resources.Load<Sprite>("Sprites/UI-Map-Pin-Current"));
                }
                else
                {
                    uiContext.SetValue(string.Format("stage.{0}.scale", minStage + i), 1f);
                    uiContext.SetValue(string.Format("stage.{0}.sprite", minStage + i), Resources.Load<Sprite>("Sprites/UI-Map-Pin-Next"));
                }

                // Odd positions in the window drop 35 units to form a zig-zag. Parity follows the
                // index within the window, not the stage number.
                uiContext.SetValue(string.Format("stage.{0}.pathnode", minStage + i), i % 2 == 0 ? 1f : 0f);
                uiContext.SetValue(string.Format("stage.{0}.moveto", minStage + i), i % 2 == 1 ? new Vector3(0, -35, 0) : Vector3.zero);
                uiContext.SetValue(string.Format("stage.{0}.alternate", minStage + i), i % 2 == 1 ? -35f : 0f);
                uiContext.SetValue(string.Format("stage.{0}.number", minStage + i), minStage + i);
                // The current stage's number gets the second colour, and every other stage gets
                // the first.
                uiContext.SetValue(string.Format("stage.{0}.textcolor", minStage + i), (currentStage != (minStage + i)) ? new Color(132f / 255f, 106f / 255f, 83f / 255f) : new Color(255f / 255f, 217f / 255f, 83f / 255f));
            }

            uiContext.SetValue("stages", string.Join(",", stages));
        }

        /// <summary>
        /// Moves each pin 200 to the left of its stored moveto. Even positions gain -35 in y, and
        /// odd ones already sit at -35, so every pin ends at (-200, -35, 0). Left nodes are
        /// switched on for all stages, stage 1 included.
        /// </summary>
        private static void AnimateMapProgression(int minStage, string[] stages)
        {
            for (int i = 0; i < stages.Length; i++)
            {
                uiContext.SetValue(string.Format("stage.{0}.rightnode", minStage + i), true);
                uiContext.SetValue(string.Format("stage.{0}.leftnode", minStage + i), true);
                // Reads back the value that PopulateProgressionMap stored, so that method must
                // already have run for this window.
                Vector3 prevMove = uiContext.GetValue<Vector3>(string.Format("stage.{0}.moveto", minStage + i));
                float xMove = i%2 == 1 ? 0f : -35f;
                uiContext.SetValue(string.Format("stage.{0}.moveto", minStage + i), prevMove + new Vector3(-200, xMove, 0));
            }
        }

        public static void UpdateCredits(string text)
        {
            uiContext.SetValue("credits", text);
		}

		public static void UpdateFacebookGiftcount(int giftCount)
		{
			uiContext.SetValue("facebook.giftcount", giftCount);
			// hasgift is true only for a positive count.
			uiContext.SetValue("facebook.hasgift", giftCount > 0);
        }

        public static void UpdateLiveEventCountingDown( bool isCountingDown )
        {
            uiContext.SetValue( "liveevent.timecountingdown", isCountingDown );
        }

        public static void UpdateLiveEventCountDownText()
        {
            string eventTimeText = LiveEventUtils.GetEventTimeText();
            uiContext.SetValue( "liveevent.timecountingtext", eventTimeText );
        }

        public static void UpdateLiveEventStarted( bool value )
        {
            uiContext.SetValue( "liveevent.started", value );
        }

        /// <summary>
        /// Shown as "level/stageCount", for example "3/10".
        /// </summary>
        public static void UpdateLiveEventStageText()
        {
            string count = string.Format("{0}/{1}", LiveEventUtils.GetStageLevel(),
                LiveEventUtils.LiveEventDetails.stageCount);

            uiContext.SetValue( "liveevent.stagecompleteddisplay", count );
        }
    }
}
