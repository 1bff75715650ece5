/*
 * BossDied swaps to the cinematic camera, which aims at the enemy every frame, and slows time to
 * 0.05. After 2.5 real seconds it restores the main camera and normal time. It also puts the
 * cinematic camera back under the parent and at the local position saved in Start.
 */
using UnityEngine;
using System.Collections;

public class ShowCinematicCamera : MonoBehaviour {

	private Camera mainCamera;
	public Camera cinematicCamera;

	private Transform mEnemy;
	
	private Vector3 localPos;
	private Transform mParent;

	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;
		localPos = cinematicCamera.transform.localPosition;
		mParent = cinematicCamera.transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BossDied(Enemy _mEnemy){
		mEnemy = _mEnemy.transform;
		cinematicCamera.enabled = true;
		mainCamera.enabled = false;
		Time.timeScale = 0.05f;
		StartCoroutine(RestoreCam());

	}

	IEnumerator RestoreCam(){
		float tempTime = Time.realtimeSinceStartup;
		// Uses real time because at a timeScale of 0.05 a scaled wait would last twenty times
		// longer.
		while (Time.realtimeSinceStartup < tempTime + 2.5f) {
			yield return null;
		}
		cinematicCamera.enabled = false;
		mainCamera.enabled = true;
		Time.timeScale = 1;
		mEnemy = null;
		cinematicCamera.transform.parent = mParent;
		cinematicCamera.transform.localPosition = localPos;

	}
	
	void LateUpdate(){
		if(mEnemy != null){
			cinematicCamera.transform.LookAt(mEnemy.position);
		}
	}
}
