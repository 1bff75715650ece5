/*
 * Gives a pooled pickup a ten-second lifetime. With three seconds left it starts blinking its
 * renderer, and at zero it returns itself to PoolEnemies. In tutorial mode the timer never runs
 * down, and OnEnable resets everything for reuse.
 */
using UnityEngine;
using System.Collections;

public class PickUpRemove : MonoBehaviour {
	
	public Renderer mRender;
	private float mTime = 10;

	private int state;

	public bool isTuto;
	
	// Use this for initialization
	void Start () {

	}

	void OnEnable (){
		mTime = 10;
		state = 0;
		mRender.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isTuto) mTime -= Time.deltaTime;
		if(state == 0 && mTime < 3){
			state = 1;
			StartCoroutine(PreRemove());

		}
		if(state == 1 && mTime < 0){
			state = 2;
			PoolEnemies.instance.Destroy(this.gameObject);
		}
	}

	IEnumerator PreRemove(){
		yield return null;
		while (true) {
			mRender.enabled = false;
			yield return new WaitForSeconds (0.1f);
			mRender.enabled = true;
			// The visible gap shrinks with the time left, e.g. 0.15 s at 3 s remaining.
			yield return new WaitForSeconds (0.05f * mTime);
		}
	}
}
