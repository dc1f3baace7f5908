/*
 * Popup whose OK and Cancel buttons both dismiss it and then call Main.Play(false); the back
 * button does the same.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    /**
  * Handles the pop up view
  */
    public class TryAgainPopUp : MenuSystem.Menu
    {
        //<summary> Bindings
        public Button OkButtonStage;
        public Button CancelButtonStage;

        void Start()
        {
            OkButtonStage.onClick.AddListener(onOkButtonClicked);
            CancelButtonStage.onClick.AddListener(onOkButtonClicked);
        }
        //<summary> Close popup

        public void onOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            // Pop runs before Main.Play(false) is called, so the popup is already off the menu
            // manager.
            _menuManager.Pop();
            Main.GetInstance().Play(false);
        }

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onOkButtonClicked();
        }
    }
}
