// Stands in for Prime31's Google Play billing plugin: no billing service here, so purchases fail unless a test's own call pays the next one.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GooglePurchase { public string productId, type; }
	public class GoogleSkuInfo { public string productId, title, price; }
	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
	}
	public static class GoogleIAB
	{
		const string Unavailable = "Google Play billing is not available on this machine";
		static bool nextPurchasePaid;
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
		public static void payNextPurchase() => nextPurchasePaid = true;
		public static void init(string key) => GoogleIABManager.billingNotSupportedEvent?.Invoke(Unavailable);
		public static void setAutoVerifySignatures(bool verify) { }
		public static void queryInventory(string[] skus) => GoogleIABManager.queryInventoryFailedEvent?.Invoke(Unavailable);
		public static void purchaseProduct(string sku)
		{
			if (!nextPurchasePaid) { GoogleIABManager.purchaseFailedEvent?.Invoke(Unavailable, 3); return; }
			nextPurchasePaid = false;
			var purchase = new GooglePurchase { productId = sku, type = "inapp" };
			owned.Add(purchase);
			GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
		}
		public static void consumeProduct(string sku)
		{
			var purchase = owned.Find(p => p.productId == sku);
			if (purchase == null) { GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku); return; }
			owned.Remove(purchase);
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
		}
	}
}
