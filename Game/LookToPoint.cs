/*
 * While look is true, eases the object's yaw toward mPoint every frame.
 */
using UnityEngine;

public class LookToPoint : MonoBehaviour
{
	public Transform mPoint;

	public bool look = true;

	public float speed = 100f;

	private void Start()
	{
	}

	private void Update()
	{
		if (look)
		{
			Vector3 direction = mPoint.position - transform.position;
			direction.y = 0f;
			// The factor speed·dt is clamped to 1, so the default speed of 100 turns the object
			// fully each frame at normal frame rates.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), speed * Time.deltaTime);
		}
	}
}
