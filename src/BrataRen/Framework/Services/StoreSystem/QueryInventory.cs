/*
 * Queries Google IAB for a set of product IDs. On success, owned purchases whose product appears
 * among the returned SKUs go to restoreCallback, and the full SKU list then goes to
 * completionCallback. On failure, the error is logged and failureCallback runs. Callbacks are
 * public fields and may be null. The handlers stay subscribed until Destroy is called.
 */
using Prime31;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.StoreSystem
{

    internal class QueryInventory : IStoreRequest
    {

        public Action failureCallback;
        public Action<GoogleSkuInfo[]> completionCallback;
        public Action<GooglePurchase[]> restoreCallback;

        private string[] _productIDs;

        public QueryInventory(string[] productIDs, Action<GoogleSkuInfo[]> completionCallback, Action<GooglePurchase[]> restoreCallback, Action failureCallback)
        {
            this.completionCallback = completionCallback;
            this.restoreCallback = restoreCallback;
            this.failureCallback = failureCallback;

            _productIDs = productIDs;
        }
        public void Execute()
        {
            GoogleIABManager.queryInventorySucceededEvent += OnQuerySuccess;
            GoogleIABManager.queryInventoryFailedEvent += OnQueryFail;

            GoogleIAB.queryInventory(_productIDs);
        }
        public void Destroy()
        {
            GoogleIABManager.queryInventorySucceededEvent -= OnQuerySuccess;
            GoogleIABManager.queryInventoryFailedEvent -= OnQueryFail;
        }

        /// <summary>
        /// Purchases A and B, both purchased, with SKUs A and C give a restore list of [A]. If SKU
        /// ids repeated, a purchase would be added once per match.
        /// </summary>
        private void OnQuerySuccess(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            List<GooglePurchase> restoreList = new List<GooglePurchase>();
            foreach (GooglePurchase p in purchases)
            {
                // Purchases in any state other than Purchased are never restored.
                if (p.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                {
                    foreach (GoogleSkuInfo sku in skus)
                    {
                        if (p.productId == sku.productId)
                        {
                            restoreList.Add(p);
                        }
                    }
                }
            }
            // restoreCallback is skipped when nothing qualifies, and it always runs before
            // completionCallback.
            if (restoreList.Count > 0 && restoreCallback != null)
            {
                restoreCallback(restoreList.ToArray());
            }
            // Runs on every success, even with an empty SKU list.
            if (completionCallback != null)
            {
                completionCallback(skus.ToArray());
            }
        }

        private void OnQueryFail(string error)
        {
            Debug.Log("Query Inventory Request : Store query failed with error: " + error);
            if (failureCallback != null)
            {
                failureCallback();
            }
        }

    }

}
