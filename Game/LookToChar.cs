/*
 * Turns the object about the vertical axis toward the character. An object without a Rigidbody
 * turns in LateUpdate through its transform; an object with one turns in FixedUpdate through the
 * Rigidbody's rotation.
 */
using UnityEngine;

public class LookToChar : MonoBehaviour
{
	public bool look = true;

	public float speed = 100f;

	private Transform mCharTransform;

	private Rigidbody mRigidbody;

	private void Start()
	{
		// The character instance must exist by the time Start runs.
		mCharTransform = CharControlller.instance.transform;
		mRigidbody = GetComponent<Rigidbody>();
	}

	private void LateUpdate()
	{
		if (look && mRigidbody == null)
		{
			Vector3 direction = mCharTransform.position - transform.position;
			// Dropping y keeps the turn to yaw only. The result is zero when the character is
			// straight above or below, and that case is skipped because a zero vector gives no
			// facing.
			direction.y = 0f;
			if (direction != Vector3.zero)
			{
				if (mRigidbody == null)
				{
					// Quaternion.Lerp clamps its factor to 1. With the default speed of 100,
					// 100·dt at 60 fps is 1.67, so the object snaps to the target each frame.
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), speed * Time.deltaTime);
				}
				else
				{
					mRigidbody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), speed * Time.deltaTime);
				}
			}
		}
	}

	private void FixedUpdate()
	{
		if (look && mRigidbody != null)
		{
			Vector3 direction = mCharTransform.position - transform.position;
			direction.y = 0f;
			if (direction != Vector3.zero)
			{
				if (mRigidbody == null)
				{
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), speed * Time.deltaTime);
				}
				else
				{
					// Inside FixedUpdate, Time.deltaTime is the fixed step. A 0.02 step times 100
					// gives 2, which also snaps.
					mRigidbody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), speed * Time.deltaTime);
				}
			}
		}
	}
}
