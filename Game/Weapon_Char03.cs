/*
 * Behaves the same as Weapon_Char: pooled bullets briefly home on the character's current enemy.
 * Level upgrades are applied in Start and on GameManager level changes. While shouldFire, two
 * timers run: cadencia for FireBullet and cadencia_s for AutoFire.
 */
using UnityEngine;
using System.Collections;

public class Weapon_Char03: Weapon {
public enum Weapon_Char_Sounds{
	normal_shoot,big_shoot
	}

public Bullet [] mBullets;

public int minBullets = 10;

int currentBullet;

float currentTime;

public Weapon weapon01_amplio;
public Weapon weapon02_amplio;

Vector3 initLocalScale;

public float cadencia_s = 0.1f;

float currentTime_s;

CharControlller charController;

public Weapon_Char_Sounds soundEvents;

protected override void WeaponUpgrade(int level) 
	{
	if(level % 2 == 0)
		{
		foreach(Bullet b in mBullets)
			{
			// Scale comes from initLocalScale rather than the current scale, so applying a level
			// twice does not compound; y is left as it is.
			b.transform.localScale = new Vector3(initLocalScale.x*(1+(level / 2) * 0.1f),
				b.transform.localScale.y,
				initLocalScale.z*(1+(level / 2) * 0.1f));
		// Integer division comes first: level 2 gives 1 + 0.75 = 1.75 damage and level 6 gives 1 +
		// 3*0.75 = 3.25.
		b.damage = 1 + (level / 2 * 0.75f);
			}
		}
	if(level % 2 == 1)
		{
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
				// Unlike scale, this subtracts from the current value, so calls compound: a
				// cadencia of 0.5 becomes 0.3 after levels 1 and 5.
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
		// Clones the first Bullet child minBullets times, then re-reads the children so that the
		// clones, parented alongside it, are included.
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
	// FireBullet increments before indexing, so with 10 or more bullets the first shot uses index
	// 2.
	currentBullet = 1;

	initLocalScale = mBullets[0].transform.localScale;
	// The levels below the current one come first, from 1 as in GameManager.InGame, so a weapon
	// that starts mid-match also gets their effects.
	for(int i=1; i<GameManager.instance.weaponLevel; i++)
		{
		WeaponUpgrade(i);
		}
	WeaponUpgrade(GameManager.instance.weaponLevel);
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
				}

			currentTime_s+= Time.deltaTime;
			// AutoFire has its own cadence, every 0.1 s by default, independent of the bullet
			// timer.
			if(currentTime_s > cadencia_s)
				{
				currentTime_s = 0f;
 				AutoFire();
				

				}
			}
 
	}
 
 


void OnEnable()
	{
		GameManager.instance.OnWeaponLevelChanged += WeaponUpgrade;
	}
 
public override void OnDisable()
	{
		GameManager.instance.OnWeaponLevelChanged -= WeaponUpgrade;
		foreach(Bullet b in mBullets)
			{
			if(b != null)
				{
				// Bullets are unparented in Start, so disabling the weapon does not disable them;
				// each surviving one is passed to Desactive here.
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
	// A bullet flagged isDesactive is switched off for one frame before it is reused.
	if(mCurrentBullet.isDesactive)
		{
		mCurrentBullet.gameObject.SetActive(false);
		yield return null;
		}

       mCurrentBullet.running = true;
       mCurrentBullet.bulletSpeed = bulletSpeed;
       mCurrentBullet.transform.position = transform.position - transform.forward;
       mCurrentBullet.transform.position += transform.right * 0.1f * Random.Range(-3f, 3f);
       mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x,2.5f,mCurrentBullet.transform.position.z);
	mCurrentBullet.transform.rotation = transform.rotation;
	// Activated only after position and rotation are set, so it appears at its spawn point.
	mCurrentBullet.gameObject.SetActive(true);

	Vector3 dir = transform.forward;

	// Read once per shot; the bullet keeps chasing this target even if currentEnemy changes.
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

	// The bullet ends hidden with both flags cleared, whether its lifetime ran out or it was
	// stopped.
	mCurrentBullet.gameObject.SetActive(false); 
	mCurrentBullet.running = false;
	mCurrentBullet.stop = false;
	}

}
