/*
 * Points three bones at a target that floats above the player character. Start detaches ikPoint
 * and caches the transform and Rigidbody of CharControlller.instance. LateUpdate then moves
 * ikPoint every frame and turns the bones along the line from it to this object.
 */
using UnityEngine;

public class IKCharacter : MonoBehaviour {
	public Transform boneR;
	public Transform boneL;
	public Transform bone2;
	
	public Transform ikPoint;
	
	private Rigidbody mRigidbody;
	private Transform charController;

	public float x;
	public float y;
	public float z;

	// Use this for initialization
	void Start () {

		// Unparenting keeps the world position set each frame from being carried along by this
		// object's transform.
		ikPoint.transform.parent = null;
		charController = CharControlller.instance.transform;
		mRigidbody =CharControlller.instance.GetComponent<Rigidbody> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LateUpdate(){
		// Example: a velocity of (4,0,3) normalises to (0.8,0,0.6) and scales to (0.2,0,0.15). A
		// zero velocity gives no offset.
		Vector3 velocity = mRigidbody.velocity.normalized*0.25f;

		Vector3 point = charController.position+Vector3.up*2.88f+velocity;
		ikPoint.position = point;

		Quaternion ikAngle = Quaternion.LookRotation (transform.position - ikPoint.position, Vector3.up);
		
		// x, y and z are Euler degrees applied after the look rotation, and only to the two side
		// bones.
		Quaternion temp = Quaternion.Euler (x, y, z);

		boneR.rotation = ikAngle * temp;
		boneL.rotation = ikAngle * temp;
		bone2.rotation = ikAngle;
		
	}
}
