using UnityEngine;

/// <summary>
/// Boss missile: SpawnMisiles drops it 20 units above the hero and calls ManualUpdate each frame;
/// it falls at bulletSpeed and, on reaching the hero's height, damages the hero if within radius.
/// </summary>
public class BulletBoss01 : Bullet {

	public Enemy mEnemy;
	private float radius = 2f;
	private float groundY;

	public override void Show () {
		base.Show();
		groundY = CharControlller.instance.transform.position.y;
	}

	public void ManualUpdate () {
		if(!running || stop){
			return;
		}
		// A dead boss's missiles go out before they land.
		if(mEnemy != null && mEnemy.currentLife <= 0){
			running = false;
			UnShow();
			return;
		}

		Vector3 pos = transform.position;
		pos.y -= bulletSpeed * Time.deltaTime;
		if(pos.y > groundY){
			transform.position = pos;
			return;
		}

		pos.y = groundY;
		transform.position = pos;
		Vector3 toChar = CharControlller.instance.transform.position - pos;
		toChar.y = 0;
		if(toChar.magnitude <= radius){
			CharControlller.instance.Damage(damage);
		}
		running = false;
		UnShow();
	}
}
