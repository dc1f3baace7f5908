/*
 * Shows scrolling credits loaded from the Data/credits text asset, with an app version label. Each
 * time it is enabled, the list is reset below view and appears after 0.3 seconds. It scrolls to y
 * 4000 over 26 seconds and then closes itself the same way as the back button, which also cancels
 * the scroll.
 */
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class CreditsMenu : Menu
	{
		[SerializeField]
		private Text Build;
		[SerializeField]
		private Button BackButton;
		[SerializeField]
		private RectTransform creditsRectTransform;

		private void Awake()
		{
			UiUtils.UpdateCredits(Resources.Load<TextAsset>("Data/credits").text);
			Build.text = "v" + Application.version;
		}
		private void Start()
		{
			BackButton.onClick.AddListener(OnGoBackButtonClicked);
		}
		private void OnEnable()
		{
			creditsRectTransform.anchoredPosition = new Vector2(0f, -2250f);
			creditsRectTransform.gameObject.SetActive(false);
			LeanTween.delayedCall(creditsRectTransform.gameObject, 0.3f, LoadCredits);
		}
		private void LoadCredits()
		{
			creditsRectTransform.gameObject.SetActive(true);
			LeanTween.moveY(creditsRectTransform, 4000f, 26f).setOnComplete(OnGoBackButtonClicked);
		}
		private void OnGoBackButtonClicked()
		{
			LeanTween.cancel(creditsRectTransform);
			GameServices.GetAudioService().PlayEffect("uitap");
			_menuManager.Pop();
		}
		internal override void Present(Action onComplete)
		{
			onComplete();
		}
		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			OnGoBackButtonClicked();
		}
	}
}
