/*
 * Counts the player's entry into the tutorial trigger on the parent TutorialManager, then disables
 * itself so each trigger counts once.
 */
using UnityEngine;

public class TutoTrigger01 : MonoBehaviour {

	TutorialManager mTutorial;

	// Use this for initialization
	void Start () {
		mTutorial = GetComponentInParent<TutorialManager>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 10)
		{

			mTutorial.numTriggers ++;
			gameObject.SetActive(false);
		}
	}
}
