/*
 * Runs a game session on the world from PlayerUtils.CreateWorld as a Unity component and keeps
 * GameManager in step with it. Awake bumps the stored game counter, creates the world, primes
 * GameManager, announces the world and sets up game tutorials. Start builds and initializes the
 * systems and attaches input; Update runs tutorials and, unless paused, the systems. OnDestroy
 * saves, tears down whatever systems exist, empties the shared pools, restores menu music and
 * tears GameManager down while it is still Valied.
 */
using Entitas;
using BrataRen.Framework.Services.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using System;

namespace BrataRen.Bounzy
{
    public class GameController : MonoBehaviour
    {
        Systems _systems;
        float timeElapsedSinceHittingEnemy;
        /// <summary>
        /// Static and raised in Awake after GameManager is primed, so handlers see GameManager
        /// already set up for this world.
        /// </summary>
        public static GameInitializingEvent OnGameInitializing = new GameInitializingEvent();
        /// <summary>
        /// Reassigned on each Awake; after OnDestroy it stays set, only disabled.
        /// </summary>
        public static TutorialController tutorialController { get; private set; }

        /// <summary>
        /// Fired once Start has initialized every system; the null check covers the case with no
        /// subscribers.
        /// </summary>
        public static event Action OnSystemsCreated;

        #region Unity Functions

        void Awake()
        {
            // Stored counter plus one, with 0 as the default: a first session writes 1.
            GameServices.GetDB().SetInt("game_index", GameServices.GetDB().GetInt("game_index", 0) + 1) ;

            var game = PlayerUtils.CreateWorld();
            // The stage's unhitbuffcount, the enemy types and the in-game state are handed to
            // GameManager in this order before the world is announced below.
            GameManager.Instance.InitUnHit(game.world.stage.unhitbuffcount);
            GameManager.Instance.InitEnemyType();
            GameManager.Instance.IntoGame();
            OnGameInitializing.Invoke(game);

            InitializeTutorials(game);

            AnalyticsUtils.SendStartEvent("newg");
        }

        void Start()
        {
            _systems = CreateSystems(Pools.sharedInstance);
            _systems.Initialize ();

            var newInputController = Instantiate(Main.GetInstance().inputControllerGO);

            newInputController.transform.SetParent(transform);

            // The input copy is a child of this object, so it is destroyed with it; Main keeps a
            // reference to its InputController.
            Main.GetInstance().inputController = newInputController.GetComponent<InputController>();
            
            GameServices.GetAudioService().SetMusic(Music.InGame);
            GameServices.GetAudioService().PlayMusic();

            if (OnSystemsCreated != null)
                OnSystemsCreated();
        }

        void Update()
        {
            if (tutorialController != null)
                tutorialController.Update(Time.deltaTime);

            // Paused frames skip every system, but the stage timer on the next line still grows by
            // delta time.
            if (Pools.sharedInstance.game.gameStatus.value != GameStatus.PAUSED)
                _systems.Execute ();

            StageUtils.AddStageTimeElapsed(Time.deltaTime);

            DebugFunctionForTesting();
        }

        void OnDestroy()
        {
            if (tutorialController != null)
                tutorialController.Disable();
            PlayerUtils.Save();
            // _systems is assigned only in Start, so it is still null if the object is destroyed
            // before Start runs; the guard skips teardown while pool cleanup below still happens.
            if (_systems!=null)
            {
                _systems.TearDown ();
                _systems.ClearReactiveSystems ();
            }

            // Groups, pooled components and entities are cleared from every shared pool so the
            // next session begins with empty pools.
            foreach (var pool in Pools.sharedInstance.allPools) {
                pool.ClearGroups ();
                pool.ClearComponentPools ();
                pool.Reset ();
            }

            PlayerUtils.GetGame().world = null;

            GameServices.GetAudioService().SetMusic(Music.Menu);
            GameServices.GetAudioService().PlayMusic();

            // GameManager is torn down only while Valied is true; otherwise it is left untouched.
            if (GameManager.Valied)
            {  
                GameManager.Instance.TearDown();
            }
        }
        #endregion

        #region Events

        void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
                PlayerUtils.Save();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Tutorials whose type equals "game" are kept; none matching gives an empty array, and a
        /// null type throws inside the filter.
        /// </summary>
        private void InitializeTutorials(GameData game)
        {
            // Initialize all the tutorials
            tutorialController = new TutorialController(
                game.player.tutorials
                .Where(t => t.type.Equals("game"))
                .ToArray());
            tutorialController.InitializeGameStartTutorials(game);
		}

		Systems CreateSystems(Pools pools)
    	{
			// Add order is the order Entitas initializes and executes these systems each frame.
			// Enemies here come through AdvanceWaveSystem, SimpleEnemySystem and
			// RangedEnemySystem, stages end through EndStageSystem, and TutorialTriggerSystem runs
			// after GameStatusSystem, with InputDestroySystem last.
			var feature = new Feature("Systems")
				.Add(pools.game.CreateSystem(new InitializeGameSystem()))
				.Add(pools.input.CreateSystem(new FingerDownSystem()))
				.Add(pools.input.CreateSystem(new FingerDragSystem()))
				.Add(pools.input.CreateSystem(new FingerHeldDownSystem()))
                .Add(pools.input.CreateSystem(new FingerHeldUpSystem()))
                .Add(pools.input.CreateSystem(new FingerSetSystem()))
				.Add(pools.input.CreateSystem(new FingerSwipeSystem()))
				.Add(pools.input.CreateSystem(new FingerUpSystem()))
                .Add(pools.input.CreateSystem(new PowerUpToolTipCloseSystem()))
				.Add(pools.game.CreateSystem(new IndicatorMoveSystem()))
				.Add(pools.game.CreateSystem(new IndicatorDisableSystem()))
				.Add(pools.game.CreateSystem(new MageSystem(), pools))
				.Add(pools.common.CreateSystem(new MagePositioningSystem()))
				.Add(pools.common.CreateSystem(new MageAnimationSystem()))
				.Add(pools.game.CreateSystem(new AttackLineCreatorSystem()))
				.Add(pools.input.CreateSystem(new AttackLineDrawSystem(), pools))
                .Add(pools.input.CreateSystem(new AttackCancelSystem(), pools))
                .Add(pools.game.CreateSystem(new AttackStartSystem(), pools))
                .Add(pools.input.CreateSystem(new AttackFastForwardSystem(), pools))
				.Add(pools.game.CreateSystem(new AdvanceWaveSystem()))
				.Add(pools.game.CreateSystem(new SimpleEnemySystem()))
				.Add(pools.game.CreateSystem(new RangedEnemySystem()))
                .Add(pools.game.CreateSystem(new AddHealthToEnemySystem()))
				.Add(pools.game.CreateSystem(new AddSpeedToEnemySystem()))
				.Add(pools.game.CreateSystem(new AddEnemyVisualSystem()))
				.Add(pools.game.CreateSystem(new EndSpawnSystem()))
				.Add(pools.game.CreateSystem(new AddViewSystem()))
				.Add(pools.game.CreateSystem(new PositionSystem()))
				.Add(pools.game.CreateSystem(new EnemyVisualSystem()))
				.Add(pools.game.CreateSystem(new EnemyColorSystem()))
				.Add(pools.game.CreateSystem(new EnemyHealthBarColorSystem()))
				.Add(pools.game.CreateSystem(new GridSystem()))
				.Add(pools.game.CreateSystem(new EnemySpawnParticleSystem()))
                .Add(pools.game.CreateSystem(new HeroUnitSystem()))
				.Add(pools.game.CreateSystem(new UnitSystem()))
				.Add(pools.game.CreateSystem(new BallsTurnedSystem()))
				.Add(pools.game.CreateSystem(new AttackCheckSystem()))
				.Add(pools.game.CreateSystem(new ForceSystem()))
				.Add(pools.game.CreateSystem(new BringDownBallsSystem()))
				.Add(pools.game.CreateSystem(new HealthSystem()))
				.Add(pools.game.CreateSystem(new LastHitSystem()))
				.Add(pools.game.CreateSystem(new HealthIndicatorSystem()))
				.Add(pools.game.CreateSystem(new HighlightPowerUpSystem()))
                .Add(pools.game.CreateSystem(new FallSystem()))
				.Add(pools.game.CreateSystem(new HitWallSystem()))
				.Add(pools.game.CreateSystem(new ChestWarningSystem()))
				.Add(pools.game.CreateSystem(new EnemyWarningSystem()))
                .Add(pools.game.CreateSystem(new ChestSystem()))
				.Add(pools.game.CreateSystem(new CheckFallSystem()))
				.Add(pools.game.CreateSystem(new PoisonHeroSystem()))
				.Add(pools.game.CreateSystem(new NinjaDamageSystem()))
				.Add(pools.game.CreateSystem(new JuggernautDamageSystem()))
                .Add(pools.game.CreateSystem(new StormcallerHeroSystem()))
                .Add(pools.game.CreateSystem(new LightningStrikePowerUpSystem()))
                .Add(pools.game.CreateSystem(new MeteorStrikePowerUpSystem()))
				.Add(pools.game.CreateSystem(new AutomaticEndAttackSystem()))
				.Add(pools.game.CreateSystem(new AutomaticFastForwardSystem()))
                .Add(pools.game.CreateSystem(new EndStageSystem()))
                .Add(pools.game.CreateSystem(new TutorialSystem()))
				.Add(pools.game.CreateSystem(new GameStatusSystem()))
				.Add(pools.game.CreateSystem(new TutorialTriggerSystem()))
				.Add(pools.input.CreateSystem(new InputDestroySystem()));
			return feature;
    	}
        
        void DebugFunctionForTesting()
        {           
        }  
        #endregion
    }
}
