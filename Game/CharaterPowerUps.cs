/*
 * Turns on one of two power-up objects for 15 seconds, plays a pickup sound, and retunes the
 * bullets of each Weapon_01 under it from GameManager's weapon level. Start must run first, since
 * it records bulletLocalScale's base scale that every activation scales from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharaterPowerUps : MonoBehaviour {

	public GameObject powerUp01;
	public GameObject powerUp02;
	public Transform bulletLocalScale;
	private Vector3 initLocalScale;
	int _id	=	-1;
	

	
	// Use this for initialization
	void Start () {
		if(GetComponentInParent< MasterAudioID>()){
			_id = GetComponentInParent< MasterAudioID>().ma_ID;

		}
		initLocalScale = bulletLocalScale.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivePowerUp01()
	{

		PixelSound.FireEvent("poweruppick", transform.position, _id);

		foreach (Weapon w in powerUp01.GetComponentsInChildren<Weapon>())
		{
			w.shouldFire = false;
		}
		powerUp01.SetActive(true);
		foreach (Weapon w in powerUp01.GetComponentsInChildren<Weapon>())
		{
			w.shouldFire = true;
		}

		int weapLevel = GameManager.instance.weaponLevel;
		foreach(Weapon_01 weap 		in powerUp01.GetComponentsInChildren<Weapon_01>())
		{
			foreach(Bullet b in weap.mBullets)
			{
				// weapLevel/2 is integer division, so the bonus steps every two levels; level 5
				// gives 2, scaling x and z by 1.2 and damage to 4 + 1.5 = 5.5, while y keeps the
				// bullet's own value.
				b.transform.localScale = new Vector3(initLocalScale.x * (1 + (weapLevel/2) * 0.1f), b.transform.localScale.y, initLocalScale.z * (1 + (weapLevel/2) * 0.1f));
				b.damage = 4.0f + (weapLevel/2) * 0.75f;
			}
			weap.cadencia = 0.08f;
		}
		

		
		// Each pickup starts a new timer, and an earlier timer still running switches the object
		// off when its own 15 seconds end.
		StartCoroutine(DesactivePowerUp01());
	}
	
	IEnumerator DesactivePowerUp01()
	{
		yield return new WaitForSeconds(15);
		powerUp01.SetActive(false);
	}
	
	public void ActivePowerUp02()
	{

		PixelSound.FireEvent("poweruppick", transform.position, _id);

		foreach (Weapon w in powerUp02.GetComponentsInChildren<Weapon>())
		{
			w.shouldFire = false;
		}
		powerUp02.SetActive(true);
		foreach (Weapon w in powerUp02.GetComponentsInChildren<Weapon>())
		{
			w.shouldFire = true;
		}

		int weapLevel = GameManager.instance.weaponLevel;
		foreach(Weapon_01 weap in powerUp02.GetComponentsInChildren<Weapon_01>())
		{
			foreach(Bullet b in weap.mBullets)
			{
				// Same level scaling as ActivePowerUp01.
				b.transform.localScale = new Vector3(initLocalScale.x * (1 + (weapLevel/2) * 0.1f), b.transform.localScale.y, initLocalScale.z * (1 + (weapLevel/2) * 0.1f));
				b.damage = 4.0f + (weapLevel/2) * 0.75f;
			}
			weap.cadencia = 0.08f;
		}
		
				
		StartCoroutine(DesactivePowerUp02());
	}
	
	IEnumerator DesactivePowerUp02()
	{
		yield return new WaitForSeconds(15);
		powerUp02.SetActive(false);
	}
}
