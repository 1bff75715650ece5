/*
 * Turns the object to face sideways to its horizontal movement, easing toward that direction each
 * frame.
 */
using UnityEngine;

public class LookBossMini_03 : MonoBehaviour
{
	private Vector3 velocity;

	private Vector3 lastPos;

	private void Start()
	{
		lastPos = transform.position;
		velocity = Vector3.zero;
	}

	private void Update()
	{
		// This is the last position minus the current one, the reverse of the motion. Crossing it
		// with up gives a horizontal vector at right angles: moving +x gives −x, and Cross(−x, up)
		// is −z.
		velocity = lastPos - transform.position;
		Vector3 direction = velocity;
		direction.y = 0f;
		direction = Vector3.Cross(direction, Vector3.up);
		// Standing still gives no direction, so the facing is kept.
		if (direction != Vector3.zero)
		{
			Quaternion targetRotation = Quaternion.LookRotation(direction, Vector3.up);
			// An easing factor of 5·dt is about 0.08 of the way per frame at 60 fps.
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5f);
		}
		lastPos = transform.position;
	}
}
