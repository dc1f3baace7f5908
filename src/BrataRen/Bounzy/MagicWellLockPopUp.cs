/*
 * Popup with a single close button. Both that button and the back button play a tap sound and pop
 * the menu. Present completes at once.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;

namespace BrataRen.Bounzy
{
	public class MagicWellLockPopUp : Menu {

		public Button CancelButtonStage;

		private void Start () {
			// The cancel button is wired to onOkButtonClicked, which only closes the popup.
			CancelButtonStage.onClick.AddListener (onOkButtonClicked);
		}

		public void onOkButtonClicked () {
	        GameServices.GetAudioService().PlayEffect("uitap");
	        _menuManager.Pop ();
		}

		internal override void Present (System.Action onComplete) {
			onComplete.Invoke ();
		}

		internal override void OnBackButtonClicked () {
			base.OnBackButtonClicked ();
			onOkButtonClicked ();
		}
	}
}
