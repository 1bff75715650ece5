/*
 * Fires straight bullets from a detached pool, but only during repeating on-phases. The OnOffTime
 * coroutine toggles shouldFire, and Update fires once per cadencia while firing is on. Start can
 * run early from OnEnable, and the started flag makes the pool setup happen only once.
 */
using UnityEngine;
using System.Collections;

public class Weapon_intervalo : Weapon {
	public Bullet[] mBullets;
	private int currentBullet;
	private float currentTime;
	private bool started;
	private bool fired;
	
	public int minBullets = 10;
	
	public float initTime = 1f;
	public float onTime = 3f;
	public float offTime = 5f;
	
	protected override void Start () {
		// OnEnable, which Unity calls before Start, may already have run this. The flag keeps the
		// pool from being built twice.
		if(started){
			return;
		}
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
			b.transform.parent = null;
		}
		currentBullet = 1;
		started = true;
		
		currentTime = cadencia - 1.5f;
	}
	
	public override void OnEnable(){
		base.OnEnable();
		if(!started){
			Start();
		}
		// Every enable restarts the cycle from its off phase.
		StartCoroutine(OnOffTime());
	}
	
	/// <summary>
	/// With the defaults, firing begins 1.1 s after enable (0.1 + initTime), lasts 3 s, pauses 5 s,
	/// and repeats. currentTime is zeroed first, so the first shot waits a full cadencia.
	/// </summary>
	IEnumerator OnOffTime(){
		shouldFire = false;
		currentTime = 0;
		yield return new WaitForSeconds(0.1f);
		shouldFire = false;
		yield return new WaitForSeconds(initTime);
		while(true){
			shouldFire = true;
			yield return new WaitForSeconds(onTime);
			shouldFire = false;
			yield return new WaitForSeconds(offTime);
		}
	}
	
	void Update () {
		if(shouldFire){
			currentTime += Time.deltaTime;
			
			// AutoFire leads each shot by OnFirePreTime, and the fired flag limits it to once per
			// interval.
			if(currentTime + OnFirePreTime > cadencia && !fired){
				AutoFire();
				fired = true;
			}
			
			if(currentTime > cadencia){
				fired = false;
				currentTime = 0;
				StartCoroutine(FireBullet());
			}
		}
		// The timer is held within 0..9000 on every frame, whether firing or not.
		currentTime = Mathf.Clamp(currentTime, 0, 9000);
	}
	
	/// <summary>
	/// This fires at once, outside both the timer and the on/off cycle, and leaves currentTime
	/// untouched.
	/// </summary>
	public override void ManualFire(){
		StartCoroutine(FireBullet());
	}
	
	public override void OnDisable () {
		base.OnDisable();
		foreach(Bullet b in mBullets){
			if(b){
				b.Desactive(transform);
			}
		}
	}
	protected override void EnemyDied(Enemy mEnemy){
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
		while(mCurrentBullet.stop || mCurrentBullet.running){
			yield return null;
		}
		
		float lifeTime = 0;
		if(mCurrentBullet.isDesactive){
			mCurrentBullet.gameObject.SetActive(false);
			yield return null;
		}
		mCurrentBullet.gameObject.SetActive(true);
		mCurrentBullet.transform.parent = null;
		mCurrentBullet.running = true;
		mCurrentBullet.bulletSpeed = bulletSpeed;
		mCurrentBullet.transform.position = transform.position - transform.forward;
		mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x, 2.5f, mCurrentBullet.transform.position.z);
		
		mCurrentBullet.transform.rotation = transform.rotation;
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
