/*
 * Stops and clears this particle system and its children if it starts within 3 seconds of the
 * level loading.
 */
using UnityEngine;

public class AvoidEarlyPlayOnAwake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Time.timeSinceLevelLoad<3) {
			GetComponent<ParticleSystem>().Stop(true);
    		GetComponent<ParticleSystem>().Clear(true);
		}
	}
	
}
