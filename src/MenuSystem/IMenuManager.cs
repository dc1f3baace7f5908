/*
 * Stack-like menu navigation: present a menu by type, pop one menu or pop back to the root, and
 * handle the back button, which returns a bool.
 */
namespace MenuSystem {
    public interface IMenuManager {
        Menu rootMenu { get; }

        Menu activeMenu { get; }

        bool isPresenting { get; }

        void Pop();

        void PopToRoot();

        Menu PresentMenu( MenuType type );

        bool HandleBackButton();
    }
}
