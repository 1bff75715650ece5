/*
 * Spawns each named pooled enemy once at this object's position, 4 seconds after Start, but only
 * when Sector's difficulty is 2 or higher. Empty names are skipped. Each spawn is disabled, then
 * activated by WaitAndActiveEnemy after 0.01 s and registered with Sector.
 */
using UnityEngine;
using System.Collections;

public class InstantiateBossDifficult : MonoBehaviour {
	
	public string[] prefabNames;

	// Use this for initialization
	void Start () {
		if (Sector.instance.GetDifficult () >= 2) {
			StartCoroutine(mStart ());
		}
	}

	IEnumerator mStart(){
		
		yield return new WaitForSeconds (4f);
		
		StaticTools.ResetAcumulatedTime();
		
		foreach (string prefabName in prefabNames) {

			if(!string.IsNullOrEmpty(prefabName)){
			GameObject instance = PoolEnemies.instance.PoolEnemy(prefabName);
			
			Enemy newEnemy = instance.GetComponent<Enemy> ();
			
			
			newEnemy.transform.position = transform.position;
			
			newEnemy.gameObject.SetActive (false);
			StaticTools.WaitAndActiveEnemy (newEnemy.gameObject , 0.01f, true);
			Sector.instance.CreatedManualEnemy (newEnemy);
			}
		}
		
	}
}
