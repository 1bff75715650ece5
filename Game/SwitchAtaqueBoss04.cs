/*
 * After initTime, alternates between two attack objects forever. Each time the second attack
 * starts, a side coroutine hides ataque02_final and shows it again mTime02_negativo seconds before
 * that phase ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class SwitchAtaqueBoss04 : MonoBehaviour {
	
	public GameObject ataque01;
	public GameObject ataque02;
	
	public GameObject ataque02_final;

	public float mTime01;
	public float mTime02;
	public float mTime02_negativo;
	
	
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

			yield return new WaitForSeconds(mTime01);
			
			ataque01.SetActive(false);
			ataque02.SetActive(true);
			
			StartCoroutine(Ataque02_final());
			
			yield return new WaitForSeconds(mTime02);
		}
	}

	IEnumerator Ataque02_final()
	{
		ataque02_final.SetActive(false);
		// For example, with mTime02 = 5 and mTime02_negativo = 1, the final part appears 4 seconds
		// into the phase. It then stays active until the next cycle hides it.
		yield return new WaitForSeconds(mTime02 - mTime02_negativo);
		ataque02_final.SetActive(true);
	}
}
