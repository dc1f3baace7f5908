/*
 * Bridges the game to the Android activity for ads, purchases and event reporting, keeping one
 * static instance that other code reaches as WelneViaSDKManager.instance. Awake caches the
 * activity first, then sets up event reporting, which needs that activity for the device id. Ad
 * and purchase requests store their callbacks and call into the activity. Results come back later
 * through ShowVideoAdResult, PurchaseSucceed and PurchaseFailed, each clearing its callback before
 * invoking it, so one request gets at most one answer. Off Android the Java calls are skipped.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services.StoreSystem;
using UnityEngine;

public class WelneViaSDKManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the most recently awakened component replaces any earlier one, and the
    /// field stays null until one has awoken.
    /// </summary>
    public static WelneViaSDKManager instance;
    private Product product;
    private Func<Product, bool> confirmCallback;
    private Action<StoreError> failureCallback;

    private AndroidJavaClass unityJC;
    /// <summary>
    /// Assigned only on Android; every method here that calls into it checks the platform first.
    /// </summary>
    private AndroidJavaObject currentActivity;

    /// <summary>
    /// Pending rewarded-video callback, consumed once by ShowVideoAdResult.
    /// </summary>
    private Action<bool> adCallback;

    private WelneViaMTAManager mtaManager;

    void Awake()
    {
        instance = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            unityJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = unityJC.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // Runs after currentActivity is set, because InitMTA reads the id from the activity.
        InitMTA();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public string GetMid()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return currentActivity.Call<String>("GetMid");
        }
        // Outside Android the Unity device identifier is returned instead.
        return SystemInfo.deviceUniqueIdentifier;
    }

    void InitMTA()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string mid = GetMid();
            mtaManager = new WelneViaMTAManager(mid);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("mid", mtaManager.mid);
            dict.Add("timestamp", DateTime.Now.ToString());
            // Reports event1 at startup with the id and the local time.
            ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE.event1, dict);
        }
    }

    public void ReportCustomKVEvent(WelneViaMTAManager.MTA_EVENT_TYPE _event, Dictionary<string, string> dict = null)
    {
        // The manager exists only after InitMTA has run on Android; without it the call does
        // nothing.
        if (Application.platform == RuntimePlatform.Android && mtaManager != null)
        {
            Debug.Log("ReportCustomKVEvent:" + _event.ToString());
            using (AndroidJavaObject props = WelneViaMTAManager.DictToJavaProperties(dict))
                currentActivity.Call("trackCustomKVEvent", new object[2] { _event.ToString(), props });
        }
    }

    public void TestPay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            currentActivity.Call("PurchaseItem", new object[4]{"bounzy test", "48256", "Bounzy Test01", "0.1"});
        }
    }

    public void ShowInterAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            currentActivity.Call("showInterAd");
        }
    }

    public void ShowVideoAd(Action<bool> _callback = null)
    {
        OutLog.LogError("====>>BaiduSDK ShowVideoAd");
        if (Application.platform == RuntimePlatform.Android)
        {

            // Stored only on Android, replacing any pending callback; on other platforms the
            // callback is never invoked.
            adCallback = _callback;
            currentActivity.Call("getVideoView");
        }
    }

    public void ShowADBanner()
    {
    }

    public bool IsVideoReady()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return currentActivity.Call<bool>("isAd_videoReady");
        }
        return false;
    }

    public void ShowVideoAdResult(string _status)
    {
        if (adCallback != null)
        {
            // Only the status "1" counts as watched, and any other string gives false; clearing
            // first makes a repeated result a no-op.
            Action<bool> cb = adCallback;
            adCallback = null;
            cb(_status.Equals("1"));
        }
    }

    public void PurchaseItem(Product _product, Func<Product, bool> _confirmCallback, Action<StoreError> _failureCallback)
    {
        // Product and both callbacks are kept for the asynchronous result handlers; a second
        // purchase before the first answers replaces them.
        this.product = _product;
        this.confirmCallback = _confirmCallback;
        this.failureCallback = _failureCallback;
        OutLog.LogError("====>>Purchase to Android:" + product.id);
        string uid = GameServices.GetUserService().GetUserID();
        string itemId = product.id;
        string itemDesc = string.Empty;
        // The description lists only non-zero rewards: reward 50 and rewardGold 200 give "<diamond
        // label>:50,<gold label>:200", and with both at zero it stays empty.
        if (product.reward > 0)
        {
            itemDesc += string.Format("{0}:{1}", I2.Loc.ScriptLocalization.Get("key_StorePopupDiamond"), product.reward);
        }
        if (product.rewardGold > 0)
        {
            if (itemDesc.Length > 0)
            {
                itemDesc += ",";
            }
            itemDesc += string.Format("{0}:{1}", I2.Loc.ScriptLocalization.Get("key_StorePopupGold"), product.rewardGold);
        }
        string itemPrice = product.defaultPrice.ToString();
        // Debug mode replaces the real price string with "0.1".
        if (GameManager.Instance.DebugModel)
        {
            itemPrice = "0.1";
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            currentActivity.Call("PurchaseItem", new object[4]{uid ,itemId , itemDesc , itemPrice});
        }
    }

    public void PurchaseSucceed(string msg)
    {
        OutLog.LogError("====>>Purchase succeed:" + msg);
        var t = JsonUtility.FromJson<PurchaseCallback>(msg);
        if (t != null)
        {
            // The original price is used when present, otherwise bd_order_price; the value is only
            // logged.
            float price = string.IsNullOrEmpty(t.bd_order_price_original) ? float.Parse(t.bd_order_price) : float.Parse(t.bd_order_price_original);
            OutLog.LogError("====>>Purchase succeed info:" + price + " - " + product.reward);
        }
        if (this.confirmCallback != null)
        {
            Func<Product, bool> cb = this.confirmCallback;
            this.confirmCallback = null;
            // The bool returned by the callback is not used here.
            cb(product);
        }
    }

    public void PurchaseFailed(string msg)
    {
        OutLog.LogError("====>>Purchase failed:" + msg);
        if (this.failureCallback != null)
        {
            Action<StoreError> cb = this.failureCallback;
            failureCallback = null;
            // TryParse sets code to 0 when msg is not a number, so "abc" reaches the final
            // STORE_ERROR branch, while "3014" maps to PURCHASE_CANCELLED.
            int code = -100;
            int.TryParse(msg, out code);
            if (code == -100)
            {
                cb(StoreError.STORE_ERROR);
                return;
            }
            if (code == 3014 || code == 3012)//取消支付
            {
                cb(StoreError.PURCHASE_CANCELLED);
            }
            else//支付失败
            {
                cb(StoreError.STORE_ERROR);
            }
        }
    }

    /// <summary>
    /// 百度支付回调
    /// </summary>
    public class PurchaseCallback
    {
        /// <summary>
        /// JsonUtility in PurchaseSucceed fills these fields from JSON keys with the same names.
        /// </summary>
        public string bd_order_pay_channel;
        public string bd_order_price;
        public string bd_order_price_original;
    }
}
