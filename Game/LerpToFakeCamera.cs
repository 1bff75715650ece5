using UnityEngine;

/// <summary>
/// Follows the target's rotation and x/y position but keeps its own starting z.
/// </summary>
public class LerpToFakeCamera : MonoBehaviour {
	public Transform target;
	public float speed;
	private Vector3 futurePos;
	private float z;

	// Use this for initialization
	void Start () {
		z = transform.position.z;
		futurePos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = target.rotation;
		// Exponential follow: each frame covers speed*deltaTime of the remaining gap.
		futurePos = Vector3.Lerp(futurePos, target.position, Time.deltaTime * speed);
		futurePos.z = z;
		transform.position = futurePos;
	}
}
