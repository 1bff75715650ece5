/*
 * Plays a particle effect while a weapon fires. The weapon's StartFire event switches emission on
 * and its StopFire event switches it off; the handlers are added on enable and removed on disable.
 */
using UnityEngine;

public class EmitParticleOnFire : MonoBehaviour {

	public Weapon mWeapon;
	public ParticleSystem mParticle;
	public string particleName = "ParticleDie01";

	// Use this for initialization
	void OnEnable () {
		if( mWeapon == null ){
			mWeapon = GetComponent<Weapon>();
		}

		if( mParticle == null ){
			mParticle = GetComponent<ParticleSystem>();
		}

		// With no particle system on this object, one is loaded from Resources by name and placed
		// at this object's origin. The reference is kept, so later enables reuse it.
		if( mParticle == null && string.IsNullOrEmpty(particleName) == false ){
			GameObject go = (GameObject) Instantiate( Resources.Load(particleName, typeof(GameObject)) );
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			mParticle = go.GetComponent<ParticleSystem>();
		}

		if( mWeapon ){
			mWeapon.StartFire += OnStartFire;
		}

		if( mWeapon ){
			mWeapon.StopFire += OnStopFire;
		}
	}

	void OnDisable()
	{
		if( mWeapon ){
			mWeapon.StartFire -= OnStartFire;
		}
		
		if( mWeapon ){
			mWeapon.StopFire -= OnStopFire;
		}
	}

	void OnStartFire(){
		// Emission is turned back on here because OnStopFire switches it off.
		mParticle.Play();
		ParticleSystem.EmissionModule em = mParticle.emission;
		em.enabled = true;
	}
	
	void OnStopFire(){
		ParticleSystem.EmissionModule em = mParticle.emission;
		em.enabled = false;
	}
}
