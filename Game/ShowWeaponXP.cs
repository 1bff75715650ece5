/*
 * Drives a slider from GameManager's weapon XP changes, resetting it to empty on each enable and
 * replaying the tween on every update.
 */
using UnityEngine;

public class ShowWeaponXP : MonoBehaviour {

	private UISlider mSlider;
	private UITweener mTween;

	void Start () {
		mSlider = GetComponent<UISlider>();
		
		mTween = GetComponent<UITweener>();
		mTween.enabled = false;
		
		mSlider.value = 0;
		
	}
	
	void OnEnable(){
		// Calling Start here resets the slider to 0 on every enable. Unity still calls Start
		// itself once after the first enable.
		Start();
		
		GameManager.instance.OnWeaponXPChanged += WeaponXPChanged;
	}
	
	void OnDisable(){
		GameManager.instance.OnWeaponXPChanged -= WeaponXPChanged;
	}
	
	void WeaponXPChanged ( int amount ){
		
		float xp = (float)amount;
		
		// The amount is scaled by one fifth, so an amount of 3 sets the slider to 0.6 and 5 fills
		// it.
		mSlider.value = xp/ 5.0f;
		
		mTween.ResetToBeginning();
		mTween.PlayForward();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}

}
