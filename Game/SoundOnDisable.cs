/*
 * Fires soundEvent each time this object is disabled, or when ForceSound is called, once avoidTime
 * has counted down to zero.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundOnDisable : MonoBehaviour {
	
	public bool debug = false;
	
	public int avoidTime = 0;
	
	public string soundEvent = "mosquitobite";
	
	int _id = -1;
	
	/// <summary>
	/// ForceSound runs the same path as a disable, including the avoidTime decrement.
	/// </summary>
	public void ForceSound(){
	
		OnDisable();
	}
	
	void OnDisable(){
		
		// Every call lowers the counter first. With avoidTime 2, the first disable brings it to 1
		// and stays silent, the second brings it to 0 and plays, and every later call plays.
		avoidTime--;
		
		if(GetComponentInParent<MasterAudioID>()){
			_id =  GetComponentInParent<MasterAudioID>().ma_ID;
		}

		if( avoidTime <= 0 ){
			if ( debug ) Debug.Log( "lanzando: " + soundEvent );
			PixelSound.FireEvent( soundEvent , transform.position , _id );
		}
	}
}
