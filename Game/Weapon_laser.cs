/*
 * Drives a timed laser weapon using only the first child Bullet and a child BulletLaserWarning.
 * The warning object stays active and is shown or hidden by scaling it. Each enable starts
 * OnOffTime, which waits and then loops through warning, laser-on and laser-off phases. ManualFire
 * runs a one-shot version of this that shows the warning for one second and then fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Weapon_laser : Weapon
{
    public Bullet[] mBullets;

    GameObject mWarning;

    public int minBullets = 10;

    int currentBullet;

    float currentTime;

    public float initTime=1;

    public float warningTime=2;

    public float onTime=3;

    public float offTime = 5;

    bool started;

    protected override void Start()
    {
        // OnEnable runs before Unity calls Start, so OnEnable invokes Start itself. This guard
        // makes the later Unity call return immediately.
        if(started)return;

        base.Start();
        mBullets = GetComponentsInChildren<Bullet>();

        mWarning = GetComponentInChildren<BulletLaserWarning>().gameObject;
        mWarning.SetActive(true);
        // A scale of 0.001 keeps the warning active but effectively invisible.
        mWarning.transform.localScale = new Vector3(.001f,.001f,mWarning.transform.localScale.z);

        foreach(Bullet _b in mBullets)
        {
            _b.running = false;
        }

        foreach (Bullet _b in mBullets)
        {
            _b.gameObject.SetActive(false);
        }	

        currentBullet = 1;
        started=true;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        if(!started)
            Start();

        mBullets[0].gameObject.SetActive(false);

        mWarning.SetActive(true);
        mWarning.transform.localScale = new Vector3(.001f,.001f,mWarning.transform.localScale.z);

        StartCoroutine(OnOffTime());
    }

    /// <summary>
    /// Example with the defaults (initTime 1, warningTime 2, onTime 3, offTime 5): the first laser
    /// fires about 3.1 s after enable and stays on until about 6.1 s, then stays off until about
    /// 11.1 s. After that the warning returns, so each cycle lasts 10 s.
    /// </summary>
    IEnumerator OnOffTime()
    {
        shouldFire=false;

        currentTime = 0;

      
        yield return new WaitForSeconds(.1f);
        shouldFire=false;

        yield return new WaitForSeconds(initTime);

        while(true)
        {
            

            mWarning.transform.localScale = new Vector3(.5f,.5f,mWarning.transform.localScale.z);
            yield return new WaitForSeconds(warningTime);

            AutoFire();
            mBullets[0].gameObject.SetActive(true);

            mBullets[0].running = true;
            mBullets[0].Show();

            // While the laser is on, the warning shrinks to 0.01.
            mWarning.transform.localScale = new Vector3(.01f,.01f,mWarning.transform.localScale.z);

            yield return new WaitForSeconds(onTime);

            mBullets[0].Desactive();

            yield return new WaitForSeconds(offTime);

        }
          
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void ManualFire()
    {
        StartCoroutine(FireBullet());
    }

    public override void OnDisable()
    {
        base.OnDisable();

        // The null test skips bullets that have already been destroyed.
        foreach(Bullet _b in mBullets)
        {
            if(_b)_b.Desactive(transform);
        }

        mWarning.SetActive(false);
    }


    protected override void EnemyDied (Enemy mEnemy)
    {
    }


    /// <summary>
    /// Unlike the cycle, this path toggles the warning with SetActive rather than by scale, and
    /// leaves it inactive when done.
    /// </summary>
    IEnumerator FireBullet()
    {
        mWarning.SetActive(true);

        yield return new WaitForSeconds(1);

        AutoFire();

        mBullets[0].gameObject.SetActive(true);
        mBullets[0].Show();

        mWarning.SetActive(false);   
    }
}
