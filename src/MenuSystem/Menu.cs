using System;
using System.Collections.Generic;
using UnityEngine;

namespace MenuSystem {
    /// <summary>
    /// Custom Menu class. This class should be inherited to create specific
    /// menu implementations.
    /// </summary>
    public abstract class Menu : MonoBehaviour {

        #region Basic Menu

        /// <summary>
        /// The type of menu to identify in the menu dictionary. The menu type
        /// is not a unique identifier since there can be many instances of the
        /// same menu loaded just push a new instance each time.
        /// </summary>
        public MenuType type { get { return _type; } }
        [SerializeField]
        private MenuType _type;

        /// <summary>
        /// Specify whether or not this menu is an overlay menu.
        /// This will result in both menus to stay visible.
        /// </summary>
        public bool isOverlay { get { return _isOverlay; } }
        [SerializeField]
        private bool _isOverlay;

        /// <summary>
        /// Indicate whether or not the menu is still animating. This prohibits
        /// the menu to respond to touch events when it is not fully in view.
        /// </summary>
        public bool isAnimating { get; private set; }
        #endregion

        #region Linked List implementation
        ///////////////////////////////////////////
        ///////////////////////////////////////////
        ///         Doubly Linked List          ///
        /// to keep track of navigation history ///
        ///////////////////////////////////////////
        ///////////////////////////////////////////

        /// <summary>
        /// The menu that presented this menu.
        /// </summary>
        public Menu presentingMenu { get; internal set; }

        /// <summary>
        /// The menu currently presented by this menu.
        /// </summary>
        public Menu presentedMenu { get; internal set; }
        #endregion

        #region Transition ...
        protected IMenuManager _menuManager { get; private set; }
        private float transitionDuration { get { return 0.15f; } }
        public CanvasGroup canvasGroup { get; internal set; }

        internal virtual void Init(IMenuManager menuManager) {
            _menuManager = menuManager;
            canvasGroup = GetComponent<CanvasGroup>();
        }

        internal virtual void OnMenuWillAppear() {
            isAnimating = true;
            if (canvasGroup != null && presentedMenu != null && !presentedMenu.isOverlay) {
                canvasGroup.alpha = 0;

                LeanTween.delayedCall(0.5f, () => {
                    LeanTween.value(this.gameObject, Fade, 0, 1, transitionDuration).
                    setEase(LeanTweenType.easeInOutQuad).setOnComplete(() => {
                        canvasGroup.blocksRaycasts = true;
                    });
                });
            }

            gameObject.SetActive(true);
        }

        internal virtual void OnMenuWillDisappear() {
            isAnimating = true;
            if (presentedMenu != null && presentedMenu.isOverlay) {
                // ignore disappear event since this menu is just overlaying
                return;
            }

            if (canvasGroup != null) {
                canvasGroup.blocksRaycasts = false;
                LeanTween.value(this.gameObject, Fade, 1, 0, 0.01f).
                setEase(LeanTweenType.easeInOutQuad).setOnComplete(() => {
                    gameObject.SetActive(false);
                });
            } else {
                gameObject.SetActive(false);
            }
        }

        internal virtual void OnMenuDidAppear() {
            isAnimating = false;
        }

        internal virtual void OnMenuDidDisappear() {
            isAnimating = false;
        }
        #endregion

        #region Handle Back Button ...
        internal virtual bool HandleBackButton() {
            if (this.isAnimating || _menuManager.rootMenu == this) {
                return false;
            }

            _menuManager.Pop();
            return true;
        }

        internal virtual void OnBackButtonClicked() {

        }
        #endregion

        #region Private methods
        internal void Fade(float value) {
            canvasGroup.alpha = value;
        }
        #endregion

        #region Abstract Methods ...
        internal abstract void Present(Action onComplete);
        #endregion
    }
}
