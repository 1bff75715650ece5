using UnityEngine;

/// <summary>
/// Main camera follow: keeps height above and distance behind (toward -z) the target, the pivot
/// that carries TargetCamera, easing there and looking at it. EnemyDied gives it a short kick.
/// </summary>
public class SmoothCam : MonoBehaviour {

	public Transform target;
	public float height = 32f;
	public float distance = 16f;
	private float damping = 5f;
	private float kickAmount = 0.6f;
	private float kickTime = 0.25f;

	private float kick;
	private Vector3 followPos;

	void Start () {
		followPos = transform.position;
	}

	public void EnemyDied () {
		kick = kickTime;
	}

	void LateUpdate () {
		if(!target){
			return;
		}
		Vector3 wantedPos = target.position + Vector3.up * height - Vector3.forward * distance;
		followPos = Vector3.Lerp(followPos, wantedPos, Time.deltaTime * damping);
		Vector3 pos = followPos;

		// The kick shakes sideways on top of the follow point and fades out over kickTime.
		if(kick > 0){
			float k = kickAmount * kick / kickTime;
			pos += transform.right * Mathf.Sin(kick * 80f) * k;
			kick -= Time.deltaTime;
		}

		transform.position = pos;
		transform.LookAt(target);
	}
}
