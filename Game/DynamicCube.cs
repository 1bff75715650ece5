/*
 * Raises a scene block into place and lowers it away, using coroutines that ease it toward a fixed
 * local height each frame and switch its collider between trigger and solid. Trigger callbacks
 * count overlapping objects on layers 9 and 10. Appear waits for that count to reach zero before
 * making the block solid. A polling coroutine clears the count whenever no overlap has been
 * reported for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class DynamicCube : MonoBehaviour {

	public bool alwaysTrigger = false;
	public int randomKind = 0; // 0 Torre 1 Tunel 2 Alwaystriggere


	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Number of layer 9 or 10 colliders inside the trigger; it rises on enter, falls on exit, is
	/// floored at zero, and is reset by StayAlive.
	/// </summary>
	public int numInsiders = 0;

	/// <summary>
	/// Heartbeat flag: StayAlive clears it each cycle, and OnTriggerStay sets it again while a
	/// counted collider remains inside.
	/// </summary>
	bool alive  = false;
	
	void OnEnable()
	{
		// Coroutines stop when the object is disabled, so the heartbeat is restarted on every
		// enable.
		StartCoroutine(StayAlive());
	}

	void Update () {
	
	}

	public virtual void Appear( PatternKind mKind ){
		transform.gameObject.SetActive(true);
		StartCoroutine (_Appear (mKind));
	}

	protected virtual IEnumerator _Appear( PatternKind mKind ){
		this.gameObject.layer = 28; // eso es para que no detecte colision hasta que baje
		yield return new WaitForSeconds (0.1f);
			// Keeps the block a trigger while anything is still counted inside, so it never turns
			// solid around an overlapping object.
			while( numInsiders > 0){
				yield return new WaitForSeconds (0.1f);
			}
		// este trozo es para que no se cliente si hay gente dentro
		if( alwaysTrigger == false ){
			GetComponent<Collider>().isTrigger = false;
		}
		// aki para acabar
		this.gameObject.layer = 29;
		float mTime = 1.5f;
		while( mTime > 0 ){
			Vector3 desiredPos = new Vector3(transform.localPosition.x,-1, transform.localPosition.z);
			// Each frame closes a fixed share of the remaining gap, about 5% at 60 fps, which
			// leaves roughly 1% after the 1.5 seconds; the line after the loop snaps the last bit.
			transform.localPosition = Vector3.Lerp( transform.localPosition, desiredPos, Time.deltaTime * 3f);
			mTime -= Time.deltaTime;
			yield return null;
		}
		transform.localPosition = new Vector3(transform.localPosition.x,-1, transform.localPosition.z);
		
	}



	public virtual void Dissapear(  ){

		// StartCoroutine cannot run on an inactive object, so a block that is already hidden is
		// left as it is.
		if( gameObject.active ){
			StartCoroutine( _Dissapear() );
		}
	}

	protected virtual IEnumerator _Dissapear(  ){

		float mTime = 1f;
		while( mTime > 0 ){
			Vector3 desiredPos = new Vector3(transform.localPosition.x,-5, transform.localPosition.z);
			transform.localPosition = Vector3.Lerp( transform.localPosition, desiredPos, Time.deltaTime * 1f);
			// The block becomes passable partway down rather than at the end; easing from -1
			// toward -5 at 60 fps, y passes -2 after about 17 frames.
			if(  transform.localPosition.y < -2 ){
				GetComponent<Collider>().isTrigger = true;
			}
			mTime -= Time.deltaTime;
			yield return null;
		}
		GetComponent<Collider>().isTrigger = true;
		this.gameObject.layer = 28; // eso es para que no detecte colision hasta que baje
		transform.gameObject.SetActive(false);
		transform.localPosition = new Vector3(transform.localPosition.x,-5, transform.localPosition.z);
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 10) { // player
			numInsiders++;
		}
		
		if (other.gameObject.layer == 9) { // player
			numInsiders++;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == 10) { // player
			numInsiders--;
		}
		
		if (other.gameObject.layer == 9) { // player
			numInsiders--;
		}
		if (numInsiders < 0) {
			numInsiders = 0;
		}
	}

	IEnumerator StayAlive() {
		while (true) {
			alive = false;
			yield return new WaitForSeconds(0.1f);
			// No OnTriggerStay in the last 0.1 seconds means nothing counted is inside, so a count
			// left high by missed exit events is discarded.
			if (!alive) {
				numInsiders = 0;
			}
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.gameObject.layer == 10) { //sphere
			alive = true;
		}
		
		if (other.gameObject.layer == 9) { // sphere
			alive = true;
		}
	}

}
