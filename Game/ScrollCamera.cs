/*
 * Scrolls this transform to the selected character's row when the parent PJGUIManager raises
 * UpdateInfo. Rows are 10 units apart, so numPJ 2 targets y -20.5. A jump larger than 20 units
 * first bounces 5 units and snaps to a fixed end position before easing. A run counter lets a
 * newer call stop an older coroutine's loops.
 */
using UnityEngine;
using System.Collections;

public class ScrollCamera : MonoBehaviour {
	/// <summary>
	/// Each UpdateCamera run increments this, wrapping to 0 after 100. A run keeps moving only
	/// while the counter still matches its own copy.
	/// </summary>
	private int stopCamera = 0;

	private float rel = 0;
	public UIScrollView mScrollView;


	private float lastScrollPos;
	public float scrollSpeed;

	private PJGUIManager mPJGUIManager;

	// Use this for initialization
	void Start () {	
		lastScrollPos = mScrollView.transform.position.y;
		mPJGUIManager = GetComponentInParent<PJGUIManager>();
	}


	void OnEnable(){
		// Subscribes on every enable and unsubscribes on disable, so one handler is attached at a
		// time.
		mPJGUIManager = GetComponentInParent<PJGUIManager>();
		mPJGUIManager.UpdateInfo += OnUpdateInfo;
	}

	void OnDisable(){
		mPJGUIManager.UpdateInfo -= OnUpdateInfo;
	}
	void OnUpdateInfo (){
		StartCoroutine(UpdateCamera(mPJGUIManager.currentPJScroll.numPJ * -10 - 0.5f));
	}
	void OnDragFinished(){
	}

	void OnMomentumMove(){
	}

	void OnStoppedMoving(){

	}

	void CenteredGameOOnCenterCallback_reciver( GameObject centeredObject )
	{
	}
	void Update () {
	}


	IEnumerator UpdateCamera(float yPos){
		Debug.Log("Update Camera");
		stopCamera ++;
		if(stopCamera > 100) {
			stopCamera = 0;
		}
		int _stopCamera = stopCamera;

		// Positive means the target lies below the current position.
		float difference = transform.localPosition.y - yPos;


		if(difference > 20){
			Vector3 bounce = transform.localPosition;
			bounce.y += 5;
			float mTime = 0.1f;
			while (stopCamera == _stopCamera && mTime > 0) {
				transform.localPosition = Vector3.Lerp(transform.localPosition,bounce, Time.deltaTime * 20 );
				mTime -= Time.deltaTime;
				yield return null;
			}
			if(stopCamera == _stopCamera){
				// e.g. with 5 characters y jumps to -55, then eases toward the target.
				transform.localPosition = new Vector3 (transform.localPosition.x, (mPJGUIManager.globalCharacters.Length + 1) *-10 + 5, transform.localPosition.z);
			}
		}
		if(difference < -20){
			Vector3 bounce = transform.localPosition;
			bounce.y -= 5;
			float mTime = 0.1f;
			while (stopCamera == _stopCamera && mTime > 0) {
				transform.localPosition = Vector3.Lerp(transform.localPosition,bounce, Time.deltaTime * 20 );
				mTime -= Time.deltaTime;
				yield return null;
			}
			if(stopCamera == _stopCamera){
				transform.localPosition = new Vector3 (transform.localPosition.x, -5, transform.localPosition.z);
			}
		}



		Vector3 futPos = transform.localPosition;
		futPos.y = yPos;
		// Moves 10*deltaTime of the remaining gap each frame for up to 3 seconds, or until a newer
		// run starts.
		float moveTime = 3;
		while (stopCamera == _stopCamera && moveTime > 0) {
			transform.localPosition = Vector3.Lerp(transform.localPosition,futPos, Time.deltaTime * 10);
			moveTime -= Time.deltaTime;
			yield return null;
		}

		yield return null;
	}
}
