/*
 * Spawns pooled enemies of one prefab name, in pairs, on a fixed interval while the game is in
 * play. OnEnable picks the interval and pair count from Sector's difficulty and starts an endless
 * loop. After each wait, the loop resets StaticTools' accumulated time and, only in the InGame
 * state, starts a separate spawning coroutine. Each pair puts one enemy just ahead of this object
 * and one 50 units ahead, both clamped to the play area and registered with Sector.
 */
using UnityEngine;
using System.Collections;

public class InstantateEnemySeconds : MonoBehaviour {

	public string mEnemyName;
	public float mTime = 5;
	public int pairEnemies = 5;


	void OnEnable () {
		// Difficulty 1 gives 30 s and 1 pair, 2 gives 20 s and 2 pairs, 3 gives 15 s and 2 pairs,
		// and 4 or above gives 10 s and 2 pairs. Any other value keeps the inspector values.
		if(Sector.instance.GetDifficult() == 1){
			mTime = 30;
		}
		if(Sector.instance.GetDifficult() == 2){
			mTime = 20;
		}
		if(Sector.instance.GetDifficult() == 3){
			mTime = 15;
		}
		if(Sector.instance.GetDifficult() >= 4){
			mTime = 10;
		}
		
		if(Sector.instance.GetDifficult() == 1){
			pairEnemies = 1;
		}
		if(Sector.instance.GetDifficult() == 2){
			pairEnemies =  2;
		}
		if(Sector.instance.GetDifficult() == 3){
			pairEnemies = 2;
		}
		if(Sector.instance.GetDifficult() >= 4){
			pairEnemies = 2;
		}
		StartCoroutine (mUpdate ());
	}

	IEnumerator mUpdate(){

	
		// Unity stops this loop when the object is disabled, and enabling it again starts a new
		// one.
		while(true){

			yield return new WaitForSeconds(mTime);
			
			StaticTools.ResetAcumulatedTime();
			
			if(GameManager.instance.gameState == GameManager.GameState.InGame){
				
				StartCoroutine(InstantiateEnemies());

		
			}
		
		}

	}

	
	IEnumerator InstantiateEnemies(){

		// Example: i = 0 and i = 1 give side offsets of -12 and -8 units along transform.right.
		for (int i = 0; i < pairEnemies; i++) {
			

			yield return null;
			
			
			GameObject instance = PoolEnemies.instance.PoolEnemy(mEnemyName);
			
			Enemy newEnemy = instance.GetComponent<Enemy> ();

			newEnemy.transform.position = transform.position + transform.forward + transform.right * ( (i * 4) - 12 );

			Vector3 futurePos = newEnemy.transform.position;
			// Keeps x and z within -18..18. Example: the far enemy at z = 50 ends up at z = 18.
			futurePos.x = Mathf.Clamp (futurePos.x, -18, 18);
			futurePos.z = Mathf.Clamp (futurePos.z, -18, 18);
			newEnemy.transform.position = futurePos;
			
			// Disabled here and switched back on by WaitAndActiveEnemy after 0.01 s.
			newEnemy.gameObject.SetActive (false);
			StaticTools.WaitAndActiveEnemy (newEnemy.gameObject , 0.01f, false);
			Sector.instance.CreatedManualEnemy (newEnemy);



			instance = PoolEnemies.instance.PoolEnemy(mEnemyName);
			
			newEnemy = instance.GetComponent<Enemy> ();
			
			newEnemy.transform.position = transform.position + transform.forward * 50 + transform.right * ( (i * 4) - 12 );
			
			futurePos = newEnemy.transform.position;
			futurePos.x = Mathf.Clamp (futurePos.x, -18, 18);
			futurePos.z = Mathf.Clamp (futurePos.z, -18, 18);
			newEnemy.transform.position = futurePos;
			
			newEnemy.gameObject.SetActive (false);
			StaticTools.WaitAndActiveEnemy (newEnemy.gameObject , 0.01f, false);
			Sector.instance.CreatedManualEnemy (newEnemy);

			// A pair takes one frame plus half a second, so two pairs finish well inside even the
			// 10 s interval.
			yield return new WaitForSeconds(0.5f);
		}
	}
}
