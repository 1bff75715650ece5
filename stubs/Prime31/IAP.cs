// Stand-in for Prime31's cross-platform IAP: answers from a store catalogue the host sets; a purchase is answered, never paid,
// once the store's dialog has been up a moment.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class IAPProduct {
		public string productId;
		public string price;
		public string currencyCode;
	}

	public static class IAP {
		internal static List<IAPProduct> catalogue = new List<IAPProduct>();
		internal static HashSet<string> paid = new HashSet<string>();

		// Host: the products and prices of the store console.
		public static void SetCatalogue(List<IAPProduct> products) {
			catalogue = new List<IAPProduct>(products);
			Console.WriteLine("[IAP] catalogue: " + catalogue.Count + " products");
		}

		// Test only: the store will report this product as bought by this account (answered by restore).
		public static void MarkPaidForTest(string productId) {
			paid.Add(productId);
			Console.WriteLine("[IAP] marked paid for test: " + productId);
		}

		public static void init(string androidPublicKey) {
			Console.WriteLine("[IAP] init");
		}

		// The game ships for Android, so the Android SKUs are the ones asked for.
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
			List<IAPProduct> found = catalogue.FindAll(p => Array.IndexOf(androidSkus, p.productId) >= 0);
			Console.WriteLine("[IAP] requestProductData: " + found.Count + " of " + androidSkus.Length + " products");
			completionHandler(found);
		}

		// Seconds of real time the store's purchase dialog stays up before it answers.
		public const float answerTime = 2f;

		static StoreDialog dialog;

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) {
			Console.WriteLine("[IAP] purchase " + productId + ": the store's dialog is up");
			if (dialog == null) {
				GameObject go = new GameObject("IAPStoreDialog");
				UnityEngine.Object.DontDestroyOnLoad(go);
				dialog = go.AddComponent<StoreDialog>();
			}
			dialog.StartCoroutine(Answer(productId, completionHandler));
		}

		static IEnumerator Answer(string productId, Action<bool, string> completionHandler) {
			yield return new WaitForSecondsRealtime(answerTime);
			Console.WriteLine("[IAP] purchase " + productId + ": not completed");
			completionHandler(false, "purchase not completed");
		}

		internal class StoreDialog : MonoBehaviour {
		}
	}
}
