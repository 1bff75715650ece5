/*
 * Gives each object an integer ID when it wakes.
 */
using UnityEngine;

public class MasterAudioID : MonoBehaviour {
	public int ma_ID;

	void Awake(){
		// Elapsed milliseconds plus a random integer from 0 to 1073741822.
		ma_ID = (int)(Time.time*1000f) + Random.Range(0, 1073741823);
	}

	void Update () {
	
	}
}
