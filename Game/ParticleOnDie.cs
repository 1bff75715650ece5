/*
 * On the owning Enemy's death event, places a particle prefab loaded by name from Resources at
 * this object's position and optionally fires a sound event. The subscription follows OnEnable and
 * OnDisable, so a reactivated enemy is hooked up again.
 */
using UnityEngine;

public class ParticleOnDie : MonoBehaviour {
	public string particleName = "ParticleDie01";
	public float initTime;
	public string soundEvent = string.Empty;
	private Enemy mEnemy;
	private GameObject particle;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        
    }

    void OnEnable(){
    	
		Start();
		mEnemy = GetComponent<Enemy>();
        mEnemy.OnEnemyDied += Died;
    }
    
    void OnDisable(){
        mEnemy = GetComponent<Enemy>();
        mEnemy.OnEnemyDied -= Died;
    }   

	private void Died (Enemy mEnemy) {
	    // Created on the first death only and reused afterwards, since it is kept in the field.
	    if(particle == null) {
	    	particle = GameObject.Instantiate(Resources.Load(particleName, typeof(GameObject))) as GameObject;	    	
	    } 
	 
		particle.transform.parent = null;
		particle.SetActive(true);
		particle.transform.position = transform.position;
		if(particle.GetComponent<AutodestructParticle>()){
			particle.GetComponent<AutodestructParticle>().Destruct(transform);
			particle.GetComponent<AutodestructParticle>().initTime = initTime;
		}

		if(!string.IsNullOrEmpty(soundEvent)) {
			// Passes the ma_ID of the nearest MasterAudioID in the parents, or -1 when there is
			// none.
			if(GetComponentInParent<MasterAudioID>()) {
				PixelSound.FireEvent(soundEvent, transform.position, GetComponentInParent<MasterAudioID>().ma_ID);
			} else {
				PixelSound.FireEvent(soundEvent, transform.position, -1);
			}
		}
	}
}
