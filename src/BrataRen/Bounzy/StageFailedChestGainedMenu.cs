/*
 * Screen shown after a failed stage. Both of its buttons and the back button play a tap, return to
 * the main menu, and fire the "stage_failed" tutorial trigger. Each appearance also asks the chest
 * service to re-check its state.
 */
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StageFailedChestGainedMenu : Menu
    {
        public Button HomeButtonStageFailed;
        public Button CancelButtonStageFailed;

        // Use this for initialization
        void Start()
        {
            HomeButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
            CancelButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
        }

        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            _menuManager.PresentMenu(MenuType.Main);
            // Fired after the main menu is requested, on every route out of this screen.
            TutorialController.context.AddTrigger("stage_failed");
        }

        internal override void Present(Action onComplete)
        {
            // Completes at once, with no presentation animation.
            onComplete();
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            GameServices.GetChestService().CheckChestState();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();

            onHomeButtonClicked();
        }
    }
}
