/*
 * The in-app store: fetches the products on sale, finds one by id, buys one and restores what the
 * player already owns. A purchase reports the bought Product to onSuccess or a StoreError to
 * onFail.
 */
using System;

namespace BrataRen.Framework.Services.StoreSystem
{
    public interface IStore : IProvider
    {
        bool didFetchProducts { get; }

        Product[] products { get; }

        Product? GetProductWithID(string id);

        void FetchProducts(Action<bool> done);

        void RestorePurchases(Action<bool, Product[]> done);

        void PurchaseProductWithID(string id, Func<Product, bool> onSuccess, Action<StoreError> onFail);
    }
}
