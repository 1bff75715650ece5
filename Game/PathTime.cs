using UnityEngine;

public class PathTime : MonoBehaviour {
	public Transform[] path;
	private float mTime;
	public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is path fraction per second: 0.25 reaches the path's end after 4 seconds.
		mTime += Time.deltaTime*speed;
		iTween.PutOnPath(this.gameObject, path, mTime);
	}

	void OnDrawGizmos() {
		iTween.DrawPath(path);
	}
}
