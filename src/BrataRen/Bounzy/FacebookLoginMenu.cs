/*
 * Asks the player to connect to Facebook. Connect swaps this menu for a connecting screen and
 * starts login 0.1 s later, and close returns to the main menu. While shown, the menu listens for
 * login success and failure, which replace it with the friends list or a connection-failed screen,
 * and it pops itself on appearing if the player is already logged in.
 */
using UnityEngine.UI;
using UnityEngine;
using MenuSystem;

namespace BrataRen.Bounzy
{
    public class FacebookLoginMenu : Menu
    {
        [SerializeField]
        Button ConnectButton;
        [SerializeField]
        Button Closebutton;
        private void Start()
        {
            ConnectButton.onClick.AddListener(OnConnectButtonClicked);
            Closebutton.onClick.AddListener(OnCloseButtonClicked);
        }

        public void OnConnectButtonClicked()
        {
            // Pops only when this menu is on top, so presenting the connecting screen never
            // removes some other menu.
            if (_menuManager.activeMenu.type == MenuType.FacebookLogin)
                _menuManager.Pop();
            _menuManager.PresentMenu(MenuType.FacebookConnecting);
            GameServices.GetAudioService().PlayEffect("uitap");
            // Login and its analytics event run from a LeanTween delayed call, 0.1 s after the
            // connecting menu has been presented.
            LeanTween.delayedCall(0.1f, () =>
            {
                GameServices.GetFacebookService().LoginWithLoginButton();
                AnalyticsUtils.SendFBConnectEvent("fb_connect", "facebook_menu");
            });            
        }

        public void OnCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendFBConnectEvent("fb_close", "facebook_menu");
            _menuManager.PresentMenu(MenuType.Main);
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnMenuWillAppear()
        {
            // Handlers are attached only between will-appear and will-disappear, so login results
            // arriving while the menu is hidden are not handled here.
            GameEvents.OnFacebookLoggedIn += OnFacebookLoggedIn;
            GameEvents.OnFacebookLoginFailed += OnFacebookLoginFailed;
            base.OnMenuWillAppear();
        }

        internal override void OnMenuWillDisappear()
        {
            GameEvents.OnFacebookLoggedIn -= OnFacebookLoggedIn;
            GameEvents.OnFacebookLoginFailed -= OnFacebookLoginFailed;
            base.OnMenuWillDisappear();
        }

        internal override void OnMenuDidAppear()
        {
            base.OnMenuDidAppear();
            // Covers a player who is already logged in when the menu opens: it is removed right
            // after appearing.
            if (GameServices.GetFacebookService().IsLoggedIn())
                _menuManager.Pop();
        }

        void OnFacebookLoggedIn()
        {
            if (_menuManager.activeMenu.type == MenuType.FacebookLogin)
                _menuManager.Pop();
            _menuManager.PresentMenu(MenuType.FacebookFriendList);
        }

        void OnFacebookLoginFailed()
        {
            if (_menuManager.activeMenu.type == MenuType.FacebookLogin)
                _menuManager.Pop();
            _menuManager.PresentMenu(MenuType.FacebookConnectionFailed);
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnCloseButtonClicked();
        }
    }
}
