/*
 * On enable, it hides all randomObjects a frame later, then next frame shows at most one.
 * Random.Range(-1, 4n) yields 4n+1 outcomes, and only the n in 0..n-1 show anything.
 */
using UnityEngine;
using System.Collections;

public class RandomSuelo : MonoBehaviour {

	public GameObject[] randomObjects;

	void OnEnable () {
		StartCoroutine(_OnEnable());
	}

	IEnumerator _OnEnable () {
		yield return null;
		foreach (GameObject mGameObject in randomObjects) {
			mGameObject.SetActive(false);
		}
		yield return null;
		int randIndex = Random.Range(-1, randomObjects.Length * 4);
		if(randIndex >= 0 && randIndex < randomObjects.Length)
			randomObjects[randIndex].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
