/*
 * Turns the object toward the controller's current enemy every frame while there is one, pitch
 * included.
 */
using UnityEngine;

public class LookToEnemy : MonoBehaviour
{
	private CharControlller mChar;

	private void Start()
	{
		mChar = CharControlller.instance;
	}

	private void Update()
	{
		if (mChar.currentEnemy != null)
		{
			Quaternion targetRotation = Quaternion.LookRotation(mChar.currentEnemy.position - transform.position, Vector3.up);
			// A factor of 20·dt is about 0.33 of the way per frame at 60 fps.
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 20f);
		}
	}
}
