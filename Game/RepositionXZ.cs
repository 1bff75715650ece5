/*
 * Places the object at the fixed x and z on enable, keeping its y, and sets them once more 0.1
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class RepositionXZ : MonoBehaviour {

	public float x;
	public float z;

	void OnEnable () {
		transform.position = new Vector3(x, transform.position.y,z);
		StartCoroutine(_Update());
	}

	IEnumerator _Update(){
		yield return new WaitForSeconds(0.1f);
		transform.position = new Vector3(x, transform.position.y,z);
	}
}
