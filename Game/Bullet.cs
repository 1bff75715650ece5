using UnityEngine;

/// <summary>
/// Pooled shot moved by its weapon's coroutine. It does the hitting itself: a player's bullet
/// (layer 11) damages the enemy it touches, any other bullet damages the hero (layer 10); then it
/// stops running and hides, and the weapon puts it away.
/// </summary>
public class Bullet : MonoBehaviour {

	public bool running;
	public bool stop;
	public bool isDesactive;
	public float bulletSpeed = 20f;
	public float lifeTime = 2f;
	public float damage = 1f;
	[HideInInspector]
	public Vector3 originalScale;
	[HideInInspector]
	public bool inited;

	void Start () {
		isDesactive = false;
		originalScale = transform.localScale;
		inited = true;
	}

	/// <summary>
	/// The weapons switch a desactivated bullet off and on again before reusing it, so this is
	/// where it comes back into play.
	/// </summary>
	protected virtual void OnEnable () {
		isDesactive = false;
	}

	public virtual void Show () {
		isDesactive = false;
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true)){
			r.enabled = true;
		}
	}

	public void UnShow () {
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true)){
			r.enabled = false;
		}
	}

	/// <summary>
	/// Called when the weapon goes off, often on a bullet already inactive: no coroutine here.
	/// Clearing running and stop lets the next FireBullet reuse it even though the coroutine
	/// that flew it died with the weapon.
	/// </summary>
	public void Desactive (Transform t = null) {
		isDesactive = true;
		running = false;
		stop = false;
		UnShow();
		if(t != null){
			transform.parent = t;
		}
	}

	/// <summary>
	/// On the owner's death the shots are hung under its weapon, so they leave the scene with it.
	/// </summary>
	public void Parent (Transform t) {
		transform.parent = t;
	}

	void OnTriggerEnter (Collider other) {
		if(!running || stop || isDesactive){
			return;
		}
		// Layer 11 holds the hero's bullets; the layer matrix already keeps them off the hero.
		if(gameObject.layer == 11){
			if(other.gameObject.layer != 9){
				return;
			}
			Enemy mEnemy = other.GetComponent<Enemy>();
			if(mEnemy == null){
				return;
			}
			mEnemy.Damage(damage);
		}
		else{
			if(other.gameObject.layer != 10 || CharControlller.instance == null){
				return;
			}
			CharControlller.instance.Damage(damage);
		}
		// The weapon's loop ends on running = false and switches the bullet off.
		running = false;
		UnShow();
	}
}
