/*
 * When the Enemy on this object dies, takes numEnemis enemies named prefabName from the pool at
 * its position and registers each one with Sector.
 */
using UnityEngine;

public class NewEnemyOnDiedPrefab : MonoBehaviour {

	private Enemy mEnemy;
	
	public int numEnemis;
	public string prefabName;
	
	public bool randomPos = false;
	
	// Use this for initialization
	void Start () {

	}
	
	void OnEnable(){
		
		mEnemy = GetComponent<Enemy>();
		// The subscription is paired with the removal in OnDisable, so the handler is attached
		// once per enable.
		mEnemy.OnEnemyDied += Died;
	}
	
	void OnDisable(){
	
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
		
	}

	void Died( Enemy mEnemy ){
		for ( int i = 0; i<numEnemis ; i ++){
			
			GameObject go= PoolEnemies.instance.PoolEnemy( prefabName );
			// All spawned enemies start at the dying enemy's position.
			go.transform.position = transform.position;
			
			if ( randomPos){
				go.gameObject.SetActive(false);
				// With randomPos set, the enemy is activated after 0.01 s with the flag true;
				// otherwise it appears immediately where it died.
				StaticTools.WaitAndActiveEnemy( go.gameObject , 0.01f , randomPos );
			}else{
				go.gameObject.SetActive(true);
			}

			Sector.instance.CreatedManualEnemy( go.GetComponent<Enemy>() );
			
		}
	}

}
