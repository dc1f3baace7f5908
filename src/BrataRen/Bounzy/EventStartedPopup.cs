/*
 * Popup announcing that a live event has started, showing the event's reward hat sprite. Entering
 * stores the event id under a DB key, pops this popup and opens the event map with the cloud
 * transition; closing only pops. Both buttons report UI analytics, and closing also sends a funnel
 * event.
 */
using BrataRen.Framework.Services;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class EventStartedPopup : Menu
    {
        [SerializeField] private Button enterEventButton;
        [SerializeField] private Button closeButton;
        [SerializeField] private Image eventHatDisplay;

        void Start()
        {
            enterEventButton.onClick.AddListener(OnEnterEventButtonClicked);
            closeButton.onClick.AddListener(OnCloseButtonClicked);
        }

        void OnEnterEventButtonClicked()
        {
            // Event id is written before navigating, under the same key on every entry.
            GameServices.GetDB().SetString("liveeventnamekey", LiveEventUtils.GetEventId(), true);
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            Main.GetInstance().ShowMenuWithCloudAnimation(MenuType.EventMap, null);
            AnalyticsUtils.SendUIEvent("play", "live_event_started_popup");
        }

        void OnCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            AnalyticsUtils.SendUIEvent("close", "live_event_started_popup");

            AnalyticsUtils.SendLiveEventFunnelEvent("confirm_cancel");
        }

        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnMenuWillAppear()
        {
            // Sprite is refreshed on each appearance, so a changed event shows its own hat.
            eventHatDisplay.sprite = LiveEventUtils.GetRewardHatSprite();
            base.OnMenuWillAppear();
        }
    }
}
