/*
 * Switches the music when a mini-boss appears and returns to the in-game music once no enemy in
 * the sector's current list carries this component; the audio id comes from a MasterAudioID in the
 * parents.
 */
using UnityEngine;

public class MiniBossMusic : MonoBehaviour {
	private Enemy mEnemy;
	private int _id;

	// Use this for initialization
	void Start () {

		if(gameObject.GetComponentInParent<MasterAudioID>()){
			_id = gameObject.GetComponentInParent<MasterAudioID>().ma_ID;
		}
	}

	void OnEnable(){
		// OnEnable runs before Start, so the id is looked up here too.
		Start();
		PixelSound.FireEvent("minibossmusic", transform.position, _id);

				
		mEnemy = GetComponent<Enemy>();
		// Removed again in OnDisable, so a pooled enemy that is re-enabled holds a single handler.
		mEnemy.OnEnemyDied += Died;		
	}

	void OnDisable(){

		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;

	}

	void Died(Enemy mEnemy){
		int miniBossCounter = 0;
		foreach (Enemy tEnemy in Sector.currentEnemies) {
			if(tEnemy.GetComponent<MiniBossMusic>()){
				miniBossCounter++;
			}
		}

		Debug.Log ("MiniBoss died "+miniBossCounter);

		if(miniBossCounter <= 0){
			PixelSound.FireEvent("ingamemusic", transform.position, _id);

		}
	}

}
