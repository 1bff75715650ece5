/*
 * Drops an object in from above when enabled. It is lifted to y 30, clamped to -18..18 on x and z,
 * and nudged aside until a downward raycast on the mask hits nothing. After preDuration it falls
 * to yPos along mCurve. A highlight marks the landing spot during the fall, and sounds use the
 * audio id from a parent MasterAudioID.
 */
using UnityEngine;
using System.Collections;

public class RepositionY : MonoBehaviour {

	public AnimationCurve mCurve;
	private float mTime;
	public float start = 30;
	public float yPos = 1.5f;

	public float duration = 1;
	public float preDuration = 0.7f;

	public bool showHighligh = true;
	public string highlightName = "HighLight";

	public string fallSound = "enemydrop";
	private GameObject highLight;

	public SafeTrigger safeTrigger;

	private int _id;

	// Use this for initialization
	void Start () {
		if(GetComponentInParent<MasterAudioID>()){
			_id = GetComponentInParent<MasterAudioID>().ma_ID;
		}
	}


	void OnEnable() {
		// OnEnable runs before Start, so the audio id is looked up here too.
		Start();

		Vector3 mPos = transform.position;
		mPos.x = Mathf.Clamp(mPos.x, -18, 18);
		mPos.z = Mathf.Clamp(mPos.z, -18, 18);
		mPos.y = 30;
		transform.position = mPos;

		mTime = 0;
		// The highlight is created once and reused on later enables; it starts hidden and
		// CalculateGroundPos shows it.
		if(highLight == null && showHighligh){
			highLight = Instantiate(Resources.Load(highlightName, typeof(GameObject))) as GameObject;
			highLight.transform.parent = this.transform;
			highLight.SetActive (false);
		}
		StartCoroutine(CalculateGroundPos());
	}

	IEnumerator CalculateGroundPos(){
		if(highLight){
			highLight.SetActive (true);
			if(fallSound.Contains ("bossdrop")){
				PixelSound.FireEvent(fallSound, transform.position, _id);
			}
		}
		int layermask = 805306368;
		Vector3 originalPos = transform.position;
		bool found = true;
		int index = 0;
		int ring = 1;
		// Tries one candidate per frame: +x, -x, +z, then -z at 6*ring units, widening the ring
		// after each four. Only the changed axis is reset from originalPos, so the z tries keep
		// the -x offset.
		while (found) {
			RaycastHit hitInfo;
			if(Physics.Raycast(transform.position + Vector3.up*50, Vector3.up * -1, out hitInfo, 100, layermask, QueryTriggerInteraction.Ignore )){
				found = true;
				if(index % 4 == 0){
					transform.position = new Vector3 (originalPos.x + 6 * ring, transform.position.y, transform.position.z);
				}
				else if(index % 4 == 1){
					transform.position = new Vector3 (originalPos.x - 6 * ring, transform.position.y, transform.position.z);
				}
				else if(index % 4 == 2){
					transform.position = new Vector3 (transform.position.x, transform.position.y, originalPos.z + 6 * ring);
				}
				else if(index % 4 == 3){
					transform.position = new Vector3 (transform.position.x, transform.position.y, originalPos.z - 6 * ring);
					ring++;
				}
				index++;
				transform.position = new Vector3 (Mathf.Clamp(transform.position.x,-18,18), transform.position.y, Mathf.Clamp(transform.position.z,-18,18));
			}
			else{
				found = false;
			}
			yield return null;
		}

		yield return new WaitForSeconds(preDuration);
		StartCoroutine(mUpdate());
		if(fallSound.Contains ("enemydrop")){
			PixelSound.FireEvent(fallSound, transform.position, _id);
		}
	}

	IEnumerator mUpdate (){
		Vector3 futurePos = transform.position;
		futurePos.x = Mathf.Clamp(futurePos.x, -18, 18);
		futurePos.z = Mathf.Clamp(futurePos.z, -18, 18);
		transform.position = futurePos;
		while (mTime < 100) {
			if(mTime <= 1){
				float curveValue = mCurve.Evaluate(mTime / duration);

				// Lerps from start to yPos by the curve value; with the defaults, a curve value of
				// 0.5 gives 30 + 0.75 - 15 = 15.75.
				float mValue = start + yPos * curveValue - start * curveValue;
				transform.position = new Vector3 (transform.position.x, mValue ,transform.position.z);

				
				if(mTime > 0.6f && highLight){
					highLight.SetActive(false);
				}
				mTime += Time.deltaTime;
			}
			else if(mTime < 99){
				mTime = 100;
				transform.position = new Vector3 (transform.position.x, yPos,transform.position.z);
				if(highLight){
					highLight.SetActive(false);
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Keeps the highlight, a child of the moving object, flat at ground height under it.
	/// </summary>
	void LateUpdate(){
		if(mTime < 100 && highLight != null){
			highLight.transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
			highLight.transform.localRotation = Quaternion.identity;
		}
	}
}
