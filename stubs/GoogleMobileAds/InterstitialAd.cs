// Stand-in for Google Mobile Ads' InterstitialAd: loads on the next frame, shows once, and is closed on the frame after it shows.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		string adUnitId;
		bool loaded;
		bool destroyed;
		static Executor executor;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		/// <summary>
		/// This stub always loads one frame later, while Google Mobile Ads fetches the ad over the
		/// network and can fail.
		/// </summary>
		public void LoadAd(AdRequest request) {
			Console.WriteLine("[AdMob] interstitial " + adUnitId + ": loading");
			NextFrame(() => {
				if (destroyed)
					return;
				loaded = true;
				Console.WriteLine("[AdMob] interstitial " + adUnitId + ": loaded");
				if (OnAdLoaded != null)
					OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("[AdMob] interstitial " + adUnitId + ": shown");
			// This stub closes the ad on the next frame, not when the user dismisses it.
			NextFrame(() => {
				Console.WriteLine("[AdMob] interstitial " + adUnitId + ": closed");
				if (OnAdClosed != null)
					OnAdClosed(this, EventArgs.Empty);
			});
		}

		public void Destroy() {
			destroyed = true;
			loaded = false;
			Console.WriteLine("[AdMob] interstitial " + adUnitId + ": destroyed");
		}

		static void NextFrame(Action action) {
			if (executor == null) {
				GameObject go = new GameObject("MobileAdsEventExecutor");
				UnityEngine.Object.DontDestroyOnLoad(go);
				executor = go.AddComponent<Executor>();
			}
			executor.StartCoroutine(Later(action));
		}

		static IEnumerator Later(Action action) {
			yield return null;
			action();
		}

		internal class Executor : MonoBehaviour {
		}
	}
}
