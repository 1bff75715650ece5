/*
 * Plays a Unity Ads rewarded video for weapon 1, 2 or 3. Each weapon has its own placement and
 * result handler, and any other value does nothing. A handler grants the reward through
 * ArmasGUIManager only when the result is Finished. Skipped and failed results are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class WeaponsVideoReward : MonoBehaviour {

    public void ShowRewardedAd(int weapon)
    {
        

        // The placement is shown only if IsReady reports true, and no handler runs otherwise.
        if (weapon == 1)
        {
            if (Advertisement.IsReady("weapon01"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult01 };
                Advertisement.Show("weapon01", options);
            }

            // This statistic is sent whether or not the ad was ready to show.
            EndGameStatistics.instance.SendVideoWeapon01();
        }

        if (weapon == 2)
        {
            if (Advertisement.IsReady("weapon02"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult02 };
                Advertisement.Show("weapon02", options);
            }

            EndGameStatistics.instance.SendVideoWeapon02();
        }

        if (weapon == 3)
        {
            if (Advertisement.IsReady("weapon03"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult03 };
                Advertisement.Show("weapon03", options);
            }

            EndGameStatistics.instance.SendVideoWeapon03();
        }
    }

	/// <summary>
	/// Reports weapon 1 to ArmasGUIManager only after a fully watched video.
	/// </summary>
	private void HandleShowResult01(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			ArmasGUIManager.instance.FinisVideoReward(1);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Reports weapon 2 to ArmasGUIManager only after a fully watched video.
	/// </summary>
	private void HandleShowResult02(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			ArmasGUIManager.instance.FinisVideoReward(2);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Reports weapon 3 to ArmasGUIManager only after a fully watched video.
	/// </summary>
	private void HandleShowResult03(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			ArmasGUIManager.instance.FinisVideoReward(3);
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
