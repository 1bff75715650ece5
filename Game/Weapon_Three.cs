/*
 * Fires bursts of numShoots straight bullets from a detached pool. Each burst is preceded by the
 * same number of AutoFire calls, and rotation tracking pauses briefly while it fires. Update
 * drives both steps from one cadencia timer, with the fired flag separating the lead-in from the
 * shots. Bullets are spaced by secondCadencia through delayed coroutines.
 */
using UnityEngine;
using System.Collections;
using System;

public class Weapon_Three : Weapon {
	public Bullet[] mBullets;
	private int currentBullet;
	private float currentTime;
	private bool fired;
	
	public int numShoots = 3;
	public float secondCadencia = 0.2f;
	
	public int minBullets = 10;
	public bool randomCadencia = true;
	
	/// <summary>
	/// This may be null, and LockRotation checks for that.
	/// </summary>
	private LookToChar lookToChar;
	
	protected override void Start () {
		base.Start();
		lookToChar = GetComponentInParent<LookToChar>();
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
		if(randomCadencia){
			// The first burst comes 1.5 to 2.5 s after start, whatever cadencia is. The random
			// seed is reset from the clock only after this value has been drawn.
			currentTime = cadencia - 1.5f - UnityEngine.Random.value;
			UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		}
	}
	public override void OnEnable(){
		base.OnEnable();
		if(randomCadencia){
			currentTime = cadencia - 1.5f - UnityEngine.Random.value;
			UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		}
		else{
			currentTime = 0f;
		}
	}
	void Update () {
		if(shouldFire){
			currentTime += Time.deltaTime;
			
			// The AutoFire calls lead the burst by OnFirePreTime, using the same spacing as the
			// bullets. The fired flag limits them to once per cycle until the timer wraps.
			if(currentTime + OnFirePreTime > cadencia && !fired){
				for(int i = 0; i < numShoots; i ++){
					StartCoroutine(_AutoFire(secondCadencia * i));
				}
				
				fired = true;
			}
			
			if(currentTime > cadencia){
				currentTime = 0;
				fired = false;
				StartCoroutine(LockRotation());
				// With the defaults of 3 shots and 0.2 spacing, bullets leave at 0, 0.2 and 0.4 s.
				// That falls inside the 0.5 s during which LockRotation stops the look.
				for(int i = 0; i < numShoots; i ++){
					StartCoroutine(FireBullet(secondCadencia * i));
				}
			}
		}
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
				b.Parent(transform);
			}
		}
	}
	
	IEnumerator LockRotation () {
		if(lookToChar){
			lookToChar.look = false;
		}
		yield return new WaitForSeconds(0.5f);
		if(lookToChar){
			lookToChar.look = true;
		}
	}
	
	IEnumerator _AutoFire (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AutoFire();
	}
	
	/// <summary>
	/// Each shot waits out its burst offset before taking a pool slot, so the shots claim slots in
	/// order.
	/// </summary>
	IEnumerator FireBullet (float waitTime) {
		yield return new WaitForSeconds(waitTime);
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
		// The bullet is activated and unparented before it is placed, and it spawns with no
		// sideways spread.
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
