/*
 * Plays the boss music when this object is enabled and returns to the in-game music when its Enemy
 * dies and no enemy in Sector.currentEnemies still carries a BossMusic. The audio id comes from a
 * parent MasterAudioID, or stays -1 without one.
 */
using UnityEngine;

public class BossMusic : MonoBehaviour {

	Enemy mEnemy;
	int _id	=	-1;

	public BossMusic()
	{
	}


	void Start(){
			if(GetComponentInParent< MasterAudioID>()){
				_id = GetComponentInParent< MasterAudioID>().ma_ID;
			}
	}

	void OnEnable () {
				// On first enable this runs before Start, so the id is looked up here too.
				Start();
				PixelSound.FireEvent("bossmusic", transform.position, _id );
				mEnemy	=	GetComponent<Enemy> ();
				mEnemy.OnEnemyDied		 +=	Died;
	}
	
	void OnDisable(){
		mEnemy	=	GetComponent<Enemy> ();
		mEnemy.OnEnemyDied		 -=	Died;		
	}
	
	void Died(Enemy mEnemy){
		int bossCount = 0;
		foreach (Enemy e in Sector.currentEnemies) {
			if(e.GetComponent<BossMusic>()){
				bossCount++;
			}
		}
		Debug.Log("Boss died " + bossCount);
		// The in-game track returns only when the count reaches zero, so with several bosses only
		// the last death switches music.
		if(bossCount<=0){
			PixelSound.FireEvent("ingamemusic", transform.position,_id );
		}
	}
		
}
