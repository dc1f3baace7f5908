/*
 * Map screen for a live event, with play and close buttons and a label showing the time left. On
 * appearing it hides the main background and the map, then shows the map and enables both buttons
 * once the appear transition is done. Play first checks that the player may join and then that the
 * event is not already completed, opening the matching popup and stopping if either check fails.
 * If both pass, it disables the buttons, starts the cloud transition to the event game menu and
 * starts the game 0.5 seconds later. Close and the back button return to the main menu through the
 * same transition.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;
using TMPro;

namespace BrataRen.Bounzy
{
    public class LiveEventMapMenu : Menu
    {
        [SerializeField] private GameObject mapParent;
        [SerializeField] private Button closeButton;
        [SerializeField] private Button playButton;
        [SerializeField] private EventMapController eventMapController;
        [SerializeField] private TextMeshProUGUI timeLeftText;
        [SerializeField] private GameObject eventCompletedPopup;
        [SerializeField] private GameObject eventRequirementPopup;

        private void Start()
        {
            closeButton.onClick.AddListener(OnCloseButtonClicked);
            playButton.onClick.AddListener(OnPlayButtonClicked);
        }

        /// <summary>
        /// Advances the tutorial controller every frame while this menu's object is active.
        /// </summary>
        private void Update()
        {
            if (MainMenu.tutorialController != null)
            {
                MainMenu.tutorialController.Update(Time.deltaTime);
            }
        }

        void OnPlayButtonClicked()
        {
            if (!PlayerUtils.CanJoinEvent())
            {
                eventRequirementPopup.SetActive(true);
                return;
            }

            // The join requirement is checked first, so a player who cannot join sees the
            // requirement popup even for a completed event.
            if (LiveEventUtils.IsCompletedEvent())
            {
                eventCompletedPopup.SetActive(true);
                return;
            }

            AnalyticsUtils.SendLiveEventFunnelEvent("success");

            // Both buttons stay disabled through the 0.5 second delay and the transition, which
            // stops a second tap from starting the game again. Only OnMenuDidAppear enables them
            // again.
            playButton.interactable = false;
            closeButton.interactable = false;
            GameServices.GetAudioService().PlayEffect("clouds");
            Main.GetInstance().ShowMenuWithCloudAnimation(MenuType.EventInGame, null, null);
            LeanTween.delayedCall(0.5f, CallStartGame);
        }

        void OnCloseButtonClicked()
        {
            UiUtils.ToggleLiveEventBackground(false);
            playButton.interactable = false;
            closeButton.interactable = false;
            Main.GetInstance().ShowMenuWithCloudAnimation(MenuType.Main, null, null);
            AnalyticsUtils.SendUIEvent("close", "live_event_map_menu");
            GameServices.GetAudioService().PlayEffect("clouds");
        }

        internal override void OnMenuWillAppear()
        {
            // The main background stays hidden while the map is shown, and CallStartGame turns it
            // back on.
            Main.GetInstance().background.SetActive(false);
            eventMapController.OnMenuWillAppear();
            // The map stays hidden until OnMenuDidAppear, so it is not visible during the appear
            // transition.
            mapParent.SetActive(false);
            UpdateTimeLeft();
            GameServices.GetAudioService().PlayEffect("clouds");
            base.OnMenuWillAppear();
        }

        internal override void OnMenuDidAppear()
        {
            mapParent.SetActive(true);
            eventMapController.OnMenuDidAppear();
            playButton.interactable = true;
            closeButton.interactable = true;
            AnalyticsUtils.SendLiveEventFunnelEvent("confirm_okay");
            base.OnMenuDidAppear();
        }

        internal override void OnMenuWillDisappear()
        {
            // Closes both info popups so they are not still open the next time the menu appears.
            eventCompletedPopup.SetActive(false);
            eventRequirementPopup.SetActive(false);
            base.OnMenuWillDisappear();
        }

        /// <summary>
        /// Runs 0.5 seconds after Play. It hides the map, restores the main background and starts
        /// the event game.
        /// </summary>
        void CallStartGame()
        {
            mapParent.SetActive(false);
            Main.GetInstance().background.SetActive(true);
            Main.GetInstance().PlayEvent(false);
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete.Invoke();
        }

        /// <summary>
        /// Returning true marks the back press as handled after the close path runs.
        /// </summary>
        internal override bool HandleBackButton()
        {
            OnCloseButtonClicked();
            return true;
        }

        /// <summary>
        /// Set once in OnMenuWillAppear. Nothing here updates it while the menu stays open.
        /// </summary>
        void UpdateTimeLeft()
        {
            timeLeftText.text = LiveEventUtils.GetEventEndTimeText();
        }
    }
}
