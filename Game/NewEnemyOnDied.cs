/*
 * Creates one inactive copy of enemyToClone at each transform in Points ahead of time, then
 * activates all of them when the Enemy on this object dies.
 */
using UnityEngine;

public class NewEnemyOnDied : MonoBehaviour {

	private Enemy mEnemy;
	
	public GameObject enemyToClone; 
	public Transform[] Points;
	
	private GameObject[] enemies;
	
	
	// Use this for initialization
	void Start () {
		// OnEnable calls Start before Unity does, and Unity then calls Start once more. This guard
		// stops that second call and any re-enable from building another set of copies.
		if( enemies != null ) return;
		
		enemies = new GameObject[Points.Length];
		
		int index = 0;
		foreach( Transform t in Points){
			enemies[index] = Instantiate( enemyToClone , t.position , t.rotation );
			enemies[index].SetActive(false);
			
			index ++;
		}
	}
	
	void OnEnable(){
		Start();
		
		mEnemy = GetComponent<Enemy>();
		// Subscribed on every enable and removed in OnDisable, so the handler is never attached
		// twice.
		mEnemy.OnEnemyDied += Died;
	}
	
	void OnDisable(){
	
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
		
	}

	void Died( Enemy mEnemy ){
		int index = 0;
		
		foreach( Transform t in Points){
			
			// The null check skips copies that were destroyed after they were created.
			if ( enemies[index]!= null)	enemies[index].SetActive(true);
			
			index ++;
		}
	}

}
