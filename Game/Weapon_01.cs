/*
 * Fires pooled bullets from this weapon in straight lines on a timer. Start builds and hides the
 * pool. Update counts toward cadencia, calls AutoFire OnFirePreTime ahead of each shot, then
 * starts FireBullet. FireBullet takes the next bullet round-robin and moves it until its lifeTime
 * ends or its stop flag is set.
 */
using UnityEngine;
using System.Collections;

public class Weapon_01: Weapon {

public Bullet [] mBullets;

public int minBullets = 10;

int currentBullet;

float currentTime;

bool fired;

protected override void Start()
	{
	base.Start();
	mBullets = GetComponentsInChildren<Bullet>();
	// mBullets[0] is the clone template, so at least one Bullet child is needed; the loop adds
	// minBullets clones rather than the shortfall, so 3 children become 13 bullets.
	if(mBullets.Length < minBullets)
		{
		for (int i=0;i < minBullets;i++)
			{
			var go = Instantiate(mBullets[0].gameObject);
			go.transform.position = mBullets[0].transform.position;
			go.transform.rotation = mBullets[0].transform.rotation;
			go.transform.parent = mBullets[0].transform.parent;
			}
		mBullets = GetComponentsInChildren<Bullet>();
		}

	foreach(Bullet mB in mBullets)
		{
		mB.running = false;
		}

	foreach(Bullet mB in mBullets)
		{
		mB.gameObject.SetActive(false);
		}

	foreach(Bullet mB in mBullets)
		{
		mB.transform.parent = null;
		}
	currentBullet = 1;
	// Random.value is in [0,1], so the timer starts 1.5 to 2.5 seconds short of cadencia and first
	// shots are staggered; a negative start is raised to 0 by the clamp that ends Update.
	currentTime = cadencia - 1.5f - Random.value;
	}


public override void OnEnable()
	{
		base.OnEnable();
		currentTime = cadencia - 1.5f - Random.value;
	}

void Update () 
	{
		// The timer stops growing once past cadencia, so a weapon that has been idle long enough
		// fires on the first frame shouldFire turns true.
		if(currentTime <= cadencia)
			{
			currentTime+= Time.deltaTime;
			}
 
		if(shouldFire)
			{
			// With cadencia 2 and OnFirePreTime 0.3, AutoFire runs at 1.7 s and the bullet leaves
			// at 2 s; fired keeps AutoFire to once per cycle.
			if((currentTime+OnFirePreTime) > cadencia && !fired)
				{
 
				AutoFire();
				fired = true;
 
				}


			if(currentTime > cadencia )
				{
				currentTime = 0f;
				fired = false;
				if(mBullets.Length < minBullets)
					{
					return;
					}
 
				StartCoroutine(FireBullet());
				}
			}
	currentTime = Mathf.Clamp(currentTime,0,9000);
	}
 
 
public override void ManualFire()
	{
		if(mBullets.Length < minBullets)
			{
			return;
			}

		AutoFire();
		StartCoroutine(FireBullet());

	}


public override void OnDisable()
	{
		base.OnDisable();
		foreach(Bullet b in mBullets)
			{
			if(b != null)
				{
				b.Desactive(transform);
				}
			}
	}


protected override void EnemyDied(Enemy mEnemy)
    {
	foreach(Bullet b in mBullets)
		{
		if(b != null)
			{
			b.Parent(transform);
			}
		}
    }
IEnumerator FireBullet()
	{
	currentBullet ++;

	if(currentBullet >= mBullets.Length)
	    {
		currentBullet = 0;
	    }

	var mCurrentBullet = mBullets[currentBullet];

	// A bullet still in flight is told to stop, and the wait loop below holds until its own
	// coroutine clears both flags.
	if(mCurrentBullet.running && mCurrentBullet.gameObject.activeInHierarchy)
		{
		mCurrentBullet.stop = true;
		}
	    else 
		{
		mCurrentBullet.running = false;
		mCurrentBullet.stop = false;
	 	}

		while(mCurrentBullet.stop || mCurrentBullet.running)
			{
			yield return null;
			}

       float lifeTime = 0f;
	if(mCurrentBullet.isDesactive)
		{
		mCurrentBullet.gameObject.SetActive(false);
		yield return null;
		}
	mCurrentBullet.gameObject.SetActive(true);
       mCurrentBullet.transform.parent = null;
       mCurrentBullet.running = true;
       mCurrentBullet.bulletSpeed = bulletSpeed;
       mCurrentBullet.transform.position = transform.position - transform.forward;
       mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x,2.5f,mCurrentBullet.transform.position.z);
	mCurrentBullet.transform.rotation = transform.rotation;
	Vector3 dir = transform.forward;


	mCurrentBullet.Show();
	while(lifeTime < mCurrentBullet.lifeTime  && mCurrentBullet.running)
		{
		

		if(mCurrentBullet.stop)
			{
			break;
			}
		// While isDesactive is set, the bullet holds still and its lifetime does not advance.
		if(!mCurrentBullet.isDesactive)
			{
			 mCurrentBullet.transform.position += dir * Time.deltaTime * mCurrentBullet.bulletSpeed;
			 lifeTime += Time.deltaTime;
			}
		
		yield return null;
		}

	mCurrentBullet.gameObject.SetActive(false); 
	mCurrentBullet.running = false;
	mCurrentBullet.stop = false;
	}
}
