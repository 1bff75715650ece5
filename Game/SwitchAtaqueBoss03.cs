/*
 * After initTime, cycles forever through three attack objects, keeping exactly one active at a
 * time. Each attack stays active for its own time, so one full cycle lasts mTime01+mTime02+mTime03
 * plus one frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SwitchAtaqueBoss03 : MonoBehaviour {
	
	public GameObject ataque01;
	public GameObject ataque02;
	public GameObject ataque03;

	public float mTime01;
	public float mTime02;
	public float mTime03;


	public float initTime = 3;
	
	
	// Use this for initialization
	void Start () {
		StartCoroutine(_Update());
	}

	IEnumerator _Update()
	{
		yield return new WaitForSeconds(initTime);

		while (true)
		{
			yield return null;
			
			ataque01.SetActive(true);
			ataque02.SetActive(false);
			ataque03.SetActive(false);
			
			yield return new WaitForSeconds(mTime01);
			
			ataque01.SetActive(false);
			ataque02.SetActive(true);
			ataque03.SetActive(false);
			
			yield return new WaitForSeconds(mTime02);
			
			ataque01.SetActive(false);
			ataque02.SetActive(false);
			ataque03.SetActive(true);
			
			yield return new WaitForSeconds(mTime03);
		}
	}
}
