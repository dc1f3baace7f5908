/*
 * Lets the player choose the game language from a snapping scroll list. When the popup appears,
 * the scroll starts on the page that matches the current I2 Localization language. Confirming, or
 * pressing back, applies the languageList entry at the current page, logs the change and closes
 * the popup. Cancel closes it without changing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;
using I2.Loc;
using System.Collections.Generic;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Bounzy
{
	public class LanguagePopUp : Menu {

		public Button OkButtonStage;

		public Button CancelButtonStage;

		public ScrollSnapRect scrollSnap;

		/// <summary>
		/// Indexed by scrollSnap's current page, while the starting page comes from
		/// LocalizationManager.GetAllLanguages. The two orders must match, or the wrong language is
		/// preselected or applied.
		/// </summary>
		public string[] languageList;

		private void Start () {

			OkButtonStage.onClick.AddListener (onOkButtonClicked);
			CancelButtonStage.onClick.AddListener(() => _menuManager.Pop());

		}
			
		public void onOkButtonClicked () {
			LocalizationManager.CurrentLanguage = languageList[scrollSnap._currentPage];
			AnalyticsUtils.SendLanguageChangeEvent (languageList [scrollSnap._currentPage]);
			GameServices.GetAudioService().PlayEffect("uitap");
	        _menuManager.Pop ();
		}

		internal override void OnMenuWillAppear () {
			base.OnMenuWillAppear ();
			List<string> names = LocalizationManager.GetAllLanguages (true);
			int idx = names.IndexOf (LocalizationManager.CurrentLanguage);
			// If the current language is not in the list, IndexOf returns -1 and the scroll starts
			// on page 0.
			if (idx < 0) {
				idx = 0;
			}
			scrollSnap.startingPage = idx;
		}

		internal override void OnMenuDidDisappear () {
			base.OnMenuDidDisappear ();
		}

		internal override void Present (System.Action onComplete) {
			onComplete.Invoke ();
		}

	    /// <summary>
	    /// The back button applies the selected language rather than discarding it.
	    /// </summary>
	    internal override void OnBackButtonClicked()
	    {
	        base.OnBackButtonClicked();
	        onOkButtonClicked();
	    }
	}
}
