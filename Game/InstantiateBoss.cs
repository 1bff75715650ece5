/*
 * Spawns a set of pooled bosses at this object's position each time the game state becomes InGame,
 * then switches DynamicScene to one fixed pattern. Start subscribes to GameManager's state
 * changes, and each change runs a coroutine that does nothing for other states.
 */
using UnityEngine;
using System.Collections;

public class InstantiateBoss : MonoBehaviour {

	public string[] prefabNames;
	public float offsetTime;
	public int specialPatternIndex = 1;
	// Use this for initialization
	void Start () {



		GameManager.instance.gameStateChanged += OnGameStateChanged;

	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGameStateChanged(GameManager.GameState mState){
		StartCoroutine (_OnGameStateChanged (mState));
	}

	IEnumerator _OnGameStateChanged(GameManager.GameState mState){

		if(mState == GameManager.GameState.InGame){
			// The spawn is delayed by offsetTime seconds after entering InGame.
			yield return new WaitForSeconds (offsetTime);
			foreach (string prefabName in prefabNames) {

				// Null or empty names are skipped, so array slots can be left blank.
				if(!string.IsNullOrEmpty(prefabName)){


					GameObject instance = PoolEnemies.instance.PoolEnemy(prefabName);
					
					Enemy newEnemy = instance.GetComponent<Enemy> ();
					
					
					newEnemy.transform.position = transform.position;
					
					newEnemy.gameObject.SetActive (false);
					StaticTools.WaitAndActiveEnemy (newEnemy.gameObject , 0.01f, true);
					Sector.instance.CreatedManualEnemy (newEnemy);

				}
			}

			DynamicScene mDynamicScene = DynamicScene.instance;
			
			// Active patterns are switched off before specialPatternIndex is started.
			mDynamicScene.DesactivePatterns ();
			
			mDynamicScene.ManualPattern(specialPatternIndex);
			yield return new WaitForSeconds(5);
		}
	}
}
