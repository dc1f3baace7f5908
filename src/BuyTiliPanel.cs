/*
 * Menu that offers to refill Tili to its maximum for hard currency at 10 per missing point. It
 * shows the price when it appears and on every Tili change event while enabled. Confirming spends
 * the currency and adds the points, or opens the store when funds are short and IAP support is on.
 */
using System;
using TMPro;
using UnityEngine;
using BrataRen.Framework.Services;
using BrataRen.Bounzy;
using MenuSystem;

public class BuyTiliPanel:Menu
{
    public TextMeshProUGUI m_value;

    internal override void Present(Action onComplete)
    {
        onComplete();
    }

    public void OnEnable()
    {
        // Registered on enable and removed on disable, so the price only tracks changes while the
        // panel is active.
        yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_TiliChange, EV_TiliChange);
    }

    public void OnDisable()
    {
        yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_TiliChange, EV_TiliChange);
    }

    void EV_TiliChange()
    {
        int currTili = GameManager.Instance.GetTili();
        int maxTli = GameManager.Instance.GetMaxTili();
        if (currTili >= maxTli)
        {
            m_value.text = "0";
        }
        else
        {
            // Example: max 5 and current 2 leave 3 missing points, shown as 30.
            m_value.text = string.Empty + (maxTli - currTili) * 10;
        }
    }

    public void OnOkClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        int currTili = GameManager.Instance.GetTili();
        int maxTli = GameManager.Instance.GetMaxTili();
        // Popped before any check, so the panel closes whether the purchase succeeds, is
        // unnecessary or opens the store.
        _menuManager.Pop();
        if (currTili >= maxTli)
        {
            return;
        }
        int plusVal = maxTli - currTili;
        int price = plusVal * 10;
        if (PlayerUtils.GetGame().player.hardCurrency >= price)
        {
            PlayerUtils.SpendCurency(price, Currency.Hard);
            AnalyticsUtils.SendEconSpendEvent("buy_tili", "tili", 0, Currency.Hard, price);
            GameManager.Instance.ChangeTili(plusVal);
        }
        else if (ConstData.SUPORT_IAP)
        {
            // Reached only when hard currency is below the price; with IAP support off the click
            // just closes the panel.
            Main.GetInstance().menuManager.PresentMenu(MenuType.Store);
            AnalyticsUtils.SendUIEvent("diamond_store", "ingame_menu");
        }
    }

    public void OnCloseClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        AnalyticsUtils.SendUIEvent("close", "buy_tili_panel");
        _menuManager.Pop();
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
        EV_TiliChange();
    }
}
