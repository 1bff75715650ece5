/*
 * Shows GameManager's weapon level in a label and plays the assigned tween whenever the level
 * changes to anything other than 1.
 */
using UnityEngine;

public class ShowWeaponLevel : MonoBehaviour {

	private UILabel mLabel;
	public UITweener mTween;
	
	void _Start () {
		mLabel = GetComponent<UILabel>();
		mLabel.text = "" + GameManager.instance.weaponLevel;
		
		// mTween is a public field set in the inspector, not fetched from the object. If it is
		// unassigned, this line throws.
		mTween.enabled = false;
	}
	
	void OnEnable(){
		_Start();
		
		GameManager.instance.OnWeaponLevelChanged += WeaponLevelChanged;
	}
	
	void OnDisable(){
		GameManager.instance.OnWeaponLevelChanged -= WeaponLevelChanged;
	}
	
	void WeaponLevelChanged ( int level ){
		// A change to level 1 leaves the label as it was and plays no tween.
		if( level == 1 ) return;
		
		mLabel.text = level.ToString();
		
		mTween.ResetToBeginning();
		mTween.PlayForward();
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
