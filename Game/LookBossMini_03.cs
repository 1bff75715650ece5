using UnityEngine;

/// <summary>
/// Turns the object by how it moves each frame, facing across its path.
/// </summary>
public class LookBossMini_03 : MonoBehaviour
{
	private Vector3 velocity;

	private Vector3 lastPos;

	private void Start()
	{
		this.lastPos = base.transform.position;
		this.velocity = Vector3.zero;
	}

	private void Update()
	{
		this.velocity = this.lastPos - base.transform.position;
		Vector3 vector = this.velocity;
		vector.y = 0f;
		// The cross product with up turns the motion a quarter turn, so the object faces sideways
		// to its path.
		vector = Vector3.Cross(vector, Vector3.up);
		// Standing still gives no direction, so the facing is kept.
		if (vector != Vector3.zero)
		{
			Quaternion b = Quaternion.LookRotation(vector, Vector3.up);
			// Eases toward the new facing instead of snapping.
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, b, Time.deltaTime * 5f);
		}
		this.lastPos = base.transform.position;
	}
}
