/*
 * Flashes a hidden label with alpha and scale tweens whenever the weapon level rises above the
 * highest level seen since this object was last enabled. The label hides again when the scale
 * tween finishes.
 */
using UnityEngine;

public class ShowWeaponLevelUp : MonoBehaviour {
	
	private UILabel mLabel;
	private UITweener mTween;
	private TweenAlpha mTweenAlpha;
	
	/// <summary>
	/// Holds the highest level shown so far. It is reset to 0 on every enable by _Start.
	/// </summary>
	int currentLevel = 0;
	
	void _Start () {
		mLabel = GetComponent<UILabel>();
		mLabel.enabled = false;
		
		mTween = GetComponent<TweenScale>();
		mTweenAlpha = GetComponent<TweenAlpha>();

		mTween.enabled = false;
		
		currentLevel = 0;
	}
	
	void OnEnable(){
		_Start();
		
		GameManager.instance.OnWeaponLevelChanged += WeaponLevelChanged;
	}
	
	void OnDisable(){
		GameManager.instance.OnWeaponLevelChanged -= WeaponLevelChanged;
	}
	
	void WeaponLevelChanged ( int level ){
		
		if( level == 1 ) return;
		
		// Only increases trigger the flash. A change from 2 to 3 plays it, but a following change
		// back to 2 does not.
		if( level > currentLevel ){
			currentLevel = level;
			
			mLabel.enabled = true;
			
			mTweenAlpha.ResetToBeginning();
			mTweenAlpha.PlayForward();
			
			mTween.ResetToBeginning();
			mTween.PlayForward();
			EventDelegate.Callback mCallback = delegate() {
				mLabel.enabled = false;
			};
			// The last argument marks the callback as one-shot, so it is removed after it fires
			// and hiding callbacks do not pile up across level-ups.
			EventDelegate.Add(mTween.onFinished, mCallback,true);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
