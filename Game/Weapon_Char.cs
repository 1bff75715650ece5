/*
 * Fires pooled bullets that bend toward the character's current enemy during their first half
 * second, and grows stronger with the weapon level. Start builds the pool as Weapon_01 does, then
 * replays every level up to GameManager's current one through WeaponUpgrade. OnEnable also
 * subscribes WeaponUpgrade to level changes. While shouldFire, Update runs two timers: cadencia
 * starts FireBullet and cadencia_s calls AutoFire.
 */
using UnityEngine;
using System.Collections;

public class Weapon_Char: Weapon {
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
	// Even levels set bullet size and damage; level 4 gives level/2 = 2 in integer math, so x and
	// z become 1.2 times initLocalScale and damage becomes 1 + 2*0.75 = 2.5.
	if(level % 2 == 0)
		{
		foreach(Bullet b in mBullets)
			{
			b.transform.localScale = new Vector3(initLocalScale.x*(1+(level / 2) * 0.1f),
				b.transform.localScale.y,
				initLocalScale.z*(1+(level / 2) * 0.1f));
		b.damage = 1 + (level / 2 * 0.75f);
			}
		}
	if(level % 2 == 1)
		{
		// Level 3 switches on the two extra weapons and has the character find them. Other odd
		// levels lower the extra weapons' cadencia by 0.1 per call, down to 0.05, so replaying
		// levels 1 and 5 removes 0.2 in total.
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

	// Read before any upgrade runs, so each even level scales from the original size instead of
	// compounding.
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
			// Both timers advance only while shouldFire and keep their value otherwise, so a
			// weapon that resumes firing waits out the rest of cadencia.
			currentTime+= Time.deltaTime;
			if(currentTime > cadencia )
				{
				currentTime = 0f;
 				
				StartCoroutine(FireBullet());
				}

			currentTime_s+= Time.deltaTime;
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
	if(mCurrentBullet.isDesactive)
		{
		mCurrentBullet.gameObject.SetActive(false);
		yield return null;
		}

       mCurrentBullet.running = true;
       mCurrentBullet.bulletSpeed = bulletSpeed;
       mCurrentBullet.transform.position = transform.position - transform.forward;
       // Random sideways offset of up to 0.3 units either way along the weapon's right axis.
       mCurrentBullet.transform.position += transform.right * 0.1f * Random.Range(-3f, 3f);
       mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x,2.5f,mCurrentBullet.transform.position.z);
	mCurrentBullet.transform.rotation = transform.rotation;
	mCurrentBullet.gameObject.SetActive(true);

	Vector3 dir = transform.forward;

	// The target is read once at launch, so a later change of currentEnemy does not redirect this
	// bullet.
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
			// Homing lasts only the first 0.5 s of flight; at 60 frames per second the Lerp factor
			// is about 0.008, so the turn is gradual.
			if(_currentEnemy != null && lifeTime < 0.5f)
				{
				dir = Vector3.Lerp(dir,_currentEnemy.position - mCurrentBullet.transform.position,Time.deltaTime * 0.5f);
				}
			
			// Flattening and normalizing keep the bullet level and its speed at bulletSpeed, since
			// a Lerp toward the raw offset changes the vector's length.
			dir.y = 0;
			dir.Normalize();
			mCurrentBullet.transform.forward = dir;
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
