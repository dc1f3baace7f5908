/*
 * Runs an in-game store menu that pauses the game while open, fetches products from the store
 * service the first time it appears, and builds one button per gold or diamond pack from store
 * data held in the context. IAP buttons go through storeProvider purchase callbacks that grant
 * hard currency, while other buttons trade hard currency for soft currency. The items array is
 * shared: PopulateStore replaces it, and the restore and purchase handlers match product ids
 * against it. isPaused and previousGameStatus tie pausing on appear to unpausing on close, which
 * restores the time scale, looping audio and the saved game status before the menu is popped.
 */
using BrataRen.Framework.Services.StoreSystem;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Context;
using BrataRen.Bounzy;
using Entitas;

public class StoreMenu : MenuSystem.Menu {
    /// <summary>
    /// Shape parsed by JsonUtility in OnIAPItemResult; status 200 means success, and any other
    /// value is cast to StoreError.
    /// </summary>
    private class PurchaseResult {
        public int status;
        public string iapid = string.Empty;
    }


    public Button StoreCloseButton;
    public TextMeshProUGUI TransactionInProgress;
    public TextMeshProUGUI AccessingStore;
    public GameObject Store;
    /// <summary>
    /// Replaced by PopulateStore with context data; until that runs, the purchase and restore
    /// handlers match against whatever array is assigned in the inspector.
    /// </summary>
    public StoreItem[] items;
    public RectTransform itemList;
    private IStore storeProvider;
    /// <summary>
    /// Set at the end of PopulateStore so that reopening the menu after a fetch does not rebuild
    /// the list.
    /// </summary>
    private bool isStorePopulated;
    /// <summary>
    /// Keeps TogglePause(true) from running twice, which would overwrite previousGameStatus with
    /// PAUSED.
    /// </summary>
    private bool isPaused;

    [Header("Connection Error Pop Up")]
    public GameObject ConnectionErrorPopUp;
    public Button ConnectionErrorCloseButton;
    public Button ConnectionErrorOkButton;

    public GameObject inforBar;
    public GameObject logo;

    public GameObject currencyContainer;

    /// <summary>
    /// Game status saved when the menu pauses and written back when it unpauses.
    /// </summary>
    GameStatus previousGameStatus;

    private void Start() {
        storeProvider = GameServices.GetStore();
        StoreCloseButton.onClick.AddListener(OnCloseStoreMenuButtonClicked);
    }

    /// <summary>
    /// Callback given to FetchProducts by OnMenuWillAppear; it hides the accessing overlay whether
    /// or not the fetch succeeded, and on failure shows the connection error popup instead of a
    /// list.
    /// </summary>
    private void OnFetchProducts(bool isSuccessful) {
        ToggleAccessingStore(false);
        if (isSuccessful) {
            Debug.Log("Fetch successful");
            // Restore is requested after population, so items already holds the context data when
            // OnRestorePurchases matches ids.
            PopulateStore();

            //get prev iap data
            storeProvider.RestorePurchases(OnRestorePurchases);
        } else {
            ConnectionErrorPopUp.SetActive(true);
        }
    }

    /// <summary>
    /// For each restored product, the first item with the same id grants its diamonds, sends
    /// analytics, marks the player as having bought and hides the banner; break moves on to the
    /// next product, so each product grants at most once.
    /// </summary>
    private void OnRestorePurchases(bool isSuccesful, Product[] products) {
        for (int i = 0; i < products.Length; i++) {
            for (int j = 0; j < items.Length; j++) {
                if (products[i].id == items[j].id) {
                    GameServices.GetAudioService().PlayEffect("purchasesuccessful");
                    PlayerUtils.EarnCurrency(items[j].diamonds, Currency.Hard, true);
                    AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, items[j].diamonds, null, null);
                    AnalyticsUtils.SendStoreFunnelEvent("success", "store_menu", items[j].id);
                    PlayerUtils.SetDidIAP(true,true);
                    GameServices.GetAdManager().HideBanner();
                    break;
                }
            }
        }
    }

    private void PopulateStore() {
        Debug.Log("Populating store");
        // Store data is read from the "game_context" entry and cast to a StoreItem array, which
        // replaces the current items.
        items = (StoreItem[])BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "store_data");

        Debug.Log("Items length: " + items);

        // Clears buttons left from an earlier population before new ones are made.
        for (int i = itemList.childCount - 1; i >= 0; i--) {
            UnityEngine.Object.DestroyObject(itemList.GetChild(i).gameObject);
        }

        Debug.Log("Store is populated with " + items.Length + " items");


        GameObject goldItem = Resources.Load<GameObject>("Store/StoreItem");
        GameObject iapItem = Resources.Load<GameObject>("Store/StoreItemIAP");
        Debug.Log("Did fetch products: " + GameServices.GetStore().didFetchProducts);

        for (int i = 0; i < GameServices.GetStore().products.Length; i++) {
            Debug.Log(GameServices.GetStore().products[i]);
        }



        for (int i = 0; i < items.Length; i++) {
            Debug.Log(items[i]);

            // Only GoldPack and DiamondPack entries get a button; skipped entries keep their slot,
            // so the index i given to Initialize is still the position in items.
            if (items[i].type != PackType.GoldPack && items[i].type != PackType.DiamondPack) {
                continue;
            }

            if (items[i].isIAP) {
                // An IAP item needs a fetched product with the same id; when none is found it is
                // logged and left out of the list.
                Product? product = GameServices.GetStore().GetProductWithID(items[i].id);

                if (product == null) {
                    OutLog.LogError("Requested item ID: " + items[i].id + " product is null");
                    continue;
                } else {
                    Debug.Log("Requested item ID: " + items[i].id + ": " + (product != null));

                    GameObject storeItem = GameObject.Instantiate(iapItem, itemList, false);
                    storeItem.SetActive(true);
                    // Scale is reset to one after parenting under itemList.
                    storeItem.GetComponent<RectTransform>().localScale = Vector2.one;
                    StoreItemButtonController buttonController = storeItem.GetComponent<StoreItemButtonController>();
                    buttonController.Initialize(items[i], OnClickBuyItem,i);
                }
            } else {

                GameObject storeItem = GameObject.Instantiate(goldItem, itemList, false);
                storeItem.SetActive(true);
                storeItem.GetComponent<RectTransform>().localScale = Vector2.one;
                StoreItemButtonController buttonController = storeItem.GetComponent<StoreItemButtonController>();
                buttonController.Initialize(items[i], OnClickBuyItem,i);
            }
        }
        isStorePopulated = true;
    }

    /// <summary>
    /// Every click is logged, then IAP items go to the store provider and the rest to BuyItem.
    /// </summary>
    private void OnClickBuyItem(StoreItem item) {

        AnalyticsUtils.SendStoreFunnelEvent("item_clicked", "store_menu", item.id);

        if (item.isIAP) {
            // In the Windows and macOS editors the in-progress overlay is not shown, so the store
            // stays usable while a purchase is pending.
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
                ToggleTransactionInProgress(true);
            }

            // The success lambda passes back the result of OnIAPItemPurchaseSuccess, which always
            // returns true; the failure lambda captures item.id for analytics.
            storeProvider.PurchaseProductWithID(item.id, product => { return OnIAPItemPurchaseSuccess(product); },
                storeError => { OnIAPItemPurchaseFail(storeError, item.id); });

        } else {
            BuyItem(item);
        }
    }

    /// <summary>
    /// Handles a JSON result such as {"status":200,"iapid":"x"} by building a Product with only its
    /// id set; a status like 3 is passed to the failure handler as (StoreError)3.
    /// </summary>
    private void OnIAPItemResult(string result) {
        PurchaseResult purchaseResult = JsonUtility.FromJson<PurchaseResult>(result);

        Product product;
        product = new Product();
        product.id = purchaseResult.iapid;

        if (purchaseResult.status == 200) {
            OnIAPItemPurchaseSuccess(product);
        } else {
            OnIAPItemPurchaseFail((StoreError)purchaseResult.status, purchaseResult.iapid);
        }
    }

    /// <summary>
    /// Unlike the restore handler, this loop does not break, so every item whose id matches grants
    /// its diamonds.
    /// </summary>
    private bool OnIAPItemPurchaseSuccess(Product product) {
        ToggleTransactionInProgress(false);
        GameManager.Instance.NoAd();
        for (int i = 0; i < items.Length; i++) {
            if (items[i].id == product.id) {
                GameServices.GetAudioService().PlayEffect("purchasesuccessful");
                PlayerUtils.EarnCurrency(items[i].diamonds, Currency.Hard, true);
                AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, items[i].diamonds, null, null);
                AnalyticsUtils.SendStoreFunnelEvent("success", "store_menu", items[i].id);

                PlayerUtils.SetDidIAP(true,true);

                // The first-purchase report is sent only while the "FirstPurchase" preference key
                // is absent.
                if (!PlayerPrefs.HasKey("FirstPurchase")) {
                    Dictionary<string, string> mta = new Dictionary<string, string>();
                    mta.Add("item", product.id);
                    mta.Add("level", PlayerUtils.GetCommanderLevel().ToString());
                    WelneViaSDKManager.instance.ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.PAY_lv, mta);
                }
            }
        }
        // SetDidIAP has just changed the flag, so the logo and info bar are refreshed.
        CheckForIAP();
        return true;
    }

    /// <summary>
    /// Any error hides the in-progress overlay and plays the failure sound; a cancellation is
    /// logged as "cancel", the other listed errors as "fail", and values outside the switch send no
    /// funnel event.
    /// </summary>
    private void OnIAPItemPurchaseFail(StoreError storeError, string itemID) {
        ToggleTransactionInProgress(false);

        switch (storeError) {
            case StoreError.PRODUCTS_NOT_FETCHED:
                AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.PRODUCT_NOT_AVAILABLE:
                AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.PURCHASE_CANCELLED:
                AnalyticsUtils.SendStoreFunnelEvent("cancel", "store_menu", itemID);
                break;
            case StoreError.ALREADY_OWNED:
                AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.STORE_ERROR:
                AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
        }

        GameServices.GetAudioService().PlayEffect("purchasefailed");

        // The error popup is shown for every error except a cancellation.
        ConnectionErrorPopUp.SetActive(storeError != StoreError.PURCHASE_CANCELLED);
    }

    private void BuyItem(StoreItem item) {
        Debug.Log("buyitem");

        // Soft currency is granted only when SpendCurency returns true: with price 10 and gold
        // 500, 10 hard is spent and 500 soft earned; otherwise nothing changes and no sound plays.
        if (PlayerUtils.SpendCurency(item.price, Currency.Hard)) {
            PlayerUtils.EarnCurrency(item.gold, Currency.Soft, true);
            AnalyticsUtils.SendEconEarnEvent("convert", 0, Currency.Soft, item.gold, null, null);
            AnalyticsUtils.SendEconSpendEvent("convert", "diamond", 0, Currency.Hard, item.price);

            GameServices.GetAudioService().PlayEffect("purchasesuccessful");
        }
    }

    private void OnCloseStoreMenuButtonClicked() {
        GameServices.GetAudioService().PlayEffect("uitap");
        AnalyticsUtils.SendUIEvent("close", "store_menu");

        // Unpausing before Pop restores time scale, audio and game status while this menu is still
        // on the stack.
        if (isPaused == true) {
            TogglePause(false);
        }

        _menuManager.Pop();
    }

    /// <summary>
    /// Closes the popup and then the whole store menu, not just the popup.
    /// </summary>
    private void OnCloseConnectionErrorMenuButtonClicked() {
        ConnectionErrorPopUp.SetActive(false);
        if (isPaused == true) {
            TogglePause(false);
        }
        _menuManager.Pop();
    }

    /// <summary>
    /// Both overlays hide the close button, the list and the currency display; since they share
    /// these objects, turning one overlay off shows them again even if the other is still on.
    /// </summary>
    private void ToggleTransactionInProgress(bool value) {
        TransactionInProgress.gameObject.SetActive(value);
        StoreCloseButton.gameObject.SetActive(!value);
        Store.SetActive(!value);
        currencyContainer.SetActive(!value);
    }

    private void ToggleAccessingStore(bool value) {
        AccessingStore.gameObject.SetActive(value);
        StoreCloseButton.gameObject.SetActive(!value);
        Store.SetActive(!value);
        currencyContainer.SetActive(!value);
    }


    internal override void Present(Action onComplete) {
        onComplete();
    }

    /// <summary>
    /// The close listener comes from Start and the two error listeners from OnMenuWillAppear, so
    /// all three are removed here.
    /// </summary>
    private void OnDestroy() {
        StoreCloseButton.onClick.RemoveListener(OnCloseStoreMenuButtonClicked);
        ConnectionErrorCloseButton.onClick.RemoveListener(OnCloseConnectionErrorMenuButtonClicked);
        ConnectionErrorOkButton.onClick.RemoveListener(OnCloseConnectionErrorMenuButtonClicked);
    }

    /// <summary>
    /// storeProvider is checked again because this may run before Start has set it; after that the
    /// list is either built from fetched products or a fetch is started behind the accessing
    /// overlay.
    /// </summary>
    internal override void OnMenuWillAppear() {
        base.OnMenuWillAppear();
        CheckForIAP();

        if (!isPaused) {
            TogglePause(true);
        }

        if (storeProvider == null) {
            storeProvider = GameServices.GetStore();
        }


        if (storeProvider.didFetchProducts) {
            Debug.Log("Already fetched, populating the store");
            if (!isStorePopulated) {
                PopulateStore();
            }
        } else {
            Debug.Log("Did not fetch, requesting");
            //fetch products
            storeProvider.FetchProducts(OnFetchProducts);

            ToggleAccessingStore(true);
        }

        // Listeners are cleared before being added so that repeated appearances do not stack
        // handlers and pop the menu more than once.
        ConnectionErrorCloseButton.onClick.RemoveAllListeners();
        ConnectionErrorCloseButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);

        ConnectionErrorOkButton.onClick.RemoveAllListeners();
        ConnectionErrorOkButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);

    }

    /// <summary>
    /// The logo is shown once the player has made a purchase, and the info bar otherwise.
    /// </summary>
    private void CheckForIAP() {
        if (PlayerUtils.DidIAP() == true) {
            logo.SetActive(true);
            inforBar.SetActive(false);
        } else {
            logo.SetActive(false);
            inforBar.SetActive(true);
        }
    }

    internal override void OnMenuWillDisappear() {
        base.OnMenuWillDisappear();
    }

    /// <summary>
    /// Pausing sets timeScale to 0 and saves the game status when a game pool with a status exists;
    /// the null checks let the store open when there is no game.
    /// </summary>
    private void TogglePause(bool value) {
        if (value == true) {
            GameServices.GetAudioService().PauseLoopingSounds();
            Time.timeScale = 0f;
            isPaused = true;
            if (Pools.sharedInstance != null && Pools.sharedInstance.game != null && Pools.sharedInstance.game.hasGameStatus) {
                previousGameStatus = Pools.sharedInstance.game.gameStatus.value;
                Pools.sharedInstance.game.gameStatus.value = GameStatus.PAUSED;
            }
        } else {
            Time.timeScale = 1f;
            isPaused = false;
            GameServices.GetAudioService().UnpauseLoopingSounds();
            if (Pools.sharedInstance != null && Pools.sharedInstance.game != null && Pools.sharedInstance.game.hasGameStatus) {
                Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
            }

        }
    }

    /// <summary>
    /// Back closes the error popup if it is open, which also pops the store, and otherwise closes
    /// the store directly.
    /// </summary>
    internal override void OnBackButtonClicked() {
        base.OnBackButtonClicked();
        if (ConnectionErrorPopUp.activeSelf == true) {
            OnCloseConnectionErrorMenuButtonClicked();
        } else {
            OnCloseStoreMenuButtonClicked();
        }
    }
}
