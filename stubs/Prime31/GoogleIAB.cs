// Stands in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): purchases come back unpaid unless a test sets StandIns.Billing.Paid.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIns;

namespace Prime31
{
	/// <summary>
	/// Only productId and purchaseState here; the plug-in's GooglePurchase also carries store data
	/// such as the order id, purchase time and purchase token, which this stub never fills.
	/// </summary>
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded
		}

		public string productId { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
	}

	/// <summary>
	/// Only productId here; the plug-in's GoogleSkuInfo also holds the store listing's title,
	/// description and price, so queryInventory reports none of them.
	/// </summary>
	public class GoogleSkuInfo
	{
		public string productId { get; set; }
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void PurchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
		internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void ConsumeSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
		internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
		internal static void QuerySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
	}

	public static class GoogleIAB
	{
		// The products bought and not yet consumed.
		private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		// Answers on a later frame, as the store's activity does: paid only when a test switched billing to paid.
		public static void purchaseProduct(string sku)
		{
			NextFrame.Run(() =>
			{
				if (!Billing.Paid)
				{
					GoogleIABManager.PurchaseFailed("payment not made", 6);
					return;
				}
				var purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
				owned.Add(purchase);
				GoogleIABManager.PurchaseSucceeded(purchase);
			});
		}

		public static void consumeProduct(string sku)
		{
			NextFrame.Run(() =>
			{
				GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
				if (purchase == null)
				{
					GoogleIABManager.ConsumeFailed("item not owned: " + sku);
					return;
				}
				owned.Remove(purchase);
				GoogleIABManager.ConsumeSucceeded(purchase);
			});
		}

		public static void queryInventory(string[] skus)
		{
			NextFrame.Run(() =>
			{
				List<GooglePurchase> purchases = owned.Where(p => skus.Contains(p.productId)).ToList();
				List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s }).ToList();
				GoogleIABManager.QuerySucceeded(purchases, infos);
			});
		}
	}
}
