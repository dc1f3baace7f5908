/*
 * A one-shot request to consume a product. Execute subscribes to the consume success and failure
 * events, then asks Google IAB to consume the product. Whichever event arrives first reports true
 * or false to the callback, and Destroy then unsubscribes both handlers.
 */
using System;
using Prime31;

namespace BrataRen.Framework.Services.StoreSystem
{

    internal class Consume : IStoreRequest
    {

        private Action<bool> callback;
        private string productID;

        public Consume(string productID, Action<bool> consumeCallback)
        {
            this.productID = productID;
            callback = consumeCallback;
        }

        public void Execute()
        {
            // Subscribing happens before the call, so a result raised during consumeProduct is not
            // missed.
            GoogleIABManager.consumePurchaseSucceededEvent += onConsume;
            GoogleIABManager.consumePurchaseFailedEvent += onConsumeFailed;

            GoogleIAB.consumeProduct(productID);
        }

        public void Destroy()
        {
            GoogleIABManager.consumePurchaseSucceededEvent -= onConsume;
            GoogleIABManager.consumePurchaseFailedEvent -= onConsumeFailed;
        }

        /// <summary>
        /// The handler accepts any consume success, without checking that it matches productID.
        /// </summary>
        private void onConsume(GooglePurchase purchase)
        {
            callback(true);
            Destroy();
        }

        private void onConsumeFailed(string error)
        {
            UnityEngine.Debug.Log("Consume Request: Failed with error: " + error);
            callback(false);
            Destroy();
        }

    }

}
