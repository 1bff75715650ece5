/*
 * On enable, and only while the game state is InGame, spawns pairEnemies pairs of pooled enemies,
 * one pair every 0.5 seconds plus one frame.
 */
using UnityEngine;
using System.Collections;

public class Boss03Ataque03 : MonoBehaviour {
	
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
			
			// The sideways offset is i*4-12, which gives -12, -8, -4, 0 and 4 for the default 5
			// pairs. The first enemy stands one unit ahead and the second 50 units ahead, and both
			// are clamped to ±18 in x and z.
			newEnemy.transform.position=transform.position+transform.forward+transform.right*(i*4-12);
			Vector3 futurePos=newEnemy.transform.position;
			futurePos.x=Mathf.Clamp(futurePos.x,-18,18);
			futurePos.z=Mathf.Clamp(futurePos.z,-18,18);
			newEnemy.transform.position=futurePos;
			// Deactivated and handed to WaitAndActiveEnemy to reappear after 0.01 seconds, with
			// false as the last argument, then registered with Sector.
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,false);
			Sector.instance.CreatedManualEnemy(newEnemy);
			
			instance=PoolEnemies.instance.PoolEnemy(mEnemyName);
			newEnemy=instance.GetComponent<Enemy>();
			
			newEnemy.transform.position=transform.position+transform.forward*50+transform.right*(i*4-12);
			futurePos=newEnemy.transform.position;
			futurePos.x=Mathf.Clamp(futurePos.x,-18,18);
			futurePos.z=Mathf.Clamp(futurePos.z,-18,18);
			newEnemy.transform.position=futurePos;
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,false);
			Sector.instance.CreatedManualEnemy(newEnemy);
			
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
}
