/*
 * Alternates a mosquito between chasing and path following: when its speed drops, path following
 * takes over for 2 seconds, then chasing resumes.
 */
using UnityEngine;
using System.Collections;

public class MosquitoToPath : MonoBehaviour {
	MovePath mMovePath;
	MoveToCharMosquito mMoveToCharMosquito;
	Rigidbody mRigidbody;
	// Use this for initialization
	void Start () {
		mMovePath = GetComponent<MovePath>();
		mMoveToCharMosquito = GetComponent<MoveToCharMosquito>();
		mRigidbody = GetComponent<Rigidbody>();

		mMovePath.enabled = false;
		mMoveToCharMosquito.enabled = true;

	}
	
	// Update is called once per frame
	void Update () {
		if(mMoveToCharMosquito.enabled){

			// Squared speed is compared with a third of circularSpeed; with circularSpeed 12, the
			// switch happens once squared speed falls under 4.
			if(mRigidbody.velocity.sqrMagnitude < mMoveToCharMosquito.circularSpeed/3f){
				mMovePath.enabled = true;
				mMoveToCharMosquito.enabled = false;
				StartCoroutine(ChangeToMosquito());
				
			}
		}
	}

	IEnumerator ChangeToMosquito(){
		yield return new WaitForSeconds (2f);
		mMovePath.enabled = false;
		mMoveToCharMosquito.enabled = true;
	}
}
