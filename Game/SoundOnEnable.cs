/*
 * Fires soundEvent each time this object is enabled, once avoidTime has counted down to zero,
 * using an id taken from the nearest MasterAudioID in its parents.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundOnEnable : MonoBehaviour {

	public bool debug = false;
	public int avoidTime = 0;
	
	public string soundEvent = "mosquitobite";
	
	int _id = -1;
	
	void OnEnable(){
		
		// The counter is lowered before the check. With avoidTime 1, the very first enable brings
		// it to 0 and already plays.
		avoidTime--;
		
		if(GetComponentInParent<MasterAudioID>()){
			_id =  GetComponentInParent<MasterAudioID>().ma_ID;
		}
		
		if( avoidTime <= 0 ){
			if ( debug ) Debug.Log( "lanzando: " + soundEvent + " " + _id );
			PixelSound.FireEvent( soundEvent , transform.position , _id );
		}
	}
}
