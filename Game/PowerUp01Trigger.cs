/*
 * The first time something on layer 10 enters the trigger, applies one of three effects to the
 * CharControlller instance and plays a particle at the pickup. A frame later it returns the parent
 * object to PoolEnemies. OnEnable clears trigered so a pooled pickup can fire again.
 */
using UnityEngine;
using System.Collections;

public class PowerUp01Trigger : MonoBehaviour {

	/// <summary>
	/// A value of 0 or more replaces the random roll. Below 0.33 gives ActivePowerUp01, below 0.66
	/// ActivePowerUp02, and anything else Immunity(8); e.g. 0.5 always gives the second.
	/// </summary>
	public float forceRand = -1;
	public string particleName = "ParticleDie01";
	private GameObject particle;

	private bool trigered;

	void OnEnable (){
		this.trigered = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider other){
		if(!trigered){
			if(other.gameObject.layer == 10){
				trigered = true;
				float randNum = Random.value;
				if(forceRand >= 0){
					randNum = forceRand;
				}
				if(randNum < 0.33f){
					CharControlller.instance.gameObject.GetComponent<CharaterPowerUps>().ActivePowerUp01();
				}
				else if(randNum < 0.66f){
					CharControlller.instance.gameObject.GetComponent<CharaterPowerUps>().ActivePowerUp02();
				}
				else{
					CharControlller.instance.Immunity(8);
				}

				if(!string.IsNullOrEmpty(particleName)){

					if(particle == null){
						particle = Instantiate(Resources.Load(particleName, typeof(GameObject))) as GameObject;
					} 
					particle.transform.parent = null;

					particle.SetActive(true);
					particle.transform.position = this.transform.position + Vector3.up;
					if(particle.GetComponent<AutodestructParticle>()){
						particle.GetComponent<AutodestructParticle>().Destruct(this.transform);
					}
				}

				StartCoroutine( _Destroy());
			}
		}
	}
	IEnumerator _Destroy (){
		yield return null;
		PoolEnemies.instance.Destroy(transform.parent.gameObject);
	}
}
