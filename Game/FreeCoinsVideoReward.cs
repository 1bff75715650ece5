using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video for the free coins offered on the end screen.
/// </summary>
public class FreeCoinsVideoReward : MonoBehaviour {

	/// <summary>
	/// Does nothing when no ad is ready.
	/// </summary>
	public void ShowRewardedAd() {
		if (Advertisement.IsReady("coins")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("coins", options);
		}
	}

	/// <summary>
	/// A finished ad gives the coins; a skipped or failed one clears the end screen offers.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			GameGUIManager.instance.EndFreeCoins();
			EndGameStatistics.instance.SendVideoMoreCoins();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			GameGUIManager.instance.EndFreeCoinsFail();
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			GameGUIManager.instance.EndFreeCoinsFail();
			break;
		}
	}
}
