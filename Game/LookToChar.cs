using UnityEngine;

/// <summary>
/// Turns the object on the y axis toward the player's character.
/// </summary>
public class LookToChar : MonoBehaviour
{
	public bool look = true;

	public float speed = 100f;

	private Transform mCharTransform;

	private Rigidbody mRigidbody;

	private void Start()
	{
		this.mCharTransform = CharControlller.instance.transform;
		this.mRigidbody = base.GetComponent<Rigidbody>();
	}

	private void LateUpdate()
	{
		// Objects without a Rigidbody turn here after animation; those with one turn in
		// FixedUpdate.
		if (this.look && this.mRigidbody == null)
		{
			Vector3 vector = this.mCharTransform.position - base.transform.position;
			// Dropping y keeps the object upright whatever the height difference.
			vector.y = 0f;
			// LookRotation needs a non-zero direction, so nothing turns when the character stands
			// right above.
			if (vector != Vector3.zero)
			{
				if (this.mRigidbody == null)
				{
					// With the default speed 100 the blend factor is already 1 at normal frame
					// rates, so the turn is nearly instant.
					base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(vector, Vector3.up), this.speed * Time.deltaTime);
				}
				else
				{
					this.mRigidbody.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(vector, Vector3.up), this.speed * Time.deltaTime);
				}
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.look && this.mRigidbody != null)
		{
			Vector3 vector = this.mCharTransform.position - base.transform.position;
			vector.y = 0f;
			if (vector != Vector3.zero)
			{
				if (this.mRigidbody == null)
				{
					base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(vector, Vector3.up), this.speed * Time.deltaTime);
				}
				else
				{
					this.mRigidbody.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(vector, Vector3.up), this.speed * Time.deltaTime);
				}
			}
		}
	}
}
