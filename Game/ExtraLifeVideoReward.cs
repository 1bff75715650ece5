using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video for the continue offered after death; a finished view brings the hero back.
/// </summary>
public class ExtraLifeVideoReward : MonoBehaviour {

	/// <summary>
	/// Does nothing when no ad is ready.
	/// </summary>
	public void ShowRewardedAd() {
		if (Advertisement.IsReady("continue")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("continue", options);
		}
	}

	/// <summary>
	/// Only a finished ad restarts the game. Skipped and failed results are just logged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			GameManager.instance.ReStartGame();
			EndGameStatistics.instance.SendVideoContinue();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
