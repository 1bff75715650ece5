/*
 * Fills a health slider from the controller's damage and shows the child object once damage
 * reaches 0.2.
 */
using UnityEngine;

public class CharLife : MonoBehaviour 
{
	//Control
	private CharControlller mChar;
	
	//Other Objects
	public GameObject mChild;
	
	//GUIElements
	public UISlider mSlider;
	
	void Start()
	{
		mChar = CharControlller.instance;
	}
	
	void Update()
	{
		if (mChar.damage < 0.2f)
		{
			if (mChild)
			{
				mChild.SetActive(false);
			}

		}
		else
		{
			if (mChild)
			{
				mChild.SetActive(true);
			}	
		}
		
		// Damage 0 fills the bar and 3 empties it; for example, 1.5 gives 0.5.
		mSlider.value = 1f-(mChar.damage/3f);
	}
}
