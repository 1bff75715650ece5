/*
 * Works like Weapon_Char but with heavier bullets and a single timer: each time currentTime passes
 * cadencia while shouldFire, it starts FireBullet and calls AutoFire together. Start builds the
 * pool, replays weapon levels through WeaponUpgrade and caches the character controller that
 * FireBullet reads for the homing target.
 */
using UnityEngine;
using System.Collections;

public class Weapon_Char02: Weapon {
public enum Weapon_Char_Sounds{
	normal_shoot,big_shoot
	}

public Bullet [] mBullets;

public int minBullets = 10;

int currentBullet;

float currentTime;

public Weapon weapon01_amplio;
public Weapon weapon02_amplio;

CharControlller charController;

Vector3 initLocalScale;

public Weapon_Char_Sounds soundEvents;

protected override void WeaponUpgrade(int level) 
	{
	// Damage here is all integer math: level 2 gives 4 + 1*4 = 8 and level 6 gives 4 + 3*4 = 16,
	// while x and z scale by 1.1 and 1.3.
	if(level % 2 == 0)
		{
		foreach(Bullet b in mBullets)
			{
			b.transform.localScale = new Vector3(initLocalScale.x*(1+(level / 2) * 0.1f),
				b.transform.localScale.y,
				initLocalScale.z*(1+(level / 2) * 0.1f));
		b.damage = 4 + (level / 2 * 4);
			}
		}
	if(level % 2 == 1)
		{
		// The extra weapons are switched on only at exactly level 3; every other odd level
		// shortens their cadencia by 0.1, floored at 0.05 by the clamps below.
		if(level == 3)
			{
			if(weapon01_amplio)
				{
				weapon01_amplio.gameObject.SetActive(true);
				}
			if(weapon02_amplio)
				{
				weapon02_amplio.gameObject.SetActive(true);
				}
			CharControlller.instance.FindWeapons();
			}
		else
			{
			if(weapon01_amplio)

				{
				weapon01_amplio.cadencia -= 0.1f;
				}

			if(weapon02_amplio)

				{
				weapon02_amplio.cadencia -= 0.1f;
				}



			if(weapon01_amplio)
				{
				weapon01_amplio.cadencia = Mathf.Clamp(weapon01_amplio.cadencia,0.05f,10);
				}

			if(weapon02_amplio)

				{
				weapon02_amplio.cadencia = Mathf.Clamp(weapon02_amplio.cadencia,0.05f,10);
				}
			}
		}
	}

protected override void Start()
	{
	base.Start();
	mBullets = GetComponentsInChildren<Bullet>();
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

	// Captured before any upgrade, so the scale formula always starts from the original size.
	initLocalScale = mBullets[0].transform.localScale;
	// The levels below the current one come first, from 1 as in GameManager.InGame, so a weapon
	// that starts mid-match also gets their effects.
	for(int i=1; i<GameManager.instance.weaponLevel; i++)
		{
		WeaponUpgrade(i);
		}
	WeaponUpgrade(GameManager.instance.weaponLevel);
	// Must be set before the first FireBullet, which reads currentEnemy from it.
	charController = CharControlller.instance;
	}
void Update () 
	{
		if(shouldFire)
			{
			currentTime+= Time.deltaTime;
			if(currentTime > cadencia )
				{
				currentTime = 0f;
 				
				StartCoroutine(FireBullet());
				AutoFire();
				}
			}
 
	}
 
 


void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so level changes reach the weapon only while
		// it is enabled.
		GameManager.instance.OnWeaponLevelChanged += WeaponUpgrade;
	}
 
public override void OnDisable()
	{
		GameManager.instance.OnWeaponLevelChanged -= WeaponUpgrade;
		foreach(Bullet b in mBullets)
			{
			if(b != null)
				{
				// Bullets live outside the weapon's hierarchy, so each surviving one is passed to
				// Desactive here when the weapon is disabled.
				b.Desactive(null);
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

	// When a bullet is reused while still in flight, it is told to stop, and the loop below waits
	// until its previous coroutine resets running and stop.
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

       mCurrentBullet.running = true;
       mCurrentBullet.bulletSpeed = bulletSpeed;
       mCurrentBullet.transform.position = transform.position - transform.forward;
       // Offset of up to 0.3 units to either side along the weapon's right axis; the next line
       // then pins the height at 2.5.
       mCurrentBullet.transform.position += transform.right * 0.1f * Random.Range(-3f, 3f);
       mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x,2.5f,mCurrentBullet.transform.position.z);
	mCurrentBullet.transform.rotation = transform.rotation;
	mCurrentBullet.gameObject.SetActive(true);

	Vector3 dir = transform.forward;

	var _currentEnemy = charController.currentEnemy;

	mCurrentBullet.Show();
	while(lifeTime < mCurrentBullet.lifeTime  && mCurrentBullet.running)
		{
		

		if(mCurrentBullet.stop)
			{
			break;
			}
		if(!mCurrentBullet.isDesactive)
			{
			// Steers for the first 0.5 s only; after that the bullet keeps its last direction.
			if(_currentEnemy != null && lifeTime < 0.5f)
				{
				dir = Vector3.Lerp(dir,_currentEnemy.position - mCurrentBullet.transform.position,Time.deltaTime * 0.5f);
				}
			
			dir.y = 0;
			dir.Normalize();
			mCurrentBullet.transform.forward = dir;
			 mCurrentBullet.transform.position += dir * Time.deltaTime * mCurrentBullet.bulletSpeed;
			 lifeTime += Time.deltaTime;
			}
		
		yield return null;
		}

	// Resetting both flags lets the next pass over this slot skip the wait loop.
	mCurrentBullet.gameObject.SetActive(false); 
	mCurrentBullet.running = false;
	mCurrentBullet.stop = false;
	}

}
