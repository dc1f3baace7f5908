/*
 * Store whose products come from StoreConfig and whose purchases go through the game's billing
 * path, WelneViaSDKManager.PurchaseItem, which calls back with the bought product or an error.
 * That billing path sells consumables only and keeps no list of owned items, so a restore finds
 * nothing to give back.
 */
using System;
using UnityEngine;

namespace BrataRen.Framework.Services.StoreSystem
{
    public class MockStoreProvider : IStore
    {
        private StoreConfig config;
        private StoreInfo storeInfo;

        public MockStoreProvider(StoreConfig config)
        {
            this.config = config;
        }

        public void Awake()
        {
        }

        public void Start()
        {
            FetchProducts(delegate { });
        }

        public void Destroy()
        {
        }

        public bool didFetchProducts
        {
            get { return storeInfo != null; }
        }

        public Product[] products
        {
            get { return storeInfo != null ? storeInfo.products : new Product[0]; }
        }

        public Product? GetProductWithID(string id)
        {
            Product[] all = products;
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].id == id)
                {
                    return all[i];
                }
            }
            return null;
        }

        public void FetchProducts(Action<bool> done)
        {
            storeInfo = config.LoadStoreInfo();
            Debug.Log("[MockStoreProvider] Fetched " + storeInfo.products.Length + " products");
            done(true);
        }

        public void RestorePurchases(Action<bool, Product[]> done)
        {
            done(true, new Product[0]);
        }

        public void PurchaseProductWithID(string id, Func<Product, bool> onSuccess, Action<StoreError> onFail)
        {
            if (!didFetchProducts)
            {
                onFail(StoreError.PRODUCTS_NOT_FETCHED);
                return;
            }
            Product? product = GetProductWithID(id);
            if (product == null)
            {
                onFail(StoreError.PRODUCT_NOT_AVAILABLE);
                return;
            }
            if (WelneViaSDKManager.instance == null)
            {
                onFail(StoreError.STORE_ERROR);
                return;
            }
            WelneViaSDKManager.instance.PurchaseItem(product.Value, onSuccess, onFail);
        }
    }
}
