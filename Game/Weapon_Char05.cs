/*
 * Runs a pool of bullets that fly straight along the weapon's forward direction, with AutoFire on
 * its own timer. Start builds and detaches the pool, then replays every weapon level up to the
 * current one. Update runs two independent timers: cadencia starts FireBullet coroutines, and
 * cadencia_s calls AutoFire.
 */
using UnityEngine;
using System.Collections;

public class Weapon_Char05 : Weapon {
	public enum Weapon_Char_Sounds {
		normal_shoot,
		big_shoot
	}
	public Bullet[] mBullets;
	private int currentBullet;
	private float currentTime;
	public Weapon weapon01_amplio;
	public Weapon weapon02_amplio;
	
	/// <summary>
	/// This is the interval for the separate AutoFire timer. With the default of 0.1, AutoFire runs
	/// about ten times a second while shouldFire holds.
	/// </summary>
	public float cadencia_s = 0.1f;
	private float currentTime_s;
	
	public int minBullets = 10;
	
	private Vector3 initLocalScale;
	private CharControlller charController;
	public Weapon_Char_Sounds soundEvents;
	
	protected override void WeaponUpgrade(int level){
		if(level % 2 == 0){
			foreach(Bullet b in mBullets){
				b.transform.localScale = new Vector3(initLocalScale.x * (1 + (level/2) * 0.1f), b.transform.localScale.y,  initLocalScale.z * (1 + (level/2) * 0.1f));
				// At level 4 damage is 0.6 + 2 * 0.4 = 1.4, with x and z at 1.2 times
				// initLocalScale.
				b.damage = 0.6f + (level/2) *0.4f;
			}
		}
		if(level % 2 == 1){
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
		if(mBullets.Length < minBullets){
			for(int i = 0; i < minBullets; i++){
				GameObject g = Instantiate(mBullets[0].gameObject);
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
			// Unparented bullets fly in world space and are unaffected by later movement of the
			// weapon.
			b.transform.parent = null;
		}
		currentBullet = 1;
		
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
		// Both timers advance only while shouldFire holds, so pausing fire freezes each timer
		// where it is instead of resetting it.
		if(shouldFire){
			currentTime += Time.deltaTime;
			
			if(currentTime > cadencia){
				currentTime = 0;
				StartCoroutine(FireBullet());
			}
			
			currentTime_s += Time.deltaTime;
			
			if(currentTime_s > cadencia_s){
				currentTime_s = 0;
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
		currentBullet ++;
		if(currentBullet >= mBullets.Length){
			currentBullet = 0;
		}
		Bullet mCurrentBullet = mBullets[currentBullet];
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
		// A bullet flagged isDesactive is switched off for one frame first, so it goes through a
		// disable and enable cycle before reuse.
		if(mCurrentBullet.isDesactive){
			mCurrentBullet.gameObject.SetActive(false);
			yield return null;
		}
		mCurrentBullet.running = true;
		mCurrentBullet.bulletSpeed = bulletSpeed;
		// The bullet spawns one unit behind the weapon, shifted sideways by up to 0.3 units either
		// way, at a fixed height of 2.5.
		mCurrentBullet.transform.position = transform.position - transform.forward;
		mCurrentBullet.transform.position += transform.right * 0.1f * UnityEngine.Random.Range(-3f, 3f);
		mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x, 2.5f, mCurrentBullet.transform.position.z);
		
		mCurrentBullet.transform.rotation = transform.rotation;
		mCurrentBullet.gameObject.SetActive(true);
		Vector3 dir = transform.forward;
		
		mCurrentBullet.Show();
		// Flight ends after lifeTime seconds of movement, or when stop or running is cleared
		// elsewhere. While isDesactive holds, the bullet is frozen and its lifeTime does not
		// advance.
		while(lifeTime < mCurrentBullet.lifeTime && mCurrentBullet.running){
			if(mCurrentBullet.stop){
				break;
			}
			if(!mCurrentBullet.isDesactive){
				mCurrentBullet.transform.position += dir * Time.deltaTime * mCurrentBullet.bulletSpeed;
				lifeTime += Time.deltaTime;
			}
			yield return null;
		}
		// This returns the bullet to the free state that the next FireBullet waits for.
		mCurrentBullet.gameObject.SetActive(false);
		mCurrentBullet.running = false;
		mCurrentBullet.stop = false;
	}
}
