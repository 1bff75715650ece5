/*
 * Fires homing bullets from a reusable pool. Start grows the pool from the first child Bullet,
 * deactivates every bullet and unparents them so they move in world space. Update counts time
 * against cadencia while shouldFire is set. It calls AutoFire OnFirePreTime seconds before each
 * shot and starts FireBullet at the cadence. FireBullet takes bullets in round-robin order, waits
 * for the chosen one to finish any earlier flight, then launches it and steers it toward
 * CharControlller.instance each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Weapon_teledirigido : Weapon
{
    public Bullet[] mBullets;

    public int minBullets = 10;

    int currentBullet;

    float currentTime;

    bool fired;

    protected override void Start()
    {
        base.Start();
        mBullets = GetComponentsInChildren<Bullet>();

        // This adds minBullets clones, not just the shortfall. For example, 1 child with
        // minBullets 10 yields 11 bullets. If there is no child Bullet at all, mBullets[0] throws.
        if(mBullets.Length<minBullets)
        {
            for(int i=0; i<minBullets; i++)
            {
                GameObject clone = GameObject.Instantiate(mBullets[0].gameObject);
                clone.transform.position=mBullets[0].transform.position;
                clone.transform.rotation = mBullets[0].transform.rotation;
                clone.transform.parent = mBullets[0].transform.parent;
            }

            mBullets = GetComponentsInChildren<Bullet>();
        }

        foreach(Bullet _b in mBullets)
        {
            _b.running = false;
        }

        foreach(Bullet _b in mBullets)
        {
            _b.gameObject.SetActive(false);
        }

        foreach(Bullet _b in mBullets)
        {
            // Unparenting keeps launched bullets from following the weapon as it moves.
            _b.transform.parent=null;
        }

        // The first FireBullet call increments this before use, so with 11 bullets the first shot
        // uses index 2.
        currentBullet = 1;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        currentTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Time stops accumulating once past cadencia, so a shot follows soon after shouldFire
        // turns true. Example: with cadencia 2 and OnFirePreTime 0.5, AutoFire runs once
        // currentTime passes 1.5 and the bullet launches once it passes 2. The fired flag limits
        // AutoFire to once per cycle.
        if(currentTime <= cadencia)
        {
            currentTime += Time.deltaTime;
        }

        if(shouldFire)
        {
            if(currentTime + OnFirePreTime >cadencia && !fired)
            {
                AutoFire();
                fired=true;
            }

            if(currentTime>cadencia)
            {
                currentTime=0;
                fired=false;
                // No shot is launched unless the pool reached minBullets.
                if(mBullets.Length>=minBullets)
                    StartCoroutine(FireBullet());
            }
        }


        currentTime = Mathf.Clamp(currentTime,0f,9000f);
    }

    public override void ManualFire()
    {
        if(mBullets.Length>=minBullets)
            StartCoroutine(FireBullet());
    }

    public override void OnDisable()
    {
        base.OnDisable();

        foreach(Bullet _b in mBullets)
        {
            if(_b)_b.Desactive(transform);
        }
    }

    protected override void EnemyDied (Enemy mEnemy)
    {
       // Reparents every pooled bullet to this weapon, skipping destroyed ones.
       foreach(Bullet _b in mBullets)
        {
            if(_b)_b.Parent(transform);
        }
    }

    IEnumerator FireBullet()
    {
        currentBullet++;
        if(currentBullet>=mBullets.Length)
        {
            currentBullet = 0;;
        }
        Bullet mCurrentBullet = mBullets[currentBullet];

        // If the chosen bullet is still flying, setting stop makes its own coroutine break out of
        // its loop. The wait below then lasts until that coroutine clears both running and stop.
        if(mCurrentBullet.running && mCurrentBullet.gameObject.activeInHierarchy)
        {
            mCurrentBullet.stop=true;
        }
        else
        {
            mCurrentBullet.running=false;
            mCurrentBullet.stop=false;
        }


        while (mCurrentBullet.stop || mCurrentBullet.running)
            yield return null;

        float lifeTime = 0;

        // A bullet flagged as desactive is switched off for one frame before being reactivated.
        if(mCurrentBullet.isDesactive)
        {
            mCurrentBullet.gameObject.SetActive(false);
            yield return null;
        }

        mCurrentBullet.gameObject.SetActive(true);

        mCurrentBullet.transform.parent = null;

        mCurrentBullet.running=true;

        mCurrentBullet.bulletSpeed = bulletSpeed;

        // The bullet spawns one unit behind the weapon at a fixed height of 2.5.
        mCurrentBullet.transform.position = transform.position - transform.forward;
        mCurrentBullet.transform.position = new Vector3(mCurrentBullet.transform.position.x,2.5f,mCurrentBullet.transform.position.z);

        mCurrentBullet.transform.rotation = transform.rotation;

        Vector3 dir = transform.forward;

        mCurrentBullet.Show();

        Transform charTransform = CharControlller.instance.transform;

        while(lifeTime<mCurrentBullet.lifeTime && mCurrentBullet.running)
        {
            if(mCurrentBullet.stop)
                break;

            if(!mCurrentBullet.isDesactive)
            {
                // Steers the bullet toward the character with a lerp factor of
                // deltaTime*0.1*bulletSpeed. Example: speed 10 at 60 fps gives about 0.017 per
                // frame. Zeroing y keeps the flight horizontal.
                dir = Vector3.Lerp(dir, (charTransform.position - mCurrentBullet.transform.position).normalized,Time.deltaTime * .1f*mCurrentBullet.bulletSpeed);

                dir.y = 0;
                mCurrentBullet.transform.position += dir* Time.deltaTime *mCurrentBullet.bulletSpeed;
                mCurrentBullet.transform.forward = dir;

                // Lifetime only advances while the bullet is not desactive.
                lifeTime += Time.deltaTime;
            }

            yield return null;
        }

        if(lifeTime>= mCurrentBullet.lifeTime)
        {
            mCurrentBullet.Desactive();
        }
        else
        {
            mCurrentBullet.gameObject.SetActive(false);
        }
         mCurrentBullet.Desactive();

        // Clearing both flags releases any later FireBullet call that is waiting on this bullet.
        mCurrentBullet.running=false;
        mCurrentBullet.stop = false;





    }
}
