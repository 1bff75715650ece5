/*
 * Tracks whether a CharControlller is inside this trigger. The flag is cleared on enable and
 * disable so a reused object starts unsafe.
 */
using UnityEngine;

public class SafeTrigger : MonoBehaviour {

	public bool isSafe;
	
	void OnEnable () {
		isSafe = false;
	}

	void OnDisable(){
		isSafe = false;
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.GetComponent<CharControlller>() != null)
			isSafe = true;
	}

	void OnTriggerExit(Collider other){
		if(other.GetComponent<CharControlller>() != null)
			isSafe = false;
	}
}
