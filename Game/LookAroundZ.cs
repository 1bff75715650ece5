using UnityEngine;

public class LookAroundZ : MonoBehaviour {
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so speed 90 turns 1.5 degrees per frame at 60 fps.
		transform.localEulerAngles += new Vector3 (0, 0, Time.deltaTime*speed);
	}
}
