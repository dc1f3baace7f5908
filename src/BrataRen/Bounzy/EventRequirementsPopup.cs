/*
 * Live-event requirements popup that shows the event's reward hat sprite each time it is enabled;
 * both of its buttons play a tap, return to the main menu with a cloud transition and log a close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BrataRen.Bounzy {
	public class EventRequirementsPopup : MonoBehaviour {
		[SerializeField] private Button okButton;
		[SerializeField] private Button closeButton;
		[SerializeField] private Image eventHatDisplay;


		// Start is called before the first frame update
		private void Start()
		{
			okButton.onClick.AddListener(OnCloseButtonClicked);
			closeButton.onClick.AddListener(OnCloseButtonClicked);
		}


		private void OnEnable()
		{
			eventHatDisplay.sprite = LiveEventUtils.GetRewardHatSprite();
		}


		private void OnCloseButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			Main.GetInstance().ShowMenuWithCloudAnimation(MenuSystem.MenuType.Main);
			AnalyticsUtils.SendUIEvent("close", "live_event_level_requirement_popup");
		}
	}
}	
