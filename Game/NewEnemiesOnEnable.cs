/*
 * Each time the object is enabled during play, it spawns pooled enemy pairs in front of itself and
 * registers them with the sector. pairEnemies gives the pair count for each successive enable.
 */
using UnityEngine;
using System.Collections;

public class NewEnemiesOnEnable : MonoBehaviour {

	public string mEnemyName, mEnemyName2;
	public int[] pairEnemies;
	private int numEnables;
	void Start () {


	}
	
	void OnEnable () {
		StaticTools.ResetAcumulatedTime();


		if(GameManager.instance.gameState == GameManager.GameState.InGame)
		{
			StartCoroutine(InstantiateEnemies());
		}

		numEnables++;
		// Capped at the last index, so later enables keep using the final count.
		numEnables = Mathf.Clamp(numEnables, 0, pairEnemies.Length-1);

	}

	IEnumerator InstantiateEnemies(){

	
		// Each step spawns a pair: one just ahead and one 50 units ahead, spread sideways 4 units
		// apart from -12 (i=0 at -12, i=3 at 0). The count is read before OnEnable moves numEnables on.
		int numPairs = pairEnemies[numEnables];
		for (int i = 0; i < numPairs; i++)
		{
			yield return null;

			GameObject newObjectEnemy = PoolEnemies.instance.PoolEnemy(mEnemyName);
			Enemy newEnemy = newObjectEnemy.GetComponent<Enemy>();
			newEnemy.transform.position = transform.position + transform.forward + (transform.right*((i*4) - 12));

			// The enemy stays inactive after being placed and is passed to
			// StaticTools.WaitAndActiveEnemy with a 0.01 delay.
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,true);

			Sector.instance.CreatedManualEnemy(newEnemy);
			
			
			newObjectEnemy = PoolEnemies.instance.PoolEnemy(mEnemyName2);
			newEnemy = newObjectEnemy.GetComponent<Enemy>();
			newEnemy.transform.position = transform.position + (transform.forward*50) + (transform.right*((i*4) - 12));
			
			newEnemy.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(newEnemy.gameObject,0.01f,true);
			
			Sector.instance.CreatedManualEnemy(newEnemy);

			// Pairs are spawned half a second apart, so 3 pairs take a little over 1.5 seconds.
			yield return new WaitForSeconds(0.5f);
				
		}
		
	}

}
