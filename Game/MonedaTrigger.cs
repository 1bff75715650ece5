/*
 * Handles coin pickup: when a collider on layer 10 enters, it plays the coin sound, adds coins and
 * shows a particle above the coin. One frame later, it returns the coin's parent object to the
 * enemy pool.
 */
using UnityEngine;
using System.Collections;

public class MonedaTrigger : MonoBehaviour {

	private GameObject particle;
	public string particleName = "ParticleDie01";

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == 10){
            CharControlller.instance.CoinSound();

			GameManager.instance.AddCoins();
			if(!string.IsNullOrEmpty(particleName) && particleName != ""){
				if(particle == null)
				{
					// The particle is loaded from Resources once and reused on later pickups by
					// this component.
					particle = Instantiate(Resources.Load(particleName, typeof(GameObject))) as GameObject;
				}
				particle.transform.parent = null;
				particle.SetActive(true);
				particle.transform.position = transform.position + Vector3.up;
				
				if(particle.GetComponent<AutodestructParticle>())
				{
					particle.GetComponent<AutodestructParticle>().Destruct(transform);
				}
			}

			StartCoroutine(_Destroy());


		}
	}


	IEnumerator _Destroy(){

		yield return null;

		PoolEnemies.instance.Destroy (transform.parent.gameObject);
	}


}
