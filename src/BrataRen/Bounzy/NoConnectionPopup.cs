/*
 * Popup that pops itself through the menu manager when the close, OK or back button is used, and
 * presents instantly by calling its completion at once.
 */
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy{
	public class NoConnectionPopup : Menu {

		[SerializeField] Button CloseButton;
		[SerializeField] Button OkButton;

		// Use this for initialization
		void Start () {
			CloseButton.onClick.AddListener(OnCloseClicked);
			OkButton.onClick.AddListener(OnCloseClicked);
		}

		private void OnCloseClicked()
		{
			_menuManager.Pop();
		}

		internal override void Present(System.Action onComplete)
		{
			onComplete();
		}

		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			OnCloseClicked();
		}
	}
}
