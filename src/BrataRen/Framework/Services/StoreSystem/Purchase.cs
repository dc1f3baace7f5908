/*
 * Starts a Google IAB purchase for one product. A success passes the GooglePurchase on. A failure
 * is converted to a StoreError from the response code. The handlers do not unsubscribe themselves:
 * they stay attached, and keep reacting to later purchase events, until the owner calls Destroy.
 */
using Prime31;
using System;
using UnityEngine;

namespace BrataRen.Framework.Services.StoreSystem
{

    internal class Purchase : IStoreRequest
    {

        private Action<GooglePurchase> _successCallback;
        private Action<StoreError> _failureCallback;

        private Product _product;

        public Purchase(Product product, Action<GooglePurchase> successCallback, Action<StoreError> failureCallback)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;

            _product = product;
        }

        public void Execute()
        {
            GoogleIABManager.purchaseSucceededEvent += onSuccess;
            GoogleIABManager.purchaseFailedEvent += onFail;

            GoogleIAB.purchaseProduct(_product.id);
        }

        public void Destroy()
        {
            GoogleIABManager.purchaseSucceededEvent -= onSuccess;
            GoogleIABManager.purchaseFailedEvent -= onFail;
        }

        /// <summary>
        /// Any purchase success is forwarded; it is not checked against _product.id.
        /// </summary>
        private void onSuccess(GooglePurchase purchase)
        {
            Debug.Log("Purchase Request: Success: " + _product.id);
            if (_successCallback != null)
            {
                _successCallback(purchase);
            }
        }
        private void onFail(string error, int response)
        {
            Debug.Log("Purchase Request: Failed: " + error + ", Response: " + response);

            // Without a failure callback, the failure is only logged.
            if(_failureCallback != null)
            {
                // Response -1005 is reported as a cancellation and 7 as already owned; every other
                // code becomes STORE_ERROR.
                if (response == (-1005))
                {
                    _failureCallback(StoreError.PURCHASE_CANCELLED);
                }
                else if (response == 7)
                {
                    _failureCallback(StoreError.ALREADY_OWNED);
                }
                else
                {
                    _failureCallback(StoreError.STORE_ERROR);
                }
            }
        }

    }

}
