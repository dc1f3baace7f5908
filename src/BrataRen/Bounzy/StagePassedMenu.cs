/*
 * Screen shown after a passed stage. It plays a win sound each time it appears, and its two
 * buttons and the back button all tap and return to the main menu.
 */
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StagePassedMenu : Menu
    {
        public Button HomeButton;
        public Button CancelButton;

        void Start()
        {
            HomeButton.onClick.AddListener(onHomeButtonClicked);
            CancelButton.onClick.AddListener(onHomeButtonClicked);
        }

        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
            _menuManager.PresentMenu(MenuType.Main);
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            // Played in the will-appear hook, so the sound plays on every showing.
            GameServices.GetAudioService().PlayEffect("levelwon", 1f, 1f, false);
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
