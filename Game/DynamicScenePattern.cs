using UnityEngine;

/// <summary>
/// Turns random patterns off and starts its special pattern while its Enemy is enabled; when that
/// Enemy dies, it turns random patterns back on.
/// </summary>
public class DynamicScenePattern : MonoBehaviour {

	private Enemy mEnemy;
	public int specialPatternIndex;
	DynamicScene mDynamicScene;
	// Use this for initialization
	void Start () {
		mDynamicScene = DynamicScene.instance;
		mDynamicScene.DesactivePatterns();
		mDynamicScene.ManualPattern( specialPatternIndex );
	}
	
	void OnEnable()
	{
		// Calls Start on every enable, so the pattern restarts when the object is reused.
		Start();
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied += Died;
	}

	void OnDisable()
	{
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
	}

	void Died(Enemy enemy)
	{
		mDynamicScene.ActivePatterns();
	}
}
