/*
 * Runs a pool of bullets that fly straight, firing once per cadencia while shouldFire holds. Its
 * only upgrades come from GameManager's level-change event, on odd levels from 13 upward. Start
 * builds and detaches the pool and records the original bullet scale that those upgrades use.
 */
using UnityEngine;
using System.Collections;

public class Weapon_amplio : Weapon {
	public Bullet[] mBullets;
	private int currentBullet;
	private float currentTime;
	
	public int minBullets = 10;
	
	private Vector3 initLocalScale;
	
	/// <summary>
	/// Levels are shifted down by 11. Level 13 gives realLevel 2, so scale is 1.1 and damage is
	/// 1.75. Level 15 gives realLevel 4, so scale is 1.2 and damage is 2.5. Lower levels and even
	/// levels change nothing.
	/// </summary>
	protected override void WeaponUpgrade(int level){
		if(level % 2 == 1 && level >= 13){
			int realLevel = level - 11;
			foreach(Bullet b in mBullets){
				// Scale is computed from initLocalScale each time and y is kept, so repeated
				// events set the size rather than compound it.
				b.transform.localScale = new Vector3(initLocalScale.x * (1 + (realLevel/2) * 0.1f), b.transform.localScale.y,  initLocalScale.z * (1 + (realLevel/2) * 0.1f));
				b.damage = 1 + (realLevel/2) *0.75f;
			}
		}
	}
	
	protected override void Start () {
		base.Start();
		mBullets = GetComponentsInChildren<Bullet>();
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
		
		// WeaponUpgrade scales from this value.
		initLocalScale = mBullets[0].transform.localScale;
	}
	
	void Update () {
		if(shouldFire){
			currentTime += Time.deltaTime;
			
			if(currentTime > cadencia){
				currentTime = 0;
				StartCoroutine(FireBullet());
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
				b.Desactive(transform);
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
		// The coroutine waits here until a stopped bullet's own coroutine has cleared its running
		// and stop flags.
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
		// The bullet is placed one unit behind the weapon with up to 0.3 units of sideways spread,
		// at a height of 2.5.
		mCurrentBullet.transform.position += transform.right * 0.1f * UnityEngine.Random.Range(-3f, 3f);
		mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x, 2.5f, mCurrentBullet.transform.position.z);
		
		mCurrentBullet.transform.rotation = transform.rotation;
		mCurrentBullet.gameObject.SetActive(true);
		Vector3 dir = transform.forward;
		
		mCurrentBullet.Show();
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
		mCurrentBullet.gameObject.SetActive(false);
		mCurrentBullet.running = false;
		mCurrentBullet.stop = false;
	}
}
