/*
 * Destruct does not destroy the object. After one frame it can pre-simulate initTime seconds and
 * play, then waits until the particle system is no longer alive. Finally it reparents the object
 * to _parent and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class AutodestructParticle : MonoBehaviour {
	public bool destructWhenFhinish;
	public float initTime;
	ParticleSystem mParticle;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
		
	}
	
	public void Destruct(Transform _parent=null) {
		StartCoroutine(_Destruct(_parent));
	}
	
	IEnumerator _Destruct(Transform _parent=null) {
		yield return null;
		mParticle=GetComponent<ParticleSystem>();
		if(initTime>0) {
			
			mParticle.Simulate(initTime,true,false);
			mParticle.Play(true);
		}
		while(mParticle.IsAlive()) {
			yield return null;
		}
		transform.parent=_parent;
		transform.gameObject.SetActive(false);
	}
		
}
