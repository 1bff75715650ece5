/*
 * Shows a Unity Ads rewarded video for a chosen character and, when the player watches it to the
 * end, grants that character as a rental through PJGUIManager. ShowRewardedAd matches the
 * character number against 1 to 15 and binds a result handler written for that number, since the
 * callback receives only the ShowResult. Each handler calls PJGUIManager.instance.FinisVideoReward
 * with its own fixed number, and only on ShowResult.Finished. The component sits on the same
 * GameObject as PJGUIManager, which finds it with GetComponent.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PJVideoReward : MonoBehaviour {
	/// <summary>
	/// Empty constructor; Unity creates this component itself, so no setup happens here.
	/// </summary>
	public PJVideoReward(){}
	
	/// <summary>
	/// Every branch checks the same "pj" placement, so all characters share one ad placement and
	/// differ only in the handler bound. A number outside 1 to 15 matches no branch, and the call
	/// then shows no ad and sends no statistic.
	/// </summary>
	public void ShowRewardedAd (int pj) {
		if(pj == 1){
			 // When the placement is not ready nothing is shown and no handler runs, so the player
			 // gets no reward and the screen keeps its not-owned buttons.
			 if (Advertisement.IsReady("pj")){
			     // The handler is stored in resultCallback before Show; the rental happens only
			     // later, when Unity Ads reports the result.
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult01;Advertisement.Show("pj", options);
			 }
			 // Sent whether or not the ad was ready, so it counts requests rather than shown
			 // videos.
			 EndGameStatistics.instance.SendVideoPJ("pj01");
		}
		if(pj == 2){
			 if (Advertisement.IsReady("pj")){
			     // Character 2 binds HandleShowResult02; the handler number must match the branch
			     // number, or the rental goes to a different character.
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult02;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj02");
		}
		if(pj == 3){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult03;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj03");
		}
		if(pj == 4){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult04;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj04");
		}
		if(pj == 5){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult05;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj05");
		}
		if(pj == 6){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult06;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj06");
		}
		if(pj == 7){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult07;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj07");
		}
		if(pj == 8){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult08;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj08");
		}
		// PJGUIManager hides the video button for character 9 while it is not owned, yet this
		// branch still handles 9 if called.
		if(pj == 9){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult09;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj09");
		}
		// Statistic names are "pj" plus two digits: 7 gives "pj07", 10 gives "pj10".
		if(pj == 10){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult10;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj10");
		}

		// Characters 11 to 15 follow the same pattern; a character beyond 15 needs a new branch
		// here and a new handler below, otherwise it is silently ignored.
		if(pj == 11){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult11;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj11");
		}
		if(pj == 12){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult12;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj12");
		}
		if(pj == 13){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult13;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj13");
		}
		if(pj == 14){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult14;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj14");
		}
		if(pj == 15){
			 if (Advertisement.IsReady("pj")){
			     ShowOptions options = new ShowOptions();options.resultCallback = HandleShowResult15;Advertisement.Show("pj", options);
			 }
			 EndGameStatistics.instance.SendVideoPJ("pj15");
		}
	}

    /// <summary>
    /// Finished is the only rewarding result: FinisVideoReward(1) makes character 1 current and
    /// writes 7200 to its progress entry, which the timer shows as 2H 0M 0S. Skipped and Failed
    /// only log, leaving ownership unchanged.
    /// </summary>
    private void HandleShowResult01 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(1);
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
    /// The number passed to FinisVideoReward is the one rented, regardless of which character is
    /// centered when the ad ends.
    /// </summary>
    private void HandleShowResult02 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(2);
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
    /// PJGUIManager.instance must already be set by its Awake when this callback arrives, or the
    /// call on it throws a NullReferenceException.
    /// </summary>
    private void HandleShowResult03 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(3);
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
    /// The rental sets the progress entry rather than adding to it, so the time always starts at
    /// 7200.
    /// </summary>
    private void HandleShowResult04 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(4);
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
    /// After the reward, MakeThePurchase saves progress, refreshes the screen and raises SelectedPJ
    /// with 5.
    /// </summary>
    private void HandleShowResult05 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(5);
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
    /// Skipped means the video was closed early; no partial rental is given.
    /// </summary>
    private void HandleShowResult06 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(6);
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
    /// After a failure the video button stays active, so pressing it calls ShowRewardedAd again.
    /// </summary>
    private void HandleShowResult07 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(7);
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
    /// Handler bound only by the pj == 8 branch.
    /// </summary>
    private void HandleShowResult08 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(8);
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
    /// Handler bound only by the pj == 9 branch.
    /// </summary>
    private void HandleShowResult09 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(9);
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
    /// The switch has no default, so any other ShowResult value does nothing.
    /// </summary>
    private void HandleShowResult10 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(10);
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
    /// Rents character 11 on a finished video.
    /// </summary>
    private void HandleShowResult11 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(11);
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
    /// Rents character 12 on a finished video.
    /// </summary>
    private void HandleShowResult12 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(12);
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
    /// Rents character 13 on a finished video.
    /// </summary>
    private void HandleShowResult13 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(13);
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
    /// Rents character 14 on a finished video.
    /// </summary>
    private void HandleShowResult14 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(14);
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
    /// Rents character 15, the highest number ShowRewardedAd handles.
    /// </summary>
    private void HandleShowResult15 (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PJGUIManager.instance.FinisVideoReward(15);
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
