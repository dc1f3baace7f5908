/*
 * Popup with two buttons: OK leads to the store and Cancel just closes the popup. Both play a tap
 * sound and pop this menu from the menu manager. OK then presents the store and sends UI and
 * store-funnel analytics. Present completes at once, without any transition.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;

namespace BrataRen.Bounzy
{
	public class InGamePurchaseErrorSuccessPopUp : Menu {

		public Button OkButtonStage;
		public Button CancelButtonStage;

		private void Start () {
			// Without SUPORT_IAP the OK button gets no listener and does nothing when tapped.
			if (ConstData.SUPORT_IAP)
			{
				OkButtonStage.onClick.AddListener(onOkButtonClicked);
			}
			CancelButtonStage.onClick.AddListener (onCloseButtonClicked);
		}

		public void onOkButtonClicked () {
	        GameServices.GetAudioService().PlayEffect("uitap");
			// The popup is popped before the store is presented, so the store opens in place of
			// the popup.
			_menuManager.Pop ();
			_menuManager.PresentMenu (MenuType.Store);
			AnalyticsUtils.SendUIEvent ("store", "ingame_menu");
			AnalyticsUtils.SendStoreFunnelEvent ("store_open", "ingame_menu");
		}

		public void onCloseButtonClicked () {
	        GameServices.GetAudioService().PlayEffect("uitap");
	        _menuManager.Pop ();
		}

		internal override void Present (System.Action onComplete) {
			onComplete.Invoke ();
		}
	}
}
