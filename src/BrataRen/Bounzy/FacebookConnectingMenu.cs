/*
 * Waiting screen while a Facebook login runs. Update polls every 2 s: once the backend is
 * authenticated and no login is in progress, it starts a button login unless the DB facebookBound
 * flag is set, and only once per appearance. Success opens the friend list, while failure or a
 * provider error opens the failure popup. Each first pops this menu only if it is active.
 * GameEvents subscriptions exist only between appear and disappear.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class FacebookConnectingMenu : Menu
	{
		[SerializeField]
		private Button CloseButton;

		private bool calledLogin = false;
		private const float loginControlInterval = 2f;
		private float loginControlTime = -1f;

		void Update() {
			// Throttle: at most one check per 2 s interval.
			if (loginControlTime > Time.time) return;
			loginControlTime = Time.time + loginControlInterval;
			if (!calledLogin && GameServices.GetBackendService().IsAuthenticated && !GameServices.GetFacebookService().IsTryingToLogin()) {
				bool fbBound = GameServices.GetDB().GetBool("facebookBound", false);
				if (!fbBound) GameServices.GetFacebookService().LoginWithLoginButton();
				// Set even when facebookBound skips the call, so the check isn't repeated this
				// appearance.
				calledLogin = true;
			}
		}

        void Start()
        {
            CloseButton.onClick.AddListener(OnHomeButtonClicked);

				// Registered once in Start and never removed, so the active-menu check keeps it
				// from acting while another menu is on top.
				GameServices.GetFacebookAdapter().AddListener(FacebookEvent.FACEBOOK_PROVIDER_ERROR, delegate () {
                Debug.Log("[FB] Error On Facebook Provider");
                if (_menuManager.activeMenu.type != MenuType.FacebookConnecting) return;
                OnFacebookLoginFailed();
            });
        }

		public void OnHomeButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			if (_menuManager.activeMenu.type == MenuType.FacebookConnecting)
			{
				_menuManager.Pop();
			}
		}

		internal override void Present(Action onComplete)
		{
			onComplete.Invoke();
		}

		internal override void OnMenuWillAppear()
		{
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
			// Closes at once when already logged in.
			if (GameServices.GetFacebookService().IsLoggedIn() && _menuManager.activeMenu.type == MenuType.FacebookConnecting)
			{
				_menuManager.Pop();
			}
			// First check happens 2 s after showing, and a new appearance may log in again.
			loginControlTime = Time.time + loginControlInterval;
			calledLogin = false;
        }

        private void OnFacebookLoggedIn()
		{
			if (_menuManager.activeMenu.type == MenuType.FacebookConnecting)
			{
				_menuManager.Pop();
			}
			_menuManager.PresentMenu(MenuType.FacebookFriendList);
		}

		private void OnFacebookLoginFailed()
		{
            if (_menuManager.activeMenu.type == MenuType.FacebookConnecting)
			{
				_menuManager.Pop();
			}
			_menuManager.PresentMenu(MenuType.FacebookConnectionFailed);
		}
	}
}
