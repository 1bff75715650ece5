/*
 * This Weapon keeps a set of BulletBoss01 children and reuses them in turn. On a timer it drops
 * one 20 units above the player, updates it by hand each frame for up to ten seconds, and then
 * reattaches it here. While shouldFire is set, Update calls AutoFire once per cycle, OnFirePreTime
 * before the shot, and starts a FireBullet coroutine each time cadencia is passed. If the chosen
 * bullet is still in flight, it is told to stop, and the new run waits until the earlier run has
 * cleared its flags.
 */
using UnityEngine;
using System.Collections;

public class SpawnMisiles : Weapon {
	
	public BulletBoss01[] mBullets;
	private int currentBullet = 0;
	
	private float currentTime = 0;
	
	bool fired;
	
	public int minBullets = 10;

	protected override void Start () {
		base.Start();
		
		mBullets = GetComponentsInChildren<BulletBoss01>();
		
		// When there are fewer than minBullets, minBullets new clones are added rather than just
		// the shortfall, so 3 children and minBullets 10 give 13. There must be at least one child
		// bullet, because index 0 is copied.
		if ( mBullets.Length < minBullets ){
			
			for ( int i = 0; i < minBullets ; i++){
				GameObject go = Instantiate( mBullets[0].gameObject );
				go.transform.position = mBullets[0].transform.position; 
				go.transform.rotation = mBullets[0].transform.rotation; 
				// The clones share the original's parent so the second GetComponentsInChildren
				// call finds them.
				go.transform.parent = mBullets[0].transform.parent; 
			}
			
			mBullets = GetComponentsInChildren<BulletBoss01>();
		}

		

		foreach(BulletBoss01 b in mBullets){
			b.mEnemy = GetComponentInParent<Enemy>();
		}
		
		foreach(BulletBoss01 b in mBullets){
			b.running = false;
		}
		
		foreach(BulletBoss01 b in mBullets){
			b.gameObject.SetActive(false);
		}
	}

	void Update () {
	
		if( shouldFire ){
			
			currentTime += Time.deltaTime;
		
			// For example, with cadencia 2 and OnFirePreTime 0.5, AutoFire runs once when more
			// than 1.5 s have passed and the bullet fires once more than 2 s have passed. The
			// fired flag limits AutoFire to once per cycle.
			if ( currentTime + OnFirePreTime > cadencia && !fired ){
				AutoFire();
				fired = true;
			}
			
			if ( currentTime > cadencia ){
				fired = false;
				currentTime = 0;
				StartCoroutine( FireBullet() );
				

			}
			
		}
		
		currentTime = Mathf.Clamp( currentTime , 0 , 9000 );
		
	}
	
	public override void OnDisable (){
		
		// The timer is reset so that after a re-enable the first shot waits a full cycle.
		currentTime = 0;
		
		foreach( Bullet b in mBullets){
		
			// The null check skips bullets that have been destroyed.
			if( b )	b.Desactive( transform );
			
		}
		
	}
	
	
	IEnumerator FireBullet () {
	
		// The index advances before it is used, so the first shot takes bullet 1. With 10 bullets
		// the order is 1 through 9, then 0, then 1 again.
		currentBullet ++;

		if ( currentBullet >= mBullets.Length ) currentBullet = 0;
		
		BulletBoss01 mCurrentBullet = mBullets[currentBullet];
		
		// For a bullet in flight, stop makes the earlier coroutine break out and clear both flags,
		// which releases the wait below. Otherwise the flags are cleared directly.
		if( mCurrentBullet.running &&  mCurrentBullet.gameObject.activeInHierarchy ){
			mCurrentBullet.stop = true;
		}else{
			mCurrentBullet.running = false;
			mCurrentBullet.stop = false;
		}
		
		while( mCurrentBullet.stop || mCurrentBullet.running ) {
			yield return null;
		}
		

		float lifeTime = 0;
	
		// A bullet marked isDesactive is switched off for one frame before being switched back on.
		if ( mCurrentBullet.isDesactive ) {
			mCurrentBullet.gameObject.SetActive( false );
			yield return null;
		}
		
		mCurrentBullet.gameObject.SetActive( true );
		// Detaching the bullet keeps it from moving with the shooter while it flies.
		mCurrentBullet.transform.parent = null;
		
		mCurrentBullet.running = true;
		
		BulletBoss01 mBullet = mCurrentBullet.GetComponent<BulletBoss01>();
		
		mCurrentBullet.transform.position = CharControlller.instance.transform.position + Vector3.up * 20f; 
		mCurrentBullet.transform.rotation = transform.rotation; 
		
		mCurrentBullet.Show();
		
		// Frames spent with isDesactive set neither update the bullet nor count toward its ten
		// seconds.
		while( lifeTime < 10 && mCurrentBullet.running ) {
			
			if ( mCurrentBullet.stop ){
				break;
			}
			
			if ( !mCurrentBullet.isDesactive ){
				mBullet.ManualUpdate();
				lifeTime += Time.deltaTime;
			}
			
			yield return null;
		}

		// The bullet returns under this transform and clears its flags, so the next FireBullet on
		// this slot, or one already waiting, can proceed.
		mCurrentBullet.gameObject.SetActive( false );
		mCurrentBullet.transform.parent = transform;
		mCurrentBullet.running = false;
		
		mCurrentBullet.stop = false;
	}
}
