/*
 * Turns the object toward the controller's current enemy while there is one, about the vertical
 * axis only.
 */
using UnityEngine;

public class LookToEnemyPowerUp : MonoBehaviour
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
			Vector3 toEnemy = mChar.currentEnemy.position - transform.position;
			// Removing the height difference keeps the object level however high or low the enemy
			// is.
			toEnemy.y = 0f;
			Quaternion targetRotation = Quaternion.LookRotation(toEnemy, Vector3.up);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 20f);
		}
	}
}
