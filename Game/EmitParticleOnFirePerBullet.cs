/*
 * Turns a particle effect on for each weapon shot and off once offTime seconds pass without a
 * shot. Update counts down to the stop instead of listening for a stop event.
 */
using UnityEngine;

public class EmitParticleOnFirePerBullet : MonoBehaviour {

	public Weapon mWeapon;
	public ParticleSystem mParticle;
	public string particleName = "ParticleDie01";
	public float offTime = 0.5f;
	/// <summary>
	/// Countdown to switching emission off; -100 marks it as already off.
	/// </summary>
	float _offTime = 0;
	// Use this for initialization
	void OnEnable () {
		if( mWeapon == null ){
			mWeapon = GetComponent<Weapon>();
		}
		
		if( mParticle == null ){
			mParticle = GetComponent<ParticleSystem>();
		}
		
		if( mParticle == null && string.IsNullOrEmpty(particleName) == false ){
			GameObject go = (GameObject) Instantiate( Resources.Load(particleName, typeof(GameObject)) );
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			mParticle = go.GetComponent<ParticleSystem>();
		}
		
		if( mWeapon ){
			mWeapon.OnFire += OnStartFire;
		}

	}
	
	void OnDisable()
	{
		if( mWeapon ){
			mWeapon.OnFire -= OnStartFire;
		}

	}
	
	void OnStartFire(){
		mParticle.Play();
		ParticleSystem.EmissionModule em = mParticle.emission;
		em.enabled = true;
		// Each shot restarts the countdown, so with offTime 0.5 and shots every 0.2 seconds, the
		// effect keeps emitting until 0.5 seconds after the last shot.
		_offTime = offTime;
	}
	
	void OnStopFire(){
		ParticleSystem.EmissionModule em = mParticle.emission;
		em.enabled = false;
	}

	void Update()
	{
		_offTime -= Time.deltaTime;
		// Pinning the value to -100 makes OnStopFire run once per countdown; since the field
		// starts at 0, it also runs on the first frame.
		if( _offTime <= 0 && _offTime > -100 ){
			_offTime = -100;
			OnStopFire();
		}
	}
}
