/*
 * Shows the player's current tournament stage range and star count in a popup, filling both labels
 * each time the menu is about to appear. The close button and the back button both close it
 * through the same handler, which plays a tap sound, logs analytics and pops the menu.
 */
using UnityEngine;
using System;
using MenuSystem;
using TMPro;
using UnityEngine.UI;
using BrataRen.Framework.Services;
namespace BrataRen.Bounzy {
    public class TournamentInfoPopup : Menu {
        public Button CloseTournamentInfo;
        public TextMeshProUGUI StageInfo;
        public TextMeshProUGUI StarCount;
        private void Start() {
            CloseTournamentInfo.onClick.AddListener(() => onCloseButtonClicked());
        }
        public void onCloseButtonClicked() {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "tournament_info_menu");
            _menuManager.Pop();
        }
        internal override void Present(Action onComplete) {
            onComplete();
        }

        internal override void OnMenuWillAppear() {
            int currentStage = PlayerUtils.GetCurrentStage();
            int tps = CalcUtils.CalculateTP(currentStage);
            
            // Stage ranges are 20 * tps wide and start at the sum of all earlier ranges: tps 3
            // gives from 3*2*20/2 = 60, to 60+60 = 120; tps 1 gives from 0, shown as 1, to 20.
            int from = tps * (tps - 1) * 20 / 2;
            int to = from + tps * 20;
            if(from == 0) {
                from = 1;
            }

            StageInfo.text = from.ToString() + "..." + to.ToString();
            StarCount.text = tps.ToString();
            base.OnMenuWillAppear();
        }
        internal override void OnBackButtonClicked() {
            base.OnBackButtonClicked();
            onCloseButtonClicked();
        }
    }
}
