// Stand-in for Unity Analytics (UnityEngine.Analytics): events and transactions are recorded and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public static class Analytics {
		// Test only: every event sent, in order (a transaction as "Transaction").
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> RecordedForTest = new List<KeyValuePair<string, IDictionary<string, object>>>();

		/// <summary>
		/// This stub only records and prints the event and returns nothing, while Unity's
		/// CustomEvent sends it and returns an AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			RecordedForTest.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			List<string> parts = new List<string>();
			if (eventData != null)
				foreach (KeyValuePair<string, object> e in eventData)
					parts.Add(e.Key + "=" + e.Value);
			Console.WriteLine("[Analytics] " + customEventName + " {" + string.Join(", ", parts) + "}");
		}

		public static void Transaction(string productId, decimal amount, string currency) {
			Dictionary<string, object> data = new Dictionary<string, object> { { "productId", productId }, { "amount", amount }, { "currency", currency } };
			RecordedForTest.Add(new KeyValuePair<string, IDictionary<string, object>>("Transaction", data));
			Console.WriteLine("[Analytics] transaction " + productId + " " + amount + " " + currency);
		}
	}
}
