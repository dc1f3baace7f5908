/*
 * Menu for a one-time sale bundle that shows either a buy view or an already-owned view. Buy swaps
 * the content for a waiting view while the store purchase runs, and the success or failure
 * callback refreshes the panel. Success grants the bundle's diamonds and gold and records the sale
 * as bought; failure logs a funnel event and shows a connection error popup unless the player
 * cancelled. Closing that popup also closes the menu.
 */
using System;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.StoreSystem;
using BrataRen.Framework.Services;
using UnityEngine.UI.Extensions;

public class SaleStore : Menu
{
    public GameObject m_store;
    public GameObject m_have;
    public GameObject m_wait;
    public GameObject m_container;
    public GameObject ConnectionErrorPopUp;
    public Button ConnectionErrorCloseButton;
    public Button ConnectionErrorOkButton;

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
        freshPanel();

        ConnectionErrorPopUp.SetActive(false);
        // Listeners are cleared first so repeated appearances don't stack duplicate handlers.
        ConnectionErrorCloseButton.onClick.RemoveAllListeners();
        ConnectionErrorCloseButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);
       
        ConnectionErrorOkButton.onClick.RemoveAllListeners();
        ConnectionErrorOkButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);

        // Cleared each time the menu appears.
        GameManager.Instance.FirstShowBuySale = false;
    }

    void OnCloseConnectionErrorMenuButtonClicked()
    {
        ConnectionErrorPopUp.SetActive(false);
        _menuManager.Pop();
    }

    private void freshPanel()
    {
        // Resets the waiting state and shows the store or owned view from the saved purchase flag.
        bool _b = GameManager.Instance.HaveBuySale();
        m_container.SetActive(true);
        m_wait.SetActive(false);
        m_store.SetActive(!_b);
        m_have.SetActive(_b);
    }

    public void OnCloseClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        AnalyticsUtils.SendUIEvent("close", "sale_store");
        _menuManager.Pop();
    }

    public void Buy()
    {
        // Content is hidden while waiting, so a second Buy can't be pressed until a callback calls
        // freshPanel.
        m_container.SetActive(false);
        m_wait.SetActive(true);
        GameServices.GetStore().PurchaseProductWithID(StoreFactory.SaleItemId, OnIAPItemPurchaseSuccess, OnIAPItemPurchaseFail);
    }


    private void OnIAPItemPurchaseFail(StoreError storeError)
    {
        Debug.Log("OnIAPItemPurchaseFail:" + storeError);
        // Cancellation logs "cancel"; the four error cases listed log "fail"; any other error
        // value logs nothing but still refreshes below.
        switch (storeError)
        {
            case StoreError.PRODUCTS_NOT_FETCHED:
                {
                    AnalyticsUtils.SendStoreFunnelEvent("fail", "sale_store", StoreFactory.SaleItemId);
                    break;
                }
            case StoreError.PRODUCT_NOT_AVAILABLE:
                {
                    AnalyticsUtils.SendStoreFunnelEvent("fail", "sale_store", StoreFactory.SaleItemId);
                    break;
                }
            case StoreError.PURCHASE_CANCELLED:
                {
                    AnalyticsUtils.SendStoreFunnelEvent("cancel", "sale_store", StoreFactory.SaleItemId);
                    break;
                }
            case StoreError.ALREADY_OWNED:
                {
                    AnalyticsUtils.SendStoreFunnelEvent("fail", "sale_store", StoreFactory.SaleItemId);
                    break;
                }
            case StoreError.STORE_ERROR:
                {
                    AnalyticsUtils.SendStoreFunnelEvent("fail", "sale_store", StoreFactory.SaleItemId);
                    break;
                }
        }
        freshPanel();
        GameServices.GetAudioService().PlayEffect("purchasefailed");
        // Shown for every failure except a user cancellation.
        ConnectionErrorPopUp.SetActive(!(storeError == StoreError.PURCHASE_CANCELLED));
    }

    private bool OnIAPItemPurchaseSuccess(Product product)
    {
        // Rewards are granted only for the sale item's id.
        if (StoreFactory.SaleItemId.Equals(product.id))
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            // Diamonds go to hard currency and gold to soft currency.
            PlayerUtils.EarnCurrency(StoreFactory.SaleItem.diamonds, Currency.Hard, true);
            PlayerUtils.EarnCurrency(StoreFactory.SaleItem.gold, Currency.Soft, true);
            GameManager.Instance.SaleBuySucced();
            freshPanel();
        }
        // Returns true whether or not the id matched.
        return true;
    }
}
