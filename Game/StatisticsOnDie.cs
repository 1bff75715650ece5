/*
 * Reports this enemy's death to EndGameStatistics as a boss and/or miniboss kill, based on the two
 * flags.
 */
using UnityEngine;

public class StatisticsOnDie : MonoBehaviour {
	
	public bool boss = true;
	public bool miniBoss;

	Enemy mEnemy;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled enemy reports nothing and
	/// re-enabling it does not subscribe twice.
	/// </summary>
	void OnEnable()
	{
		Start();

		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied += Died;
	}

	void OnDisable()
	{
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
	}
	
	void Died (Enemy mEnemy)
	{
		if (boss)
		{
			EndGameStatistics.instance.Boss();
		}

		if (miniBoss)
		{
			EndGameStatistics.instance.MiniBoss();
		}
	}
}
