/*
 * Runs a pool of bullets that steer toward the character's current enemy. Start gathers the child
 * Bullet objects, detaches them and replays the weapon-level upgrades. After that, Update starts a
 * FireBullet coroutine once per cadencia interval, and each coroutine takes the next bullet in
 * round-robin order. WeaponUpgrade stays subscribed to GameManager's level-change event while the
 * weapon is enabled.
 */
using UnityEngine;
using System.Collections;

public class Weapon_Char04 : Weapon {
	public enum Weapon_Char_Sounds {
		normal_shoot,
		big_shoot
	}
	public Bullet[] mBullets;
	private int currentBullet;
	private float currentTime;
	public Weapon weapon01_amplio;
	public Weapon weapon02_amplio;
	public int minBullets = 10;
	
	private Vector3 initLocalScale;
	private CharControlller charController;
	public Weapon_Char_Sounds soundEvents;
	
	/// <summary>
	/// Even levels scale every bullet from initLocalScale, so repeated calls don't compound. For
	/// example, level 4 gives x and z at 1.2 times the original and damage of 1.5 + 2 * 1.5 = 4.5.
	/// Odd levels affect the two extra weapons instead.
	/// </summary>
	protected override void WeaponUpgrade(int level){
		if(level % 2 == 0){
			foreach(Bullet b in mBullets){
				b.transform.localScale = new Vector3(initLocalScale.x * (1 + (level/2) * 0.1f), b.transform.localScale.y,  initLocalScale.z * (1 + (level/2) * 0.1f));
				b.damage = 1.5f + (level/2) *1.5f;
			}
		}
		if(level % 2 == 1){
			// Level 3 switches the extra weapons on before FindWeapons is called. Every other odd
			// level cuts their cadencia by 0.1, clamped to 0.05..10, so 0.3 at level 5 becomes
			// 0.2.
			if(level == 3){
				if(weapon01_amplio){
					weapon01_amplio.gameObject.SetActive(true);
				}
				if(weapon02_amplio){
					weapon02_amplio.gameObject.SetActive(true);
				}
				CharControlller.instance.FindWeapons();
			}
			else{
				if(weapon01_amplio){
					weapon01_amplio.cadencia -= 0.1f;;
				}
				if(weapon02_amplio){
					weapon02_amplio.cadencia -= 0.1f;;
				}
				
				if(weapon01_amplio){
					weapon01_amplio.cadencia = Mathf.Clamp(weapon01_amplio.cadencia, 0.05f, 10);
				}
				if(weapon02_amplio){
					weapon02_amplio.cadencia = Mathf.Clamp(weapon02_amplio.cadencia, 0.05f, 10);
				}
			}
		}
	}
	
	protected override void Start () {
		base.Start();
		mBullets = GetComponentsInChildren<Bullet>();
		// At least one child Bullet must exist to copy. When the pool is short, minBullets clones
		// are added, so 3 children become 13.
		if(mBullets.Length < minBullets){
			for(int i = 0; i < minBullets; i++){
				GameObject g = Instantiate(mBullets[0].gameObject) as GameObject;
				g.transform.position = mBullets[0].transform.position;
				g.transform.rotation = mBullets[0].transform.rotation;
				g.transform.parent = mBullets[0].transform.parent;
			}
			mBullets = GetComponentsInChildren<Bullet>();
		}
		foreach(Bullet b in mBullets){
			b.running = false;
		}
		foreach(Bullet b in mBullets){
			b.gameObject.SetActive(false);
		}
		foreach(Bullet b in mBullets){
			b.transform.parent = null;
		}
		currentBullet = 1;
		
		// This is read before the upgrades below because WeaponUpgrade scales from it.
		initLocalScale = mBullets[0].transform.localScale;
		// The levels below the current one come first, from 1 as in GameManager.InGame, so a
		// weapon that starts mid-match also gets their effects.
		for(int i = 1; i < GameManager.instance.weaponLevel; i++){
			WeaponUpgrade(i);
		}
		WeaponUpgrade(GameManager.instance.weaponLevel);
		charController = CharControlller.instance;
	}
	
	void Update () {
		if(shouldFire){
			currentTime += Time.deltaTime;
			
			if(currentTime > cadencia){
				currentTime = 0;
				StartCoroutine(FireBullet());
				AutoFire();
			}
		}
	}
	
	void OnEnable () {
		GameManager.instance.OnWeaponLevelChanged += WeaponUpgrade;
	}

	public override void OnDisable () {
		GameManager.instance.OnWeaponLevelChanged -= WeaponUpgrade;
		foreach(Bullet b in mBullets){
			if(b){
				b.Desactive(null);
			}
		}
	}
	
	IEnumerator FireBullet () {
		// Because the index starts at 1 and is incremented first, the first shot uses index 2.
		// With 10 bullets the order is 2..9, 0, 1, and then it repeats.
		currentBullet ++;
		if(currentBullet >= mBullets.Length){
			currentBullet = 0;
		}
		Bullet mCurrentBullet = mBullets[currentBullet];
		// A bullet still in flight is told to stop, so its own coroutine clears its flags. A
		// bullet flagged running but inactive is freed here directly. In both cases the wait below
		// holds until the bullet is free.
		if(mCurrentBullet.running && mCurrentBullet.gameObject.activeInHierarchy){
			mCurrentBullet.stop = true;
		}
		else{
			mCurrentBullet.running = false;
			mCurrentBullet.stop = false;
		}
		while(mCurrentBullet.stop || mCurrentBullet.running){
			yield return null;
		}
		
		float lifeTime = 0;
		if(mCurrentBullet.isDesactive){
			mCurrentBullet.gameObject.SetActive(false);
			yield return null;
		}
		mCurrentBullet.running = true;
		mCurrentBullet.bulletSpeed = bulletSpeed;
		mCurrentBullet.transform.position = transform.position - transform.forward;
		mCurrentBullet.transform.position += transform.right * 0.1f * UnityEngine.Random.Range(-3f, 3f);
		mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x, 2.5f, mCurrentBullet.transform.position.z);
		
		mCurrentBullet.transform.rotation = transform.rotation;
		mCurrentBullet.gameObject.SetActive(true);
		Vector3 dir = transform.forward;
		
		// The target is read once at launch, so the bullet keeps chasing that enemy even if the
		// character switches target.
		Transform _currentEnemy = charController.currentEnemy;
		
		mCurrentBullet.Show();
		while(lifeTime < mCurrentBullet.lifeTime && mCurrentBullet.running){
			if(mCurrentBullet.stop){
				break;
			}
			if(!mCurrentBullet.isDesactive){
				// During the first 0.1 s the direction bends gently toward the enemy, and after
				// that it bends faster. Flattening and normalizing below keep the bullet level at
				// a constant bulletSpeed.
				if(_currentEnemy != null && lifeTime < 0.1f){
					dir = Vector3.Lerp(dir, _currentEnemy.position - mCurrentBullet.transform.position, Time.deltaTime * 0.5f);
				}
				else if(_currentEnemy != null && lifeTime > 0.1f){
					dir = Vector3.Lerp(dir, _currentEnemy.position - mCurrentBullet.transform.position, Time.deltaTime * 3f);
				}
				else if(_currentEnemy != null && lifeTime > 0.4f){
					dir = Vector3.Lerp(dir, _currentEnemy.position - mCurrentBullet.transform.position, Time.deltaTime * 5f + lifeTime);
				}
				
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
