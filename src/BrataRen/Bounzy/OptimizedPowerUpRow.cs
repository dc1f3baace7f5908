/*
 * Runs one in-game power-up row: it shows the price and icon for the power-up at powerUpIdInt,
 * opens a scaled tooltip, and spends hard currency, a tutorial ticket or a watched rewarded video
 * to spawn a meteor (id 0) or lightning (id 1) strike entity. Both spending paths require the game
 * to be waiting for input with at least one enemy. They then record the use, shrink the tooltip,
 * lower the usable count and refresh the shared counts. The parent PowerUpManager closes other
 * rows' tooltips before one opens, and static stage-level-up and pause-close events refresh the UI
 * or close the tooltip.
 */
using Entitas;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class OptimizedPowerUpRow : MonoBehaviour
    {

        public TextMeshProUGUI cost;
        public Image icon;
        public Button buy;
        public Button openToolTip;
        public Button WatchRewardedButton;
        [SerializeField] private RectTransform toolTipContainer;
        /// <summary>
        /// Holds the target state of the tooltip tween, not whether the animation has finished.
        /// </summary>
        public bool isToolTipOn;
        public GameObject highLightObject;
        public int powerUpIdInt;
        public string powerUp;
        /// <summary>
        /// Time.time of the last accepted Buy click, used for a 0.1 s debounce.
        /// </summary>
        float lastClick = 0;
        PowerUpManager powerUpManager;

        /// <summary>
        /// Running tutorials with these ids do not block the tooltip; any other running tutorial
        /// does.
        /// </summary>
        string[] powerupTutorials = new string[] { "SpellSystemIntroduction", "SpellSystemIntroduction2", "MeteorStrikeIntroduction", "MeteorStrikeIntroduction2", "LightningStrikeIntroduction", "LightningStrikeIntroduction2", "MeteorBarrageReminder", "LightningStrikeReminder" };

        void Awake()
        {
            // Starts the tooltip collapsed without a tween; CloseToolTip only animates when
            // isToolTipOn is already true.
            toolTipContainer.localScale = Vector3.zero;
            CloseToolTip(0.0f);
        }

        private void Start()
        {
            buy.onClick.AddListener(Buy);
            openToolTip.onClick.AddListener(OnPowerUpClicked);
            WatchRewardedButton.onClick.AddListener(onWatchRewardedButtonClicked);
            // These static events keep a reference to this row, so OnDestroy removes both
            // subscriptions.
            PlayerUtils.OnStageLevelUp += OnStageLevelUp;
            PauseMenu.OnBeforePauseMenuClosed += OnBeforePauseMenuClosed;
            // ToggleSettings calls into this manager, so tooltips can be toggled only after Start
            // has run.
            powerUpManager = GetComponentInParent<PowerUpManager>();
        }

        private void OnEnable()
        {
            // Counts from the end of the power-up list: with a max size of 2, id 0 gives index 1
            // and id 1 gives index 0.
            int PowerUpIndex = PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1;
            UpdateUI(PowerUpIndex);
            // The rewarded button is shown only if the SDK reports a video ready at the moment the
            // row is enabled.
            WatchRewardedButton.gameObject.SetActive(WelneViaSDKManager.instance.IsVideoReady());
        }

        private void OnDestroy()
        {
            buy.onClick.RemoveAllListeners();
            PlayerUtils.OnStageLevelUp -= OnStageLevelUp;
            PauseMenu.OnBeforePauseMenuClosed -= OnBeforePauseMenuClosed;
        }

        private void OnPowerUpClicked()
        {

            // Taps are ignored in any other game status, such as the PAUSED status set by the
            // pause menu.
            if (Pools.sharedInstance.game.gameStatus.value != GameStatus.WAITING_INPUT) return;

            // A tutorial outside powerupTutorials running on either controller blocks the tap.
            if (IsTutorialActive(GameController.tutorialController) || IsTutorialActive(EventGameController.tutorialController)) return;

            GameServices.GetAudioService().PlayEffect("uitap");

            ToggleSettings(!isToolTipOn);

            switch (powerUpIdInt)
            {
                case 0:
                    AnalyticsUtils.SendUIEvent("meteor", "ingame_menu");
                    break;
                case 1:
                    AnalyticsUtils.SendUIEvent("lightning", "ingame_menu");
                    break;
            }
        }

        bool IsTutorialActive(TutorialController tc)
        {
            // A null controller, a controller that is not running or one with no active tutorial
            // all count as inactive.
            return tc != null && tc.isRunning && tc.ActiveTutorial != null && !powerupTutorials.Contains(tc.ActiveTutorial.id);
        }

        //Watch Rewarded Video and Spawn One free power up(meteaor & lightning)
        public void onWatchRewardedButtonClicked()
        {
             // Same precondition as Buy: waiting for input and at least one enemy entity;
             // otherwise the click does nothing.
             if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT) &&
                Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).count > 0)
            {
                // Buttons stay disabled while the ad plays; a refused video re-enables them in the
                // else branch, a watched one through ReduceMeteor or ReduceLightning.
                UiUtils.DisablePowerUpButtons();
                int PowerUpIndex = PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1;
                UpdateUI(PowerUpIndex);

                switch (powerUpIdInt)
                {
                    case 0:
                        AnalyticsUtils.SendUIEvent("meteor_rewarded", "ingame_menu");
                        break;
                    case 1:
                        AnalyticsUtils.SendUIEvent("lightning_rewarded", "ingame_menu");
                        break;
                }
                ToggleSettings(false);
                // The power-up is granted only when the callback reports the video watched, and no
                // currency is spent on this path.
                WelneViaSDKManager.instance.ShowVideoAd((watched) =>
                {
                    if (watched)
                    {
                        AnalyticsUtils.SendUIEvent("rewarded", "ingame_menu");
                        StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));
                        GameServices.GetAudioService().PlayEffect("uitap");
                        switch (powerUpIdInt)
                        {
                            case 0:
                                Pools.sharedInstance.game.CreateEntity().IsMeteorStrikePowerUp(true);
                                ReduceMeteor();
                                break;
                            case 1:
                                Pools.sharedInstance.game.CreateEntity().IsLightningStrikePowerUp(true);
                                ReduceLightning();
                                break;
                        }

                        UiUtils.UpdateUseablePowerUpCounts();

                    }
                    else
                    {
                        UiUtils.EnablePowerUpButtons();
                    }
                });
            }
        }

        public void ToggleSettings(bool value)
        {
            // The check reads the state before it changes, so every open request from a closed row
            // first closes the other rows' tooltips through the manager.
            if (!isToolTipOn)
            {
                powerUpManager.CloseTooltips();
            }
            isToolTipOn = value;
            // Child 0 must be active to be seen while scaling; the completion turns it off again
            // if the tooltip ends closed.
            toolTipContainer.GetChild(0).gameObject.SetActive(true);
            // Ignoring time scale lets the 0.2 s bounce run even while the pause menu has
            // Time.timeScale at 0.
            LeanTween.scale(toolTipContainer, isToolTipOn ? Vector3.one : Vector3.zero, 0.2f)
            .setOnComplete(() => toolTipContainer.GetChild(0).gameObject.SetActive(isToolTipOn)).setIgnoreTimeScale(true).setEaseInOutBounce();
        }

        public void CloseToolTip(float time = 0.2f)
        {
            // An already closed tooltip is left alone, which makes the zero-time call from Awake
            // do nothing while isToolTipOn starts false.
            if (!isToolTipOn) return;

            isToolTipOn = false;
            LeanTween.scale(toolTipContainer, Vector3.zero, time)
            .setOnComplete(() => toolTipContainer.GetChild(0).gameObject.SetActive(isToolTipOn)).setIgnoreTimeScale(true).setEaseInOutBounce();
        }

        void UpdateUI(int index)
        {

            // The tooltip opener appears only once the player's stage reaches the unlock stage;
            // with an unlock stage of 3 it shows from stage 3 on.
            if (PowerUpFactory.Instance.GetPowerUpUnlockStage(powerUpIdInt) <= PlayerUtils.GetGame().player.stageLevel)
                openToolTip.gameObject.SetActive(true);
            else
                openToolTip.gameObject.SetActive(false);

            cost.text = "" + PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt);
            Sprite icon = PowerUpFactory.Instance.GetPowerUpVisual(powerUpIdInt);
            // A missing sprite leaves the Image in place but fully transparent.
            if (icon == null)
            {
                this.icon.color = new Color(1, 1, 1, 0);
            }
            else
            {
                this.icon.color = new Color(1, 1, 1, 1);
                this.icon.sprite = icon;
            }
        }

        public void Buy()
        {
            // Clicks within 0.1 s of the last accepted one are dropped: last 5.00 and now 5.05
            // gives 5.00 > 4.95, so it returns.
            if (lastClick > Time.time - 0.1f)
                return; // Prevent multi-click - too close in time
            lastClick = Time.time;

            // Either enough hard currency or a tutorial ticket for this power-up lets the purchase
            // go ahead; with neither, the store opens only when IAP is supported.
            if (PlayerUtils.GetGame().player.hardCurrency >= PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt) || TutorialController.HasTicket(powerUp))
            {
                // When the power-up is affordable but the game isn't waiting for input or no enemy
                // exists, nothing is spent and nothing happens.
                if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT) &&
                    Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).count > 0)
                {
                    // A ticket takes precedence: it is used up instead of currency even when the
                    // player could pay.
                    if (!TutorialController.HasTicket(powerUp))
                    {
                        PlayerUtils.SpendCurency(PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt), Currency.Hard);
                        AnalyticsUtils.SendEconSpendEvent("powerup", PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt), 0, Currency.Hard, PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt));
                    }
                    else
                    {
                        TutorialController.RemoveTicket(powerUp);
                    }
                    int PowerUpIndex = PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1;
                    UpdateUI(PowerUpIndex);
                    StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));
                    ToggleSettings(false);
                    // Only ids 0 and 1 create a strike entity and lower a usable count.
                    switch (powerUpIdInt)
                    {
                        case 0:
                            Pools.sharedInstance.game.CreateEntity().IsMeteorStrikePowerUp(true);
                            ReduceMeteor();
                            break;
                        case 1:
                            Pools.sharedInstance.game.CreateEntity().IsLightningStrikePowerUp(true);
                            ReduceLightning();
                            break;
                    }

                    UiUtils.UpdateUseablePowerUpCounts();

                }
            }
            else if (ConstData.SUPORT_IAP)
            {
                Main.GetInstance().menuManager.PresentMenu(MenuType.Store);
                AnalyticsUtils.SendUIEvent("upgrade_store", "ingame_menu");
            }
        }

        public void OnBeforePauseMenuClosed()
        {
            // Closes an open tooltip just before the pause menu pops, so it does not stay expanded
            // when play resumes.
            if (isToolTipOn)
            {
                ToggleSettings(false);
            }
        }

        public void OnStageLevelUp()
        {
            int PowerUpIndex = PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1;
            UpdateUI(PowerUpIndex);
        }

        private void ReduceLightning()
        {
            // Disabling and re-enabling around the count change brings the buttons back on
            // afterwards, which also ends the disabled state set before a rewarded ad.
            UiUtils.DisablePowerUpButtons();
            StageUtils.ReduceUseableLightning();
            UiUtils.EnablePowerUpButtons();
        }

        private void ReduceMeteor()
        {
            UiUtils.DisablePowerUpButtons();
            StageUtils.ReduceUseableMeteor();
            UiUtils.EnablePowerUpButtons();
        }
    }
}
