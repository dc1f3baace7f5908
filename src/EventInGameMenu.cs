/*
 * In-game HUD menu for event stages. Start wires the pause button and, when IAP is supported, the
 * diamond button, and subscribes to the UiUtils attack-container events and to the GameStatus
 * group; OnDestroy removes those subscriptions. Pause and store requests are gated by flags and
 * refused once the stage has ended. On appear it closes tooltips, shows the banner and may reveal
 * power-ups, then enables power-up buttons only while waiting for input.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class EventInGameMenu : MenuSystem.Menu
{
    public Button PauseButton;
    public Button DiamondButton;
    public GameObject IdleContainer;
    public Button EndAttackButton;
    public GameObject PowerUpContainer;
    public BrataRen.Bounzy.PowerUpManager powerUpManager;
    private bool isActive = false;
    /// <summary>
    /// This flag is true only between OnMenuDidAppear and OnMenuWillDisappear, so pause requests
    /// during transitions are ignored.
    /// </summary>
    private bool isVisible;


    // Start is called before the first frame update
    private void Start()
    {
        if (ConstData.SUPORT_IAP)
        {
            DiamondButton.onClick.AddListener(OnDiamondButtonClicked);
        }
        PauseButton.onClick.AddListener(onPauseButtonClicked);
        // These are static events, so the matching removals in OnDestroy keep a destroyed menu
        // from being called.
        BrataRen.Bounzy.UiUtils.OnOpenAttackContainerStatus += OpenAttackContainer;
        BrataRen.Bounzy.UiUtils.OnCloseAttackContainerStatus += CloseAttackContainer;
        Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded += OnGameStatusChange;
    }


    private void OnDiamondButtonClicked()
    {
        if (isActive && Pools.sharedInstance.game.gameStatus.value != BrataRen.Bounzy.GameStatus.STAGE_ENDED)
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            this._menuManager.PresentMenu(MenuSystem.MenuType.Store);
            BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("diamond_store", "ingame_menu");
            BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("store_open", "ingame_menu");
        }
    }


    private void onPauseButtonClicked()
    {
        if (isVisible && Pools.sharedInstance.game.gameStatus.value != BrataRen.Bounzy.GameStatus.STAGE_ENDED)
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("pause", "ingame_menu");
            _menuManager.PresentMenu(MenuSystem.MenuType.EventPauseMenu);
        }
    }

    // Handling Special case where player can cast powerUp but can't fire
    public void OpenAttackContainer()
    {
        // In attack mode the end-attack button becomes usable and the idle controls hide;
        // CloseAttackContainer reverses both.
        EndAttackButton.interactable = true;
        IdleContainer.SetActive(false);
    }

    public void CloseAttackContainer()
    {
        EndAttackButton.interactable = false;
        IdleContainer.SetActive(true);
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
        powerUpManager.CloseTooltips();
        GameServices.GetAdManager().ShowBanner();

        // power up
        if (BrataRen.Bounzy.PowerUpFactory.Instance.GetPowerUpUnlockStage(PowerUpId.FAIRY) <=
            BrataRen.Bounzy.PlayerUtils.GetGame().player.stageLevel)
        {
            // The container is shown once the player's stage level reaches the FAIRY unlock stage,
            // for example unlock 5 at level 5. Nothing here hides it again, so it stays on for
            // later appearances.
            PowerUpContainer.gameObject.SetActive(true);
        }
    }

    internal override void OnMenuDidAppear()
    {
        base.OnMenuDidAppear();
        IsPowerUpAvailable();
        // The flag is set after the base call, so pause input is accepted only once the menu has
        // fully appeared.
        isVisible = true;
    }

    private void IsPowerUpAvailable()
    {
        // hasGameStatus is checked first so gameStatus is not read when no status component
        // exists.
        if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(BrataRen.Bounzy.GameStatus.WAITING_INPUT))
            BrataRen.Bounzy.UiUtils.EnablePowerUpButtons();
        else
            BrataRen.Bounzy.UiUtils.DisablePowerUpButtons();
    }

    internal override void Present(System.Action onComplete)
    {
        // Completes at once, with no transition animation.
        onComplete();
    }

    internal override void OnMenuWillDisappear()
    {
        isVisible = false;
        base.OnMenuWillDisappear();
        powerUpManager.ForceCloseToolTips();
        
    }

    internal override bool HandleBackButton()
    {
        // The device back button acts like the pause button, and the method returns true.
        onPauseButtonClicked();
        return true;
    }

    private void OnDestroy()
    {
        PauseButton.onClick.RemoveListener(onPauseButtonClicked);

        BrataRen.Bounzy.UiUtils.OnOpenAttackContainerStatus -= OpenAttackContainer;
        BrataRen.Bounzy.UiUtils.OnCloseAttackContainerStatus -= CloseAttackContainer;
        Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded -= OnGameStatusChange;
    }

    private void OnGameStatusChange(Group group, Entity entity, int index, IComponent component)
    {
        // The store button is disabled while a power-up is being cast and re-enabled for any other
        // status added to the group.
        if (entity.gameStatus.value == BrataRen.Bounzy.GameStatus.POWERUP)
            DiamondButton.enabled = false;
        else
            DiamondButton.enabled = true;
    }


    // Used for pause when window is out of focus
    private void OnApplicationPause(bool isPaused)
    {
        // This acts only when the app is being paused and this event HUD is the active menu.
        if (isPaused && _menuManager.activeMenu.type == MenuSystem.MenuType.EventInGame)
        {
            // Not to bring pause menu when it is opened
            if (this.transform.parent.GetComponentInChildren<BrataRen.Bounzy.TutorialPanel>() == null
                && Entitas.Pools.sharedInstance != null
                && Entitas.Pools.sharedInstance.game != null
                && Entitas.Pools.sharedInstance.game.gameStatus != null)
            {
                // The handler still applies its isVisible and STAGE_ENDED checks.
                onPauseButtonClicked();
            }
        }
    }

    internal override void OnBackButtonClicked()
    {
        base.OnBackButtonClicked();
        onPauseButtonClicked();
    }
}
