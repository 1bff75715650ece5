/*
 * Runs one wave of enemy groups in order. Crowd starts its MiniCrowd entries one at a time and
 * subscribes to each entry's finish event. When that event fires it starts the next entry, and
 * after the last one it raises OnCrowdFinished. For boss and mini-boss kinds it first waits for
 * the shared Sector.currentEnemies list to empty, with two-second pauses on either side. Each
 * MiniCrowd spawns its InfoEnemy entries, counts their deaths up to minEnemiesToDie, and also adds
 * random extra pooled enemies scaled by sector difficulty, which Sector tracks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crowd : MonoBehaviour{
	
	public MiniCrowd[] miniCrowds;
	public CrowdKind kind;
	
	/// <summary>
	/// Index of the mini-crowd that is running, with -1 meaning none has started. FinishMiniCrowd
	/// needs it to point at the entry whose event it is subscribed to.
	/// </summary>
	int currentMiniCrowd = -1;
	
	public event Action OnCrowdFinished;
	
	public enum CrowdKind {
		A,
		B,
		C,
		MiniBoss,
		Boss,
		P,
		EASY
	}
	
	public void Init(){
		StartCoroutine( _Init());
	}
	
	IEnumerator _Init(){
		
		// Resetting to -1 and then incrementing makes every Init start again from entry 0.
		currentMiniCrowd = -1;
		
		currentMiniCrowd ++;
		
		// With an empty miniCrowds array nothing starts and OnCrowdFinished is never raised.
		if ( currentMiniCrowd < miniCrowds.Length ){
			miniCrowds[currentMiniCrowd].OnMiniCrowdFinished += FinishMiniCrowd;

			if ( kind == CrowdKind.Boss || kind == CrowdKind.MiniBoss  ){
				// Setting this flag makes ExtraEnemyDifficult return early, so boss groups get no
				// random extras.
				miniCrowds[currentMiniCrowd].bossOrMiniBoos = true;
			
				yield return new WaitForSeconds( 2f );
				
				// Polled once per frame, so enemies left over from earlier groups must all be
				// removed before the boss group spawns.
				while( Sector.currentEnemies.Count > 0 ){
					yield return null;
				}
				
				yield return new WaitForSeconds( 2f );
			
			}
			
			miniCrowds[currentMiniCrowd].Init();
		
		}
		
		yield return null;
	}
	
	public void FinishMiniCrowd(){
		
		// Died keeps raising the event for each death past minEnemiesToDie. Removing the handler
		// here stops those extra deaths from advancing the sequence again.
		miniCrowds[currentMiniCrowd].OnMiniCrowdFinished -= FinishMiniCrowd;
		
		currentMiniCrowd ++;
		
		// Later entries start straight away, because the boss wait in _Init only ever applies to
		// the first entry.
		if ( currentMiniCrowd < miniCrowds.Length ){
			miniCrowds[currentMiniCrowd].OnMiniCrowdFinished += FinishMiniCrowd;
			miniCrowds[currentMiniCrowd].Init();
		}else{
			if ( OnCrowdFinished != null )OnCrowdFinished( );
		
		}
	}
	
}
[Serializable]
public class MiniCrowd{
	
	public bool showContent;
	
	/// <summary>
	/// Only deaths of this entry's infoEnemies are counted. The random extras are wired to Sector
	/// instead.
	/// </summary>
	public int minEnemiesToDie = 0;
	public InfoEnemy[] infoEnemies;
	
	int currentEnemiesDied = 0;
	
	public bool bossOrMiniBoos = false;
	
	public int specialPatternIndex = -1;
	
	public event Action OnMiniCrowdFinished;
	
	public void Init(){
		
		// A value of -1 means the usual scene patterns run; any other value switches them off and
		// forces that one pattern.
		if ( specialPatternIndex != -1 ){
			DynamicScene mDynamicScene = DynamicScene.instance;
			mDynamicScene.DesactivePatterns();
			mDynamicScene.ManualPattern(specialPatternIndex);
		}else{
			DynamicScene mDynamicScene = DynamicScene.instance;
			mDynamicScene.ActivePatterns();
		}
	
		currentEnemiesDied = 0;
		
		StaticTools.ResetAcumulatedTime();
		
		foreach(InfoEnemy mInfoEnemy in infoEnemies){
			
			Enemy enemy;
			
			if ( mInfoEnemy.isPrefab ){
				// Pooled entries take their prefab name from enemyKind every time, overwriting
				// whatever enemyPrefabName already held.
				mInfoEnemy.enemyPrefabName = mInfoEnemy.enemyKind.ToString();
				
				GameObject go = PoolEnemies.instance.PoolEnemy( mInfoEnemy.enemyPrefabName );
				enemy = go.GetComponent<Enemy>();
				
				// With a spawn point the enemy is placed there and the last argument is false.
				// Without one it is passed true, the same flag NewEnemyOnDiedPrefab passes as
				// randomPos.
				if ( mInfoEnemy.spawnPoint != null ){
					enemy.transform.position = mInfoEnemy.spawnPoint.position;
					enemy.transform.rotation = mInfoEnemy.spawnPoint.rotation ;
					
					enemy.gameObject.SetActive(false);
					StaticTools.WaitAndActiveEnemy( enemy.gameObject , 0.1f , false );
				}else{
					enemy.gameObject.SetActive(false);
					StaticTools.WaitAndActiveEnemy( enemy.gameObject , 0.1f , true );
				}
				
			}else{
				// The non-pooled path reads spawnPoint directly, so such entries need one.
				// Activation here is delayed by 0.5 s instead of 0.1 s.
				GameObject go =  UnityEngine.Object.Instantiate( mInfoEnemy.enemyObject , mInfoEnemy.spawnPoint.position , mInfoEnemy.spawnPoint.rotation ) as GameObject ;
				enemy = go.GetComponent<Enemy>();
				
				enemy.gameObject.SetActive(false);
				StaticTools.WaitAndActiveEnemy( enemy.gameObject , 0.5f , false );
			}
			
			// Two handlers are attached: this entry's death count and GameManager's notification.
			enemy.OnEnemyDied += Died;
			enemy.OnEnemyDied += GameManager.instance.EnemyIsDead;
			
			Sector.currentEnemies.Add( enemy );
			
		}
		
		// Each call adds difficulty minus one extras, so two calls add twice that. For example, at
		// difficulty 3 the loop runs for i = 1 and 2, giving four extras.
		ExtraEnemyDifficult();
		ExtraEnemyDifficult();
		
	}
	

	
	void ExtraEnemyDifficult(){
		
		if(bossOrMiniBoos) return;
		
		for ( int i = 1; i < Sector.instance.GetDifficult() ; i++){
			Debug.Log("Extra enemy difficult");
			
			// The extra borrows the spawn point of entry i-1, clamped to the last entry. With
			// three entries and i = 5 it uses entry 2.
			int nubmerMin = i-1;
			nubmerMin = Mathf.Clamp(nubmerMin , 0 , infoEnemies.Length-1);
			
			infoEnemies[nubmerMin].enemyPrefabName = infoEnemies[nubmerMin].enemyKind.ToString();
			
			Enemy enemy;
			
			
			string mEnemyPrefabName = "Enemi_MosquitoA";
			
			// Each later threshold overwrites the earlier choices, which splits 0..1 into eight
			// bands of 0.125. For example, 0.6 passes the 0.5 check but not 0.625, so it keeps the
			// fifth name.
			float probability = UnityEngine.Random.value;
			
			if ( probability > 0.125f ) mEnemyPrefabName = "Enemi_MosquitoB";
			if ( probability > 0.25f ) mEnemyPrefabName = "Enemi_MosquitoF";
			if ( probability > 0.375f ) mEnemyPrefabName = "Enemy_misil_quick";
			if ( probability > 0.5f ) mEnemyPrefabName = "Enemy_zombieAAA";
			if ( probability > 0.625f ) mEnemyPrefabName = "Enemi_shoot_granada";
			if ( probability > 0.75f ) mEnemyPrefabName = "Enemi_MosquitoD";
			if ( probability > 0.875f ) mEnemyPrefabName = "Enemy_zombie";
			
			
			GameObject go = PoolEnemies.instance.PoolEnemy( mEnemyPrefabName );
			enemy = go.GetComponent<Enemy>();
			
			if ( infoEnemies[nubmerMin].spawnPoint != null ){
				enemy.transform.position = infoEnemies[nubmerMin].spawnPoint.position;
				enemy.transform.rotation = infoEnemies[nubmerMin].spawnPoint.rotation ;
				
				enemy.gameObject.SetActive(false);
				StaticTools.WaitAndActiveEnemy( enemy.gameObject , 0.1f , false );
			}else{
				enemy.gameObject.SetActive(false);
				StaticTools.WaitAndActiveEnemy( enemy.gameObject , 0.1f , true );
			}

			// Sector tracks this enemy in currentEnemies and notifies GameManager, but the extra
			// does not count toward minEnemiesToDie.
			Sector.instance.CreatedManualEnemy( enemy );
			
		}
		
	}
	
	void Died(Enemy mEnemy){
		
		// Removing the enemy from the shared list is what lets a later boss group's wait in Crowd
		// finish.
		Sector.currentEnemies.Remove( mEnemy );
		
		currentEnemiesDied ++ ;
		
		// Because the check is >= rather than ==, every death after the threshold raises the event
		// again.
		if ( currentEnemiesDied >= minEnemiesToDie ){
			if ( OnMiniCrowdFinished != null )OnMiniCrowdFinished( );
		}
		
	}
	
}
[Serializable]
public class InfoEnemy{
	
	public bool showContent;
	
	public GameObject enemyObject;
	public ENEMIES enemyKind;
	public string enemyPrefabName;
	public Transform spawnPoint;
	public bool isPrefab = true;
	
}
