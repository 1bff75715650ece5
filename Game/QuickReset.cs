using UnityEngine;
using System.Collections;

public class QuickReset : MonoBehaviour {

	private int reset = -1;
	// Use this for initialization
	void Start () {
		StartCoroutine(AllowStart());
	}

	/// <summary>
	/// Sets reset to 0 one second after Start.
	/// </summary>
	IEnumerator AllowStart(){
		yield return new WaitForSeconds (1);
		reset = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
