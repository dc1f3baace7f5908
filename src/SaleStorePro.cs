/*
 * Minimal menu that completes its presentation at once and pops itself when closed.
 */
using System;
using MenuSystem;

public class SaleStorePro : Menu
{
    internal override void Present(Action onComplete)
    {
        if (onComplete != null)
        {
            onComplete();
        }
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
    }

    public void Onclose()
    {
        _menuManager.Pop();
    }
}
