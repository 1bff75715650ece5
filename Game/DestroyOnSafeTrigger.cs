using UnityEngine;
using System.Collections;

public class DestroyOnSafeTrigger : MonoBehaviour 
{
	public GameObject[] objects;
	public SafeTrigger safeTrigger;
	
	private float mTime;
	
	void OnEnable()
	{
		// Each activation waits its own two seconds.
		mTime = 0f;
		StartCoroutine(mUpdate());
	}
	
	IEnumerator mUpdate()
	{
		//guarantee minimum time
		while (mTime < 2f)
		{
			mTime += Time.deltaTime;
			yield return null;
		}
		
		//Activate Safe Trigger and wait safe state
		if (safeTrigger != null)
		{
			safeTrigger.gameObject.SetActive(true);
			//ugly fix to intercalate ticks
			yield return new WaitForSeconds(0.1f);
			
			while (!safeTrigger.isSafe)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}

		// Objects are deactivated, not destroyed. This happens after at least two seconds and, if
		// a trigger is set, once the trigger reports safe.
		foreach (GameObject g in objects)
		{
			g.SetActive(false);
		}

	}
}
