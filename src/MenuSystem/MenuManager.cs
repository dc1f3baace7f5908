using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MenuSystem {

    /// <summary>
    /// This class is the central manager for all menu presentation handling.
    /// It keeps track of present menus and their respective state.
    /// It links the visited menus to create a breadcrumb effect.
    /// </summary>
    public class MenuManager : MonoBehaviour, IMenuManager {

        #region Menu Navigation
        /// <summary>
        /// The menu that this manager will first show upon start, this is a way
        /// to specify the root (main) menu to be presented to the user.
        /// </summary>
        public Menu rootMenu { get { return _rootMenu; } private set { _rootMenu = value; } }
        [SerializeField]
        private Menu _rootMenu;

        /// <summary>
        /// The menu that is currently active. A menu becomes active as soon as it 
        /// is presented starting at the root menu. Setting this value will insert 
        /// the specified menu in the linked list hierarchy and switch any
        /// references accordingly.
        /// </summary>
        public Menu activeMenu { get; private set; }
        #endregion

        #region Menu Step-by-step Presentation ...
        /// <summary>
        /// The menu dictionary that helps find a menu by enumeration type.
        /// </summary>
        private Dictionary<MenuType, Menu> _menus = new Dictionary<MenuType, Menu>();

        /// <summary>
        /// Initializes all child menus and registers them by their type.
        /// </summary>
        private void InitMenus() {
            // get all menus
            IList<Menu> allMenus = GetAllMenus();
            // initialize them
            foreach (Menu iterMenu in allMenus) {
                iterMenu.Init(this);
                // the menu list
                _menus[iterMenu.type] = iterMenu;
            }
        }
        #endregion

        #region Public Navigation methods
        /// <summary>
        /// Indicates whether or not a presentation animation is ongoing.
        /// </summary>
        public bool isPresenting { get; private set; }
        #endregion

        #region Pop and PopToRoot methods
        /// <summary>
        /// Discard the current menu and return to the previous one that is 
        /// saved in the linked list.
        /// </summary>
        public void Pop() {
            if (activeMenu.presentingMenu == null) {
                return;
            }

            Menu newMenu = activeMenu.presentingMenu;
            // link parent as prev menu
            activeMenu.presentingMenu = null;

            Menu oldMenu = activeMenu;
            activeMenu = newMenu;

            ToggleMenus(oldMenu, newMenu, true);
            // unlink prev menu once the parent has seen what it returns from
            newMenu.presentedMenu = null;
        }

        public void PopToRoot() {
            // The root (entrance) menu is shown once; the menu it presented is where navigation starts.
            Menu root = rootMenu.presentedMenu ?? rootMenu;
            if (activeMenu != root) {
                // A presentation still waiting for its frame is popped here: it must not show afterwards.
                StopAllCoroutines();
                isPresenting = false;
            }
            while (activeMenu != root && activeMenu.presentingMenu != null) {
                Pop();
            }
        }
        #endregion

        #region Present methods
        /// <summary>
        /// Present the specified menu type, make sure this menu was specified on the 
        /// menu cache before attempting to present menus using this method.
        /// </summary>
        /// <returns>The menu.</returns>
        /// <param name="type">The type of menu to present.</param>
        public Menu PresentMenu(MenuType type) {
            Menu requestedMenu;
            _menus.TryGetValue(type, out requestedMenu);
            Menu presentingMenu = activeMenu;

            if (requestedMenu == null) {
                return null;
            }
            // launching same menu
            if (requestedMenu == activeMenu) {
                return null;
            }

            if (presentingMenu != null) {
                presentingMenu.presentedMenu = requestedMenu;
            }
            // link the new childmenu
            requestedMenu.presentingMenu = activeMenu;

            activeMenu = requestedMenu;
            isPresenting = true;

            StartCoroutine(PerformAfterFrame(1, () => {
                ToggleMenus(presentingMenu, requestedMenu, false, () => isPresenting = false);
            }));

            return requestedMenu;
        }

        private IEnumerator PerformAfterFrame(int count, Action work) {
            for (var i = 0; i < count; i++) { yield return null; }
            work();
        }
        #endregion

        #region Core Methods
        public bool HandleBackButton() {
            if (isPresenting) {
                return false;
            }

            return activeMenu.HandleBackButton();
        }

        /// <summary>
        /// Return a list with all Menu instances that are childs of this menu manager.
        /// </summary>
        private IList<Menu> GetAllMenus() {
            return transform.GetComponentsInChildren<Menu>(true);
        }

        private void Awake() {
            InitMenus();
            PresentMenu(this.rootMenu.type);
        }

        private void ToggleMenus(Menu presentingMenu, Menu requestedMenu, bool isPop, Action completion=null) {
            if (presentingMenu != null) {
                presentingMenu.OnMenuWillDisappear();
            }
            requestedMenu.OnMenuWillAppear();

            Action presentAction = () => {
                if (presentingMenu != null) {
                    presentingMenu.OnMenuDidDisappear();
                }
                requestedMenu.OnMenuDidAppear();
            };

            if (isPop) {
                presentAction.Invoke();
            } else {
                requestedMenu.Present(() => {
                    presentAction.Invoke();
                    if (completion != null) {
                        completion.Invoke();
                    }
                });
            }
        }
        #endregion
    }
}
