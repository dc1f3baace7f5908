/*
 * Popup telling the player an event is coming, with start-time text refreshed on each appearance.
 * Both buttons share one handler that plays the tap sound, pops the popup and logs a close event.
 */
using BrataRen.Framework.Services;
using MenuSystem;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class EventUpcomingPopup : Menu
    {
        [SerializeField] private Button CloseButton;
        [SerializeField] private Button OkButton;

        [SerializeField] private TextMeshProUGUI eventStartTimeText;

        void Start()
        {
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
            OkButton.onClick.AddListener(OnCloseButtonClicked);
        }

        void OnCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            AnalyticsUtils.SendUIEvent("close", "live_event_upcoming_popup");
        }

        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnMenuWillAppear()
        {
            eventStartTimeText.text = LiveEventUtils.GetEventStartTimeText();
            base.OnMenuWillAppear();
        }
    }
}
