/*
 * Passes this enemy's death to the player's ShowCinematicCamera and fires the bullet_time sound
 * event at this position.
 */
using UnityEngine;

public class CinematicOnDie : MonoBehaviour
{
	Enemy mEnemy;
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	void OnEnable()
	{
		Start();
		mEnemy = GetComponent<Enemy>();
		// Subscribing here and unsubscribing in OnDisable keeps one handler for each period the
		// object is enabled.
		mEnemy.OnEnemyDied += Died;
	}

	void OnDisable()
	{
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyDied -= Died;
	}

	void Died(Enemy mEnemy)
	{
		CharControlller.instance.GetComponent<ShowCinematicCamera>().BossDied(mEnemy);
		PixelSound.FireEvent("bullet_time", transform.position, -1);
	}
}
