using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial shown at game over: requested when the hero dies, shown once the game ends if it
/// has loaded by then.
/// </summary>
public static class AdMobCaller {

	const string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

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
