/*
 * Popup that lets the player set their name once. The OK button checks the length, hides itself,
 * shows a spinning loader and asks the tournament service to set the name. It then waits for a
 * success or failure game event. The handlers are subscribed each time the menu will appear and
 * removed once it has disappeared, so replies that arrive while the popup is closed are not
 * handled here. Success pops the menu; failure clears the field, shows OK again and shows the
 * invalid-name text.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using I2.Loc;

namespace BrataRen.Bounzy {
	public class NameChangePopup : Menu {

		#region Initialize

		[SerializeField] Button OkButton;
		[SerializeField] Button CloseNameChangeButton;
		[SerializeField] TMP_InputField _playerName;
		[SerializeField] TextMeshProUGUI _placeholder;
		[SerializeField] TextMeshProUGUI _warningText;
		[SerializeField] GameObject _loading;

		internal override void Present(System.Action onComplete)
		{
			onComplete();

			// Cancelling first keeps repeated presentations from stacking rotations on the loader;
			// 999 repeats of 1.5 s keep it spinning for about 25 minutes.
			LeanTween.cancel(_loading);
			LeanTween.rotateAround(_loading, Vector3.forward, -360.0f, 1.5f).setRepeat(999);
		}

		internal override void OnMenuWillAppear() {
			base.OnMenuWillAppear ();

			_loading.SetActive(false);

			UnraiseNameError();
			OkButton.gameObject.SetActive(true);

			GameEvents.OnSetNameSuccess += OnSetNameSuccess;
			GameEvents.OnSetNameFailed += OnSetNameFailed;
		}

		internal override void OnMenuDidAppear()
		{
			base.OnMenuDidAppear();
			// Gives the name field keyboard focus once the popup is fully shown.
			GetComponentInChildren<TMP_InputField>().ActivateInputField();
		}

		internal override void OnMenuDidDisappear()
		{
			base.OnMenuDidDisappear();
			GameEvents.OnSetNameSuccess -= OnSetNameSuccess;
			GameEvents.OnSetNameFailed -= OnSetNameFailed;
		}

		private void Start () {
			CloseNameChangeButton.onClick.AddListener (OnCloseNameChange);
			OkButton.onClick.AddListener(OnOkButtonClicked);

			_placeholder.text = string.Empty;
		}

		#endregion

		#region Event Listeners

		private void OnCloseNameChange() {
			GameServices.GetAudioService ().PlayEffect("uitap");
			_menuManager.Pop();
		}

		private void OnOkButtonClicked () {
			AttemptChangeName(_playerName.text);
			GameServices.GetAudioService ().PlayEffect("uitap");
		}

		public void AttemptChangeName (string name) {
			// Once the player has changed their name, further attempts return without any
			// feedback.
			if (PlayerUtils.GetGame().player.didChangePlayerName) return;

			// Names shorter than four characters, for example "abc", show the invalid text and
			// never reach the service.
			if (name.Length < 4) {
				RaiseNameError();
				return;
			}

			// Hiding OK prevents a second request while one is pending; the failure handler shows
			// it again.
			OkButton.gameObject.SetActive(false);

			RemoveWarning();

			_loading.SetActive(true);

			GameServices.GetTournamentService().SetName(name);
		}

		#endregion

		#region Handlers

		private void OnSetNameSuccess () {
			OnCloseNameChange();
		}

		private void OnSetNameFailed () {
			GetComponentInChildren<TMP_InputField>().text = string.Empty;
			_loading.SetActive(false);
			RaiseNameError();
			OkButton.gameObject.SetActive(true);
		}

		private void RaiseNameError () {
			_warningText.text = ScriptLocalization.Get("key_ChestHuntNamePopupInvalid");
		}

		private void UnraiseNameError () {
			_warningText.text = ScriptLocalization.Get("key_ChestHuntNamePopupWarning");
		}

		private void RemoveWarning () {
			_warningText.text = string.Empty;
		}

		#endregion

		#region BackButtonMethods

		internal override void OnBackButtonClicked () {
			base.OnBackButtonClicked();
			OnCloseNameChange();
		}

		#endregion
	}
}
