using UnityEngine;
using System.Collections;

/// <summary>
/// Pick-up of the WeaponXP prefab: the hero (layer 10) collects one weapon XP point, then the
/// pooled parent goes back to PoolEnemies, as MonedaTrigger does for coins.
/// </summary>
public class WeaponXPTrigger : MonoBehaviour {

	private GameObject particle;
	public string particleName = "ParticleDie01";
	private bool trigered;

	void OnEnable () {
		trigered = false;
	}

	void OnTriggerEnter (Collider other) {
		// Once per activation, so the two frames before pooling cannot count it twice.
		if(trigered || other.gameObject.layer != 10){
			return;
		}
		trigered = true;
		CharControlller.instance.WeaponXPSound();
		GameManager.instance.AddWeaponXP();

		if(!string.IsNullOrEmpty(particleName)){
			if(particle == null){
				particle = Instantiate(Resources.Load(particleName, typeof(GameObject))) as GameObject;
			}
			particle.transform.parent = null;
			particle.SetActive(true);
			particle.transform.position = transform.position + Vector3.up;
			if(particle.GetComponent<AutodestructParticle>()){
				particle.GetComponent<AutodestructParticle>().Destruct(transform);
			}
		}

		StartCoroutine(_Destroy());
	}

	IEnumerator _Destroy () {
		yield return null;
		PoolEnemies.instance.Destroy(transform.parent.gameObject);
	}
}
