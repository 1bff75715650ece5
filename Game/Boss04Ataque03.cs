/*
 * While the game state is InGame, enabling the object spawns pairEnemies pairs of pooled enemies,
 * one pair every 0.5 seconds plus one frame.
 */
using UnityEngine;
using System.Collections;

public class Boss04Ataque03 : MonoBehaviour {
	
	public string mEnemyName;
	
	public int pairEnemies=5;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()   {
		StaticTools.ResetAcumulatedTime();
		
		if(GameManager.instance.gameState==GameManager.GameState.InGame) {
			StartCoroutine(InstantiateEnemies());
		}
	}
	
	IEnumerator InstantiateEnemies() {
		
		for(int i=0;i<pairEnemies;i++) {
			
			yield return null;
			
			GameObject instance=PoolEnemies.instance.PoolEnemy(mEnemyName);
			Enemy newEnemy=instance.GetComponent<Enemy>();
			
			// Pair i is offset sideways by i*4-12, so the default 5 pairs sit at -12, -8, -4, 0
			// and 4. One enemy is one unit ahead and the other 50 units ahead, both clamped to ±18
			// in x and z.
			newEnemy.transform.position=transform.position+transform.forward+transform.right*(i*4-12);
			Vector3 futurePos=newEnemy.transform.position;
			futurePos.x=Mathf.Clamp(futurePos.x,-18,18);
			futurePos.z=Mathf.Clamp(futurePos.z,-18,18);
			newEnemy.transform.position=futurePos;
			// Hidden first, then reactivated by WaitAndActiveEnemy after 0.01 seconds with true as
			// the last argument, and registered with Sector.
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,true);
			Sector.instance.CreatedManualEnemy(newEnemy);
			
			instance=PoolEnemies.instance.PoolEnemy(mEnemyName);
			newEnemy=instance.GetComponent<Enemy>();
			
			newEnemy.transform.position=transform.position+transform.forward*50+transform.right*(i*4-12);
			futurePos=newEnemy.transform.position;
			futurePos.x=Mathf.Clamp(futurePos.x,-18,18);
			futurePos.z=Mathf.Clamp(futurePos.z,-18,18);
			newEnemy.transform.position=futurePos;
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,true);
			Sector.instance.CreatedManualEnemy(newEnemy);
			
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
}
