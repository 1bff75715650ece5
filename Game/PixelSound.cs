/*
 * Fires a MasterAudio custom event at a world position. The scene's MasterAudio is found on first
 * use and cached in a static field, and the event is dropped while none exists.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PixelSound{

	public static MasterAudio ma_instance = null;

	public static void FireEvent( string _event , Vector3 pos , int id = -1){
		
		if( ma_instance == null ){
			ma_instance = Object.FindObjectOfType(typeof(MasterAudio)) as MasterAudio;
		}
		
		if( ma_instance != null ){
			MasterAudio.FireCustomEvent( _event , pos,false,id);
		}
	}

}
