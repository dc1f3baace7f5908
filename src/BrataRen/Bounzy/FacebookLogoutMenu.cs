/*
 * Confirms a Facebook logout with yes, no and close buttons. Each button sends its own analytics
 * event, plays the tap sound and pops the menu, and only yes calls Logout, before the pop.
 */
using UnityEngine.UI;
using UnityEngine;
using MenuSystem;

namespace BrataRen.Bounzy
{
    public class FacebookLogoutMenu : Menu
    {
        [SerializeField]
        Button YesButton;
        [SerializeField]
        Button NoButton;
        [SerializeField]
        Button CloseButton;

        private void Start()
        {
            YesButton.onClick.AddListener(OnLogoutButtonClicked);
            NoButton.onClick.AddListener(OnCancelLogoutButtonClicked);
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
        }

        public void OnLogoutButtonClicked()
        {
            AnalyticsUtils.SendFBConnectEvent("logout_confirm", "facebook_logout_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetFacebookService().Logout();
            _menuManager.Pop();
        }

        public void OnCancelLogoutButtonClicked()
        {
            AnalyticsUtils.SendFBConnectEvent("logout_cancel", "facebook_logout_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }

        public void OnCloseButtonClicked()
        {
            AnalyticsUtils.SendFBConnectEvent("logout_close", "facebook_logout_menu");
            // Close is the only button that also sends a UI close event besides its Facebook
            // connect event.
            AnalyticsUtils.SendUIEvent("close", "facebook_logout_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }

        internal override void Present(System.Action onComplete)
        {
            // Completes immediately, with no entry animation.
            onComplete();
        }
    }
}
