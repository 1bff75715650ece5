/*
 * When enabled, shows the stored best score, or the current score labelled as a new high score
 * once the current score is not below the stored best.
 */
using UnityEngine;

public class ShowHighScore : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
	
		string mHigh = GameGlobal.Instance.mTranslate.Localize("high_score");
		string mNewHigh = GameGlobal.Instance.mTranslate.Localize("new_high_score");

		// display points
		if ( GameGlobal.Instance.gameProgress.myProgress.maxPoints > GameManager.instance.currentPoints ){
			GetComponent<UILabel>().text =  mHigh + ": " + GameGlobal.Instance.gameProgress.myProgress.maxPoints ;
		}else{
			// This branch is reached when the points equal or beat the stored best, so a tie of
			// 500 against 500 shows the new-high-score text.
			GetComponent<UILabel>().text =  mNewHigh + ": " + GameManager.instance.currentPoints  ;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
