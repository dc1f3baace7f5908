/*
 * Drives the wall upgrade screen. Start wires the close and buy buttons. Buying logs an analytics
 * event, then attempts the upgrade and plays a success or failure sound. Closing, also reached
 * through the back button, returns to the main menu.
 */
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class WallMenu : Menu
	{
		public Button WallCloseButton;
		public Button WallBuyButton;

		void Start ()
		{
			WallCloseButton.onClick.AddListener (onCloseWallMenuButtonClicked);
			WallBuyButton.onClick.AddListener (onWallBuyButtonClicked);
		}


		public void Upgrade ()
		{
			//Try instant upgrade first
			if (!PlayerUtils.UpgradeWall ()) {
				GameServices.GetAudioService ().PlayEffect ("purchasefailed");
				// Only a shortage of currency sends the player to the store, and only when in-app
				// purchases are supported. Other failure reasons just play the sound.
				if (PlayerUtils.CanUpgradeWall () == UpgradeInfo.INSUFFICENT_CURRENCY) {
					if (ConstData.SUPORT_IAP) {					
						_menuManager.PresentMenu (MenuType.Store);
						AnalyticsUtils.SendUIEvent ("upgrade_store", "wall_menu");
					}
				}
			} else {
				GameServices.GetAudioService ().PlayEffect ("purchasesuccessful");
			}
		}

		void onCloseWallMenuButtonClicked ()
		{
			GameServices.GetAudioService ().PlayEffect ("uitap");
			AnalyticsUtils.SendUIEvent ("close", "wall_menu");
			_menuManager.PresentMenu (MenuType.Main);
		}

		void onWallBuyButtonClicked ()
		{
			AnalyticsUtils.SendUIEvent ("upgrade", "wall_menu");
			Upgrade ();
		}

		#region implemented abstract members of Menu

		internal override void Present (System.Action onComplete)
		{
			// No transition animation; the completion callback runs immediately.
			onComplete ();
		}

		internal override void OnMenuWillAppear ()
		{
			base.OnMenuWillAppear ();
			// Refreshes player context each time the menu is about to show.
			PlayerUtils.UpdateContext ();
		}

		internal override void OnBackButtonClicked ()
		{
			base.OnBackButtonClicked ();
			// Reuses the close handler, so back behaves like the close button, including its sound
			// and analytics event.
			onCloseWallMenuButtonClicked ();
		}

		#endregion




	}
}
