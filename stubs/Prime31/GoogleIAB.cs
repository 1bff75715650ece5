// Stand-in for Prime31's Google Play billing (GoogleIAB): the inventory holds only purchases a test marked paid.
using System;
using System.Collections.Generic;

namespace Prime31 {
	public class GooglePurchase {
		public string productId;

		public override string ToString() {
			return "<GooglePurchase> productId: " + productId;
		}
	}

	public class GoogleSkuInfo {
		public string productId;
		public string price;

		public override string ToString() {
			return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
		}
	}

	public class GoogleIABManager {
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(purchases, skus);
		}
	}

	public class GoogleIAB {
		/// <summary>
		/// Answered at once from IAP's catalogue, not from Google Play; a SKU appears only if it is
		/// catalogued, and is owned only if it is marked paid.
		/// </summary>
		public static void queryInventory(string[] skus) {
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (IAPProduct p in IAP.catalogue) {
				if (Array.IndexOf(skus, p.productId) < 0)
					continue;
				infos.Add(new GoogleSkuInfo { productId = p.productId, price = p.price });
				if (IAP.paid.Contains(p.productId))
					purchases.Add(new GooglePurchase { productId = p.productId });
			}
			Console.WriteLine("[IAP] queryInventory: " + purchases.Count + " purchases, " + infos.Count + " skus");
			GoogleIABManager.queryInventorySucceeded(purchases, infos);
		}
	}
}
