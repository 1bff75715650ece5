/*
 * Plays the eventSound audio event at this object's position when the Enemy on it dies, passing an
 * id taken from the nearest MasterAudioID in its parents.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundOnDie : MonoBehaviour {

	private Enemy mEnemy;
	
	public string eventSound = "enemydestroy";
	
	int _id = -1;
	
	
	// Use this for initialization
	void Start () {
		// The id stays -1 when no MasterAudioID is found on this object or any parent.
		if(GetComponentInParent<MasterAudioID>()){
			_id =  GetComponentInParent<MasterAudioID>().ma_ID;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		// Start is called on every enable, so the id is read again each time the object is reused.
		Start();
	
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied += Died;
	}
	
	void OnDisable(){
	
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
		
	}

	void Died( Enemy mEnemy ){
		PixelSound.FireEvent( eventSound , transform.position , _id );
	}

}
