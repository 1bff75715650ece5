using UnityEngine;

/// <summary>
/// Mosquito flight: heads for the hero at speed while circling him sideways at circularSpeed, so
/// it spirals in. MosquitoToPath hands it to MovePath for a while when its velocity stalls.
/// </summary>
public class MoveToCharMosquito : MonoBehaviour {

	public float speed = 6f;
	public float circularSpeed = 12f;
	private Transform mChar;
	private Rigidbody mRigidbody;
	private Enemy mEnemy;

	void OnEnable () {
		mChar = CharControlller.instance.transform;
		mRigidbody = GetComponent<Rigidbody>();
		mEnemy = GetComponent<Enemy>();
		mEnemy.OnEnemyReLifeExplosion += ReLifeExplosion;
	}

	void OnDisable () {
		mEnemy.OnEnemyReLifeExplosion -= ReLifeExplosion;
	}

	void FixedUpdate () {
		// The revive blast pushes it freely while the flag is on, as with the other chasers.
		if(mEnemy.reLifeExplossion){
			return;
		}
		Vector3 toChar = mChar.position - transform.position;
		toChar.y = 0;
		toChar.Normalize();
		// Perpendicular to the line to the hero, on the ground plane: the circling direction.
		Vector3 side = Vector3.Cross(Vector3.up, toChar);
		Vector3 direction = toChar * speed + side * circularSpeed;

		// Same steering as MoveToChar: the impulse sets the velocity to direction in one step.
		mRigidbody.AddForce(direction - mRigidbody.velocity, ForceMode.Impulse);
		if(direction != Vector3.zero){
			mRigidbody.rotation = Quaternion.Lerp(mRigidbody.rotation, Quaternion.LookRotation(direction, Vector3.up), 0.5f);
		}
	}

	void ReLifeExplosion () {
		mRigidbody.AddExplosionForce(500, CharControlller.instance.transform.position, 30f);
	}
}
