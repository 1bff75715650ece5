using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial shown at game over: requested when the hero dies, shown once the game ends if it
/// has loaded by then.
/// </summary>
public static class AdMobCaller {

	// Google's sample interstitial unit.
	const string adUnitId = "ca-app-pub-3940256099942544/1033173712";

	static InterstitialAd interstitial;

	/// <summary>
	/// Drops any interstitial left from an earlier death and starts loading a new one.
	/// </summary>
	public static void RequestAd() {
		if (interstitial != null)
			interstitial.Destroy();

		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public static void ShowAd() {
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			Debug.Log("Interstitial is not ready yet");
		}
	}
}
