using UnityEngine;

/// <summary>
/// Points this object straight at the character's current enemy, pitch included.
/// </summary>
public class LookToEnemy : MonoBehaviour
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
			Quaternion b = Quaternion.LookRotation(this.mChar.currentEnemy.position - base.transform.position, Vector3.up);
			// A factor of 20 per second reaches the target in about a twentieth of a second.
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, b, Time.deltaTime * 20f);
		}
	}
}
