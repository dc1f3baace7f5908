/*
 * Both buttons of the live-event completed popup run one handler, which hides the event
 * background, plays a tap, returns to the main menu with a cloud transition and logs the close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BrataRen.Bounzy {
	public class EventCompletedPopup : MonoBehaviour {
		[SerializeField] private Button okButton;
		[SerializeField] private Button closeButton;


		// Start is called before the first frame update
		private void Start()
		{
			okButton.onClick.AddListener(OnCloseButtonClicked);
			closeButton.onClick.AddListener(OnCloseButtonClicked);
		}


		private void OnCloseButtonClicked()
		{
			UiUtils.ToggleLiveEventBackground(false);
			GameServices.GetAudioService().PlayEffect("uitap");
			Main.GetInstance().ShowMenuWithCloudAnimation(MenuSystem.MenuType.Main);
			AnalyticsUtils.SendUIEvent("close", "live_event_completed_popup");
		}
	}
}	
