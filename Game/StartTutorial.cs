using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StartTutorial : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(WaitAndStartTutorial());
	}

	IEnumerator WaitAndStartTutorial()
	{
		// Waits one frame and then 0.1 s so other objects' Start can run before the game state
		// changes.
		yield return null;
		yield return new WaitForSeconds(0.1f);
		GameManager.instance.InGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
