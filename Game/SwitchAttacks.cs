/*
 * Plays the attacks in array order after initTime, keeping only the current one active for its own
 * mTime. It then pauses for pauseTime and repeats. During the pause the last attack stays active.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class Attacks
{
	public GameObject mObject;

	public float mTime;
} 

public class SwitchAttacks : MonoBehaviour {

	public Attacks[] mAttacks;

	public float initTime = 2;
	public float pauseTime = 0.5f;

	// Use this for initialization
	void Start () {
		StartCoroutine(_Update());
	}

	IEnumerator _Update()
	{
		yield return new WaitForSeconds(initTime);
		
		while (true)
		{
			foreach (Attacks mAttack in mAttacks)
			{
				foreach (Attacks _mAttack in mAttacks)
				{
					_mAttack.mObject.SetActive(false);
				}
				
				mAttack.mObject.SetActive(true);
				yield return new WaitForSeconds(mAttack.mTime);
			}
			yield return new WaitForSeconds(pauseTime);
		}
	}
}
