/*
 * Screen shown after a failed stage. Its two buttons and the back button all play a tap sound and
 * return to the main menu.
 */
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StageFailedMenu : Menu
    {
        public Button HomeButtonStageFailed;
        public Button CancelButtonStageFailed;

        void Start()
        {
            HomeButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
            CancelButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
        }

        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            _menuManager.PresentMenu(MenuType.Main);
        }

        internal override void Present(Action onComplete)
        {
            // Completes at once, with no presentation animation.
            onComplete();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();

            // Runs the base back handling first, then leaves exactly as the buttons do.
            onHomeButtonClicked();
        }
    }
}
