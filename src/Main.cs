/*
 * Drives the game's top-level flow: startup, the move from the village menu into a round and back,
 * and the live-event countdown. Awake sets up services, tables, the object pool and the game-data
 * context, and asks the player server for the user. Once the user is ready, StartGame shows the
 * main menu and may start a round. Play and PlayEvent create a "Game" object one frame later, and
 * every end-of-round path marks the game over, then swaps menus behind closing clouds before
 * tearing that object down. The `game` field, the background height and the cloud and building
 * visibility are shared by all these paths.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using BrataRen.Bounzy;
using MenuSystem;
using BrataRen.Framework;
using BrataRen.Framework.Context;
using BrataRen.Framework.SceneAttach;
using BrataRen.DataBinding.Core;
using BrataRen.Framework.Services;
using Entitas;
using GameSparks.Core;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Scene-level controller that other code reaches through GetInstance; one round object (`game`)
/// exists at a time.
/// </summary>
public class Main : MonoBehaviour
{
    public MenuManager menuManager;
    private GameObject game;

    /// <summary>
    /// Set in Awake, so GetInstance returns null until this component has woken. A second Main
    /// would overwrite it.
    /// </summary>
    private static Main instance;
    public GameObject inputControllerGO;

    public GameObject background;
    public GameObject EntranceImage;
    public GameObject backgroundContainer;
    public GameObject backgroundContainerSaga;
    public GameObject village;
    public GameObject StoreBuilding;
    public GameObject[] Clouds;
    public GameObject gameLogo;

    public UnityEngine.EventSystems.StandaloneInputModule inputModule;
    [HideInInspector]
    public InputController inputController;
    /// <summary>
    /// Local y of the background: bgDown while a round runs and bgTop in the village. Play moves it
    /// to -582, and DestroyGame puts it back to 701.4 one frame later.
    /// </summary>
    private float bgTop = 701.4f;
    private float bgDown = -582f;
    /// <summary>
    /// Set false when a round is created and true when it is torn down.
    /// </summary>
    private bool isDestroyingTweens;

    //Live Event Fields
    private bool updateLiveEventTimeText;
    /// <summary>
    /// Time.time at which the next countdown refresh is due, advanced in fixed steps by Update.
    /// </summary>
    private float currentUpdateTime;
    /// <summary>
    /// Seconds between refreshes of the live-event countdown text.
    /// </summary>
    private float UPDATE_INTERVAL = 1f;


    public static Main GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Order matters: services and tables must exist before InitializeGame reads them. The
    /// live-event handlers are subscribed before InitializeGame calls LoadEvent, so the first load
    /// result reaches them.
    /// </summary>
    void Awake()
    {
        Debug.Log("ADHOC BUILD" + AppSettings.version + " " + AppSettings.buildNumber);
        instance = this;
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 30;
        GameServices.Initialize();
        TableManager.InitTableData();
        // Fixes the localization language at startup, whatever the device setting.
        LocalizationManager.CurrentLanguage = "Chinese";
        GameServices.GetLiveEventService().OnEventLoaded += OnGetLiveEventSuccess;
        GameServices.GetLiveEventService().OnEventFailedToLoad += OnGetLiveEventFailed;
        // Builds pools, game data, context and UI state; see InitializeGame.
        InitializeGame();

        UiUtils.ToggleLiveEventBackground(false);

        GameManager.Instance.init();
        // StartGame only runs from the callback, after the user has been initialised.
        PlayerServer.Instance.InitUser(() =>  { StartGame(); });
        
    }

    /// <summary>
    /// Sets up in this order: object pool, stage factory, a "game_context" holding fresh game data,
    /// magic-well onboarding, context and UI refreshes, Entitas pools, the banner and finally the
    /// live-event load.
    /// </summary>
    public void InitializeGame()
    {
        

        initializeObjectPool();

        //Init the Stage Factory
        StageFactory.Init();

        //Set GameData
        ContextBuilder.Create().BeginContext("game_context").
        PutData("game_data", GameFactory.Create()).
        EndContext();

        // Onboarding runs only when the player qualifies for the magic well, and happens before
        // ContextManager.Init so the refreshed context includes it.
        if (PlayerUtils.CanUnlockMagicWell())
        {
            PlayerUtils.OnboardMagicWell();
            HeroUnitUtils.OnboardHeroUnits();
        }
        //Updated the Context Manager
        ContextManager.Inst.Init();
        PlayerUtils.UpdateContext();
        UiUtils.UpdateContext();
        UiUtils.UpdateGrids(true);
        UiUtils.UpdateTournament();
        UiUtils.UpdateStarCount();
        UiUtils.UpdateTournamentName();
        // The countdown starts hidden; OnGetLiveEventSuccess turns it on if the event is timed.
        UiUtils.UpdateLiveEventCountingDown(false);
        Pools _pools = Pools.sharedInstance;
        // Pools must be set before the meta pool is used on the next line.
        _pools.SetAllPools();
        // Creates a meta entity carrying a gold value of 0.
        _pools.meta.CreateEntity().AddGold(0);
        GameServices.GetChestService().CheckChestState();

        // The banner position is set once here and the banner starts hidden; DestroyGame hides it
        // again after each round.
        GameServices.GetAdManager().SetBannerPosition(global::BrataRen.Framework.Services.Advertising.BannerPosition.BottomCenter);
        GameServices.GetAdManager().HideBanner();

        // Runs last, after the Awake subscriptions, so success or failure is handled by this
        // class.
        GameServices.GetLiveEventService().LoadEvent();
        
    }

    public void ToggleVillage(bool value)
    {
        village.SetActive(value);
    }

    /// <summary>
    /// Turns the countdown on only for events that have a running timer. currentUpdateTime is set
    /// to now, so the next Update refreshes the text at once.
    /// </summary>
    private void OnGetLiveEventSuccess()
    {
        Debug.Log("[LiveEvent] Event State : "+LiveEventUtils.GetState());
        updateLiveEventTimeText = LiveEventUtils.EventHasTimeCounting();
        currentUpdateTime = Time.time;
        UiUtils.UpdateLiveEventCountingDown(updateLiveEventTimeText);
    }

    /// <summary>
    /// Schedules another load 3 seconds after each failure. This class sets no limit, so loading
    /// repeats every 3 seconds for as long as it keeps failing.
    /// </summary>
    private void OnGetLiveEventFailed()
    {
        Debug.Log("[LiveEvent] Event Failed To Load Will Try Again ");
        LeanTween.delayedCall(3, () => { GameServices.GetLiveEventService().LoadEvent(); });
    }

    public void EnableInput()
    {
        if (!inputModule.enabled)
        {
            inputModule.enabled = true;
        }
    }

    /// <summary>
    /// Records the stage as "updatestage" only when no value is stored (the -1 default). For
    /// example, a first launch at stage 3 stores 3, and later launches leave it unchanged. Then
    /// shows the main menu and decides whether to auto-start a round.
    /// </summary>
    public void StartGame()
    {
        GameData data = PlayerUtils.GetGame();
        if(GameServices.GetDB().GetInt("updatestage",-1) == -1 )
        {
            GameServices.GetDB().SetInt("updatestage", data.player.stageLevel);

            Debug.Log("[Main] Update stage key is set to: " + data.player.stageLevel);
        }
        menuManager.PresentMenu(MenuType.Main);
        gameLogo.SetActive(false);
        // Stage 1 starts a round by itself after 2 frames, behind clouds. The village is hidden
        // while the clouds cover the screen.
        if (data.player.stageLevel == 1)
        {
            SceneAttachment.AttachCoroutine(PerformAfter(2, () =>
            {
                ShowMenuWithCloudAnimation(MenuType.InGame, () =>
                {
                    ToggleVillage(false);
                    Play();
                }, null);
            }));
        }
        else if(data.player.stageLevel == 2)
        {
            // Takes the first tutorial with id "PlayEnd". If the list has none, the [0] index
            // throws IndexOutOfRangeException.
            TutorialData playTutorial = Enumerable.ToArray(Enumerable.Where(data.player.tutorials, delegate(TutorialData t) { return t.id.Equals("PlayEnd");}))[0];
            // At stage 2, auto-start happens only after that tutorial is complete. Every other
            // stage stays on the main menu.
            if (playTutorial.isCompleted)
            {
                ShowMenuWithCloudAnimation(MenuType.InGame, () =>
            {
                ToggleVillage(false);
                Play();
            }, null);
            }
        }
    }

    /// <summary>
    /// Builds the round one frame later. A restart only recreates the "Game" object with a
    /// GameController. A fresh play also hides the store building, fades the clouds in, lowers the
    /// background and shows the logo.
    /// </summary>
    public void Play(bool isRestart = false)
    {
        StartCoroutine(PerformAfter(1, () =>
        {
            isDestroyingTweens = false;
            if (isRestart)
            {
                game = new GameObject("Game");
                game.AddComponent<GameController>();
            }
            else
            {
                BuildingsIsActive(false);
                game = new GameObject("Game");
                game.AddComponent<GameController>();
                background.transform.localPosition = new Vector3(background.transform.position.x, bgDown, background.transform.position.z);
                gameLogo.SetActive(true);

            }
            // UI refresh runs in both cases, after the new GameController has been added.
            UiUtils.UpdateGrids();
            UiUtils.UpdateBackgrounds(true);
            UiUtils.UpdatePowerUpsDamage();
            UiUtils.UpdateChestStatus(true);
        }));
    }

    /// <summary>
    /// Event version of Play: same one-frame delay and restart split, but with an
    /// EventGameController and event backgrounds and power-up damage.
    /// </summary>
    public void PlayEvent(bool isRestart = false)
    {
        StartCoroutine(PerformAfter(1, () =>
        {
            isDestroyingTweens = false;
            if (isRestart)
            {
                game = new GameObject("Game");
                game.AddComponent<EventGameController>();
            }
            else
            {
                background.transform.localPosition = new Vector3(background.transform.position.x, bgDown, background.transform.position.z);
                BuildingsIsActive(false);
                game = new GameObject("Game");
                game.AddComponent<EventGameController>();
                gameLogo.SetActive(true);
            }
            // Switches on the live-event background; BackToTheMenu is the path in this class that
            // switches it off again.
            UiUtils.ToggleLiveEventBackground(true);
            UiUtils.UpdateBackgroundsForEvent();
            UiUtils.UpdatePowerUpsDamageForEvent();
            UiUtils.UpdateChestStatus(true);
        }));
    }

    /// <summary>
    /// Handles the Escape/back key and the live-event countdown ticks once per frame.
    /// </summary>
    void Update()
    {
        DebugFunctions();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back is ignored while either tutorial controller is running or has an active
            // tutorial, so a tutorial step cannot be skipped by leaving its menu.
            if (MainMenu.tutorialController != null)
            {
                //Check if tutorial controller is running
                if (MainMenu.tutorialController.isRunning || MainMenu.tutorialController.ActiveTutorial != null)
                    return;
            }
            if (GameController.tutorialController != null)
            {
                //Check if tutorial controller is running
                if (GameController.tutorialController.isRunning || GameController.tutorialController.ActiveTutorial != null)
                    return;
            }
            // Otherwise the active menu decides what back does.
            menuManager.activeMenu.OnBackButtonClicked();
        }

        if (updateLiveEventTimeText)
        {
            if (Time.time >= currentUpdateTime)
            {
                // Adds the interval instead of resetting to Time.time, which keeps refreshes on a
                // one-second grid. For example, if the due time is 10 and a frame arrives at 13.2
                // after a stall, the next frames refresh at due times 11, 12 and 13, once per
                // frame, until the due time passes 13.2.
                currentUpdateTime = currentUpdateTime + UPDATE_INTERVAL;
                UiUtils.UpdateLiveEventCountDownText();
            }
            
        }

    }

    /// <summary>
    /// true shows the store and fades the clouds to alpha 0; false hides the store and fades them
    /// to alpha 1. The 0.25 s fades ignore time scale, so they still run when the game is paused.
    /// </summary>
    void BuildingsIsActive(bool status)
    {
        StoreBuilding.SetActive(status);
        for (int i = 0; i < Clouds.Length; i++)
        {
            LeanTween.alpha(Clouds[i], status ? 0 : 1, 0.25f).setIgnoreTimeScale(true);
        }
    }

    /// <summary>
    /// A lost round: marks the game over, idles the mage at its menu position and sends a "lose"
    /// event. It then shows the chest variant of the failed menu if a chest dropped this stage.
    /// </summary>
    public void GameOver() 
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        Pools.sharedInstance.common.ReplaceMagePosition(Constants.MAGE_MAIN_MENU_POSITION, 0, true);
        AnalyticsUtils.SendEndEvent("lose");
        if (PlayerUtils.GetGame().world.stage.isChestDropped) {
            ShowMenuWithCloudAnimation(MenuType.StageFailedChestGained, GameOverUpdateVillage);
        }
        else
        {
            ShowMenuWithCloudAnimation(MenuType.StageFailed, GameOverUpdateVillage);
        }
    }

    /// <summary>
    /// Runs while the clouds cover the screen: removes the round, brings back the village,
    /// refreshes the context and then shows an interstitial.
    /// </summary>
    private void GameOverUpdateVillage()
    {
        DestroyGame();
        ToggleVillage(true);
        UiUtils.UpdateContext();
        GameServices.GetAdManager().ShowInterstitial();
    }

    /// <summary>
    /// Unlike GameOver, the interstitial waits until the clouds have opened on the event map. The
    /// mage position is not reset here.
    /// </summary>
    public void EventGameOver()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        AnalyticsUtils.SendEndEvent("lose");
        ShowMenuWithCloudAnimation(MenuType.EventMap, () => 
        {
            DestroyEventGame();
            UiUtils.UpdateContext();
        }, ()=> 
        {
            GameServices.GetAdManager().ShowInterstitial();
        });
    }

    /// <summary>
    /// Marks the game over at once, but leaves the chest check and teardown to the coroutine one
    /// frame later.
    /// </summary>
    public void CompleteStage()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        Pools.sharedInstance.common.ReplaceMagePosition(Constants.MAGE_MAIN_MENU_POSITION, 0, true);
        StartCoroutine(CompleteStageCoroutine());
    }

    IEnumerator CompleteStageCoroutine()
    {
        yield return null;
        // Chest drop is read once, after the game has spent one frame in GAME_OVER.
        bool hasChest = StageUtils.IsChestDropped();
        AnalyticsUtils.SendEndEvent("success");
        // With a chest, StageCompleted is presented directly without clouds, and the village is
        // not restored here. Without a chest, StagePassed appears behind clouds and the village
        // returns.
        if (hasChest)
        {
            DestroyGame();
            GameServices.GetAdManager().ShowInterstitial();
            menuManager.PresentMenu(MenuSystem.MenuType.StageCompleted);
        }
        else
        {
            ShowMenuWithCloudAnimation(MenuSystem.MenuType.StagePassed, () =>
            {
                DestroyGame();
                GameServices.GetAdManager().ShowInterstitial();
                ToggleVillage(true);
            });
        }
    }

    public void CompleteEventStage()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        StartCoroutine(CompleteEventStageCoroutine());
    }

    /// <summary>
    /// Waits one frame, then removes the event round, shows the event completion menu and an
    /// interstitial, with no cloud transition.
    /// </summary>
    IEnumerator CompleteEventStageCoroutine()
    {
        yield return null;
        AnalyticsUtils.SendEndEvent("success");
        DestroyEventGame();
        menuManager.PresentMenu(MenuSystem.MenuType.EventStageCompleted);
        GameServices.GetAdManager().ShowInterstitial();
    }


    /// <summary>
    /// Ends the current round and starts a new one through RestartCoroutine.
    /// </summary>
    public void Restart()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        StartCoroutine(RestartCoroutine());
    }

    /// <summary>
    /// Pops the current menu and destroys the round with isRestart true, which keeps the background
    /// lowered, the buildings hidden and the logo shown. The extra frame lets Unity finish
    /// destroying the old "Game" object before Play(true) waits one more frame and creates the new
    /// one.
    /// </summary>
    IEnumerator RestartCoroutine()
    {
        yield return null;
        AnalyticsUtils.SendEndEvent("restart");
        GameServices.GetAdManager().ShowInterstitial();
        menuManager.Pop();
        DestroyGame(true);
        yield return null;
        Play(true);
    }

    public void RestartEvent()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        StartCoroutine(RestartEventCoroutine());
    }

    /// <summary>
    /// Same sequence as RestartCoroutine, but it starts an event round again through
    /// PlayEvent(true).
    /// </summary>
    IEnumerator RestartEventCoroutine()
    {
        yield return null;
        AnalyticsUtils.SendEndEvent("restart");
        GameServices.GetAdManager().ShowInterstitial();
        menuManager.Pop();
        DestroyGame(true);
        yield return null;
        PlayEvent(true);
    }

    /// <summary>
    /// Shows TryAgain behind clouds and removes the round; the village is not restored here.
    /// </summary>
    public void TryAgain()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        AnalyticsUtils.SendEndEvent("lose");
        ShowMenuWithCloudAnimation(MenuType.TryAgain, () =>
        {
            DestroyGame();
        });
    }

    /// <summary>
    /// Inside the cloud callback, the village is restored before the round is destroyed. Then the
    /// event background is switched off, a "stage_failed" tutorial trigger is raised, an
    /// interstitial is shown and the chest state is checked again.
    /// </summary>
    public void BackToTheMenu()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        ShowMenuWithCloudAnimation(MenuType.Main, () =>
        {
            ToggleVillage(true);
            DestroyGame();
            UiUtils.ToggleLiveEventBackground(false);
            TutorialController.context.AddTrigger("stage_failed");
            GameServices.GetAdManager().ShowInterstitial();
            GameServices.GetChestService().CheckChestState();
        });      
    }

    /// <summary>
    /// Returns from an event round to the event map behind clouds, removing the round and showing
    /// an interstitial.
    /// </summary>
    public void BackToTheEventMenu()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        ShowMenuWithCloudAnimation(MenuType.EventMap, () =>
        {
            DestroyGame();
            GameServices.GetAdManager().ShowInterstitial();
        });
    }

    /// <summary>
    /// Fires the given trigger name on the mage's Animator.
    /// </summary>
    public void SetMageAnimation(string id)
    {
        MageController.GetMageAnimator().SetTrigger(id);
    }

    /// <summary>
    /// Closes the clouds over 0.5 s, runs onCloudsClose and presents the menu while the screen is
    /// hidden, waits 0.15 s unscaled, then opens the clouds over 0.5 s and calls onComplete. That
    /// is about 1.15 s in total, and both callbacks are optional.
    /// </summary>
    public void ShowMenuWithCloudAnimation(MenuType menuToShow, Action onCloudsClose = null, Action onComplete = null)
    {
        CloudsController.instance.StartAnimateCloudsIn(0.5f, () =>
        {
            if (onCloudsClose != null)
                onCloudsClose();
            menuManager.PresentMenu(menuToShow);

            LeanTween.delayedCall(0.15f, () =>
            {
                CloudsController.instance.StartAnimateCloudsOut(0.5f, onComplete);

            }).setIgnoreTimeScale(true);


        });
    }

    private void DestroyGame(bool isRestart = false)
    {
        // Deactivates every direct child of this object's transform.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
        if (!isDestroyingTweens)
        {
            isDestroyingTweens = true;
        }
        // Outside a restart, the background returns to bgTop one frame later, the buildings come
        // back and the logo hides.
        if (!isRestart)
        {
            StartCoroutine(PerformAfter(1,()=>{background.transform.localPosition = new Vector3(background.transform.position.x, bgTop, background.transform.position.z);}));
            BuildingsIsActive(true);
            gameLogo.SetActive(false);  
        }
        GameServices.GetAdManager().HideBanner();
        GameObject gameViews = GameObject.Find("Game Views");
        // Destroy takes effect at the end of the frame. "Game Views" is looked up by name and
        // removed 0.2 s later.
        GameObject.Destroy(game);
        GameObject.Destroy(gameViews, 0.2f);
    }

    /// <summary>
    /// Event version of DestroyGame: the background slides to bgTop over 0.5 s, and the buildings
    /// reappear only when that tween completes.
    /// </summary>
    private void DestroyEventGame(bool isRestart = false)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
        if (!isDestroyingTweens)
        {
            isDestroyingTweens = true;
        }
        if (!isRestart)
        {
            LeanTween.moveLocalY(background, bgTop, 0.5f).setOnComplete(() => { BuildingsIsActive(true); });
            gameLogo.SetActive(false);
        }
        GameServices.GetAdManager().HideBanner();
        GameObject gameViews = GameObject.Find("Game Views");
        GameObject.Destroy(game);
        GameObject.Destroy(gameViews, 0.2f);
    }

    /// <summary>
    /// Initialises the pool on this transform, then registers each prefab by path together with the
    /// name it is looked up by, a count and a flag. The name need not match the file:
    /// Prefab/Enemies/Duyan is registered as "yanmo".
    /// </summary>
    private void initializeObjectPool()
    {
        ObjectPool.GetInstance().Init(transform);

        // LINE
        ObjectPool.GetInstance().RegisterObject("Prefab/AttackLine", "AttackLine", 3, true);

        // MONSTER
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Enemy_1x1", "Enemy_1x1", 20, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Enemy_2x2", "Enemy_2x2", 1, true);

        // BOUNZY ENEMIES
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/kulou", "kulou", 2, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Huoyuansu", "huoyuansu", 2, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Duyan", "yanmo", 2, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Shitou", "shitou", 2, true);

        // STORMWARS ENEMIES
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/GreenOrc", "GreenOrc", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/RedOrc", "RedOrc", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/PurpleOrc", "PurpleOrc", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/BlueOrc", "BlueOrc", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Barbar", "Barbar", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/RedDragon", "RedDragon", 2, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/BlackDragon", "BlackDragon", 2, true);

        //HOLY WARS ENEMIES
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Knight", "Knight", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/LawaKnight", "LawaKnight", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/GhostKnight", "GhostKnight", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/SpecialKnight", "SpecialKnight", 5, true);

        //SAGA ENEMIES
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/DefaultEnemy", "DefaultEnemy", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/BossDjinn", "BossDjinn", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/SpecialDjinn", "SpecialDjinn", 5, true);

        //BANNER CHEST ENEMIES
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/ChestEnemy", "ChestEnemy", 5, true);

        // UNIT
        ObjectPool.GetInstance().RegisterObject("Prefab/Unit", "Unit", 20, true);

        //HERO UNIT
        ObjectPool.GetInstance().RegisterObject("Heroes/PoisonIvy", "PoisonIvy", 1, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/Hotshot", "Hotshot", 1, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/HotshotUnit", "HotshotUnit", 3, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/Juggernaut", "Juggernaut", 1, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/Stormcaller", "Stormcaller", 5, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/Ninja", "Ninja", 1, true);
        ObjectPool.GetInstance().RegisterObject("Heroes/Kamikaze", "Kamikaze", 1, true);

        // PARTICLE
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Fire", "Fire", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/DestroyEnemyParticle", "destroy_enemy_particle", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/DestroyUnitParticle", "destroy_unit_particle", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/SpawnEnemyParticle", "spawn_enemy_particle", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/EnemyHitWallParticle", "enemy_hit_wall_particle", 2, true);
        // The one registration in this list that passes false as the flag.
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/UnitAttackParticle", "unit_attack_particle", 10, false);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning1", "lightning1", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning2", "lightning2", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning3", "lightning3", 10, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning4", "lightning4", 10, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Meteor3", "Meteor3", 6, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Meteor4", "Meteor4", 6, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/HotshotSmoke", "HotshotSmoke", 3, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/PoisonivySmoke", "PoisonivySmoke", 3, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/PoisonivyDamage", "PoisonivyDamage", 3, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/KamikazeSmoke", "KamikazeSmoke", 3, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/NinjaDamage", "NinjaDamage", 3, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/JuggernautDestroy", "JuggernautDestroy", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_InGame", "BW_Chest_InGame", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_Diamond", "BW_Chest_Diamond", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_Gold", "BW_Chest_Gold", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Key_InGame", "BW_Key_InGame", 1, true);

        //Banner Chest Enemy Killed Particle
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/EnemyChestFX", "EnemyChestFX", 1, true);

        // POPUP
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/coin", "Coin", 5, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/diamond", "Diamond", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/star", "Star", 1, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/Orb", "Orb", 1, true);

        // TOURNAMENT
        ObjectPool.GetInstance().RegisterObject("Prefab/TournamentUserInfo", "TournamentUserInfo", 20, true);
        ObjectPool.GetInstance().RegisterObject("Prefab/TournamentFriendUserInfo", "TournamentFriendUserInfo", 20, true);

        //FRIEND LIST
        ObjectPool.GetInstance().RegisterObject("Prefab/FacebookFriendListItem", "FacebookFriendListItem", 5, true);
    }

    /// <summary>
    /// Runs work after the given number of frames. With frames 0 it runs during the first step of
    /// the coroutine. Coroutines started on this component stop if it is disabled or destroyed.
    /// </summary>
    IEnumerator PerformAfter(int frames, Action work)
    {
        for (var i = 0; i < frames; i++)
        {
            yield return null;
        }
        work();
    }

    /// <summary>
    /// Stops the chest coroutine while paused and checks the chest state again on resume.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
            GameServices.GetChestService().KillCoroutine();
        else
            GameServices.GetChestService().CheckChestState();
    }

    /// <summary>
    /// Mirrors OnApplicationPause for focus changes. When both fire for the same transition,
    /// CheckChestState runs twice.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if(!focus)
            GameServices.GetChestService().KillCoroutine();
        else
            GameServices.GetChestService().CheckChestState();
    }
    /// <summary>
    /// Called every frame from Update; it does nothing at present.
    /// </summary>
    private void DebugFunctions()
    {
      
    }
}
