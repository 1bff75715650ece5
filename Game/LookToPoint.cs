using UnityEngine;

/// <summary>
/// Turns toward mPoint on the y axis; mPoint must be set.
/// </summary>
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
		if (this.look)
		{
			Vector3 vector = this.mPoint.position - base.transform.position;
			vector.y = 0f;
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(vector, Vector3.up), this.speed * Time.deltaTime);
		}
	}
}
