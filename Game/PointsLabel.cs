/*
 * Shows a label such as "+50P" for 50 points, replays its tween from the start, and credits the
 * points to GameManager. The label's object is destroyed once the tween finishes.
 */
using UnityEngine;

public class PointsLabel : MonoBehaviour {

	public UITweener mTween;
	public UILabel mLabel;


	public void ShowPoints (int points) {


		mLabel.text = "+"+points+"P";
		mTween.ResetToBeginning();
		mTween.PlayForward();

		GameManager.instance.AddPoints(points);

		EventDelegate.Callback animFinishedDelegate = delegate {
			Destroy(gameObject);
		};

		EventDelegate.Add(mTween.onFinished, animFinishedDelegate, true);

	}
	void OnFinishTween(){

	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
