/*
 * Makes the child weapons fire as a wall with a gap of seven adjacent silent weapons, moved to a
 * random place each cycle. OnEnable silences every weapon and starts the loop. Each pass chooses
 * where the gap starts and lets all other weapons fire. It then holds by difficulty, from one to
 * four seconds, and silences everything for half a second.
 */
using UnityEngine;
using System.Collections;

public class ConfigureWeaponBoss03Ataque02 : MonoBehaviour 
{
    Weapon[] mWeapons;

	void Start () 
    {
	
	}
	
    void OnEnable()
    {

        mWeapons = GetComponentsInChildren<Weapon>();

        foreach (Weapon mWeapon in mWeapons)
        {
            mWeapon.shouldFire = false;
        }

        StartCoroutine(Loop());
    }

    IEnumerator Loop()
    {
        while (true)
        {
            // Range(-1, n) gives -1 to n-1, and clamping to 0 to n-1 makes index 0 twice as likely
            // as the others.
            int randNumber = Random.Range(-1, mWeapons.Length);
            randNumber = Mathf.Clamp(randNumber, 0, mWeapons.Length-1);

            int m =0;
            int off=0;
            foreach (Weapon mWeapon in mWeapons)
            {
                if (m < randNumber)
                {
                    mWeapon.shouldFire = true;   
                }
                else if (m <= randNumber+6 )
                {
                    mWeapon.shouldFire = false;
                    off++;
                }
                else
                {
                    mWeapon.shouldFire = true;   
                }

                m++;
            }

            // If the gap runs past the end, weapons before randNumber are silenced until seven are
            // off. For example, with 10 weapons and randNumber 8, the loop leaves 8 and 9 off, and
            // this adds 7 down to 3.
            m = 1;
            while (off < 7)
            {
                mWeapons[randNumber - m].shouldFire = false;
                m++;
                off++;
            }


            if (Sector.instance.GetDifficult() == 1)
            {
                yield return new WaitForSeconds(1);
            }

            if (Sector.instance.GetDifficult() == 2)
            {
                yield return new WaitForSeconds(2);
            }

            if (Sector.instance.GetDifficult() == 3)
            {
                yield return new WaitForSeconds(3);
            }

            if (Sector.instance.GetDifficult() >= 4)
            {
                yield return new WaitForSeconds(4);
            }

            foreach (Weapon mWeapon in mWeapons)
            {
                mWeapon.shouldFire = false;
            }

            yield return new WaitForSeconds(0.5f);
        }

    }
}
