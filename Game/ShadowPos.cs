/*
 * Keeps a shadow at y 0.01 for four seconds after each enable. Each physics step hides its
 * renderer when a downward ray, cast from 50 units above and one unit forward, hits layer 29.
 */
using UnityEngine;

public class ShadowPos : MonoBehaviour {

	private Renderer mRender;
	private float mTime = 4;
	// Use this for initialization
	void Start () {
		mTime = 4;
		transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
		mRender = GetComponent<Renderer>();
	}

	void OnEnable(){
		mTime = 4;
		transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
	}

	void LateUpdate(){
		if(mTime > 0){
			transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
			mTime -= Time.deltaTime;
		}
	}
	void FixedUpdate(){
		int layermask = 1 << 29;
		RaycastHit hitInfo;
		if(Physics.Raycast(transform.position + Vector3.up*50 + Vector3.forward, Vector3.up * -1, out hitInfo, 100, layermask, QueryTriggerInteraction.Ignore )){
			mRender.enabled = false;
		}
		else{
			mRender.enabled = true;
		}
	}
}
