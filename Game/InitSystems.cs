/*
 * At startup, turns vsync off and sets a 60 fps target, then runs the "init" localisation through
 * GameGlobal. It then polls once per frame until the progress data reports that it is loaded.
 */
using UnityEngine;
using System.Collections;



using System.Collections.Generic;



public class InitSystems : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		GameGlobal myGameGlobal = GameGlobal.Instance;
		GameGlobal.Instance.mTranslate.Localize ("init");


		StartCoroutine (WaitForDataLoaded ());
		
	}
	
	void EndLoadData (float time) {
		
		
	}
	
	IEnumerator WaitForDataLoaded(){

		while(!GameGlobal.Instance.gameProgress.dataLoaded){
			
			yield return null;
		}
	}
}
