/*
 * Popup shown when Facebook login fails. OK, close and back only pop it while it is the active
 * menu. A backend authentication success, or a trying-to-connect event, swaps it for the
 * connecting menu; a login event opens the friend list. GameEvents handlers are attached only
 * between appear and disappear.
 */
using BrataRen.Framework.Services;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy {
	public class FacebookConnectionFailedPopup : Menu {
		[SerializeField]
		private Button OkButton;
		[SerializeField]
		private Button CloseButton;

		void Start() {
			OkButton.onClick.AddListener(OnHomeButtonClicked);
			CloseButton.onClick.AddListener(OnHomeButtonClicked);

			// Registered once in Start for the object's lifetime; the active-menu check limits it
			// to when this popup is on top.
			GameServices.GetBackendService().AddListener(BrataRen.Framework.Services.GameBackend.GameBackendServiceEvent.AUTHENTICATION_SUCCESS, new Action(delegate {
				if (_menuManager.activeMenu.type == MenuType.FacebookConnectionFailed) {
					_menuManager.Pop();
					_menuManager.PresentMenu(MenuType.FacebookConnecting);
				}
			}));
        }

		/// <summary>
		/// Runs whenever the object is enabled, dismissing the popup if login already succeeded.
		/// </summary>
		void OnEnable() {
            if(GameServices.GetFacebookService().IsLoggedIn() && _menuManager.activeMenu.type == MenuType.FacebookConnectionFailed) {
                _menuManager.Pop();
            }
        }

		public void OnHomeButtonClicked() {
			GameServices.GetAudioService().PlayEffect("uitap");
			if (_menuManager.activeMenu.type == MenuType.FacebookConnectionFailed) {
				_menuManager.Pop();
			}
		}

		internal override void Present(Action onComplete) {
			onComplete.Invoke();
		}

        internal override void OnMenuWillAppear()
        {
            GameEvents.OnFacebookLoggedIn += OnFacebookLoggedIn;
            GameEvents.OnFacebookTryingToConnect += OnFacebookTringToConnect;

            base.OnMenuWillAppear();
        }

        internal override void OnMenuWillDisappear()
        {
            GameEvents.OnFacebookLoggedIn -= OnFacebookLoggedIn;
            GameEvents.OnFacebookTryingToConnect -= OnFacebookTringToConnect;

            base.OnMenuWillDisappear();
        }

        /// <summary>
        /// Pops only while active, but always presents the connecting menu.
        /// </summary>
        private void OnFacebookTringToConnect()
        {
            if (_menuManager.activeMenu.type == MenuType.FacebookConnectionFailed) {
                _menuManager.Pop();
            }
            _menuManager.PresentMenu(MenuType.FacebookConnecting);            
        }

        private void OnFacebookLoggedIn()
        {
			if (_menuManager.activeMenu.type == MenuType.FacebookConnectionFailed)
			{
				_menuManager.Pop();
			}
			_menuManager.PresentMenu(MenuType.FacebookFriendList);
		}

		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();

			OnHomeButtonClicked();
		}
	}
}
