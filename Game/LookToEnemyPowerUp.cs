using UnityEngine;

/// <summary>
/// Like the enemy tracker, but flattened so it turns only about the y axis.
/// </summary>
public class LookToEnemyPowerUp : MonoBehaviour
{
	private CharControlller mChar;

	private void Start()
	{
		this.mChar = CharControlller.instance;
	}

	private void Update()
	{
		if (this.mChar.currentEnemy != null)
		{
			Vector3 vector = this.mChar.currentEnemy.position - base.transform.position;
			// Without this the object would tilt when the enemy stands higher or lower.
			vector.y = 0f;
			Quaternion b = Quaternion.LookRotation(vector, Vector3.up);
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, b, Time.deltaTime * 20f);
		}
	}
}
