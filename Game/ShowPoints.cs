/*
 * Keeps a label showing GameManager's current points followed by " P" and replays the tween on the
 * same object each time the points change.
 */
using UnityEngine;

public class ShowPoints : MonoBehaviour {

	private UILabel mLabel;
	private UITweener mTween;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		
		mLabel = GetComponent<UILabel>();
		// The label text is set on enable so it is correct before the first change event arrives.
		mLabel.text = GameManager.instance.currentPoints + " P";
		
		mTween = GetComponent<UITweener>();
		// The tween stays off until a change, so enabling the label does not animate it.
		mTween.enabled = false;
		
		// This subscription is paired with the removal in OnDisable, so a re-enable adds no second
		// handler.
		GameManager.instance.PointsChanged  += OnPointsChanged;
	}
	
	void OnDisable(){
		GameManager.instance.PointsChanged  -= OnPointsChanged;
	}
	
	void OnPointsChanged ( int points ){
		mLabel.text = points + " P";
		mTween.ResetToBeginning();
		mTween.PlayForward();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
