using UnityEngine;

/// <summary>
/// Life bar over a boss (prefab PBossLife, hung under it by Enemy.Start): a slider that starts full
/// and follows the boss's remaining life through OnEnemyDamaged.
/// </summary>
public class BossLife : MonoBehaviour {

	public UISlider mSlider;
	private Enemy mEnemy;
	private int maxLife;

	public void StartUp (int _maxLife) {
		maxLife = _maxLife;
		if(mSlider == null){
			mSlider = GetComponentInChildren<UISlider>();
		}
		mEnemy = GetComponentInParent<Enemy>();
		Follow();
	}

	/// <summary>
	/// Enemy clears its events at each death, so a pooled boss coming back is followed again here.
	/// </summary>
	void OnEnable () {
		if(mEnemy){
			if(mEnemy._currentLifeStatic > 0){
				maxLife = Mathf.FloorToInt(mEnemy._currentLifeStatic);
			}
			Follow();
		}
	}

	void OnDisable () {
		if(mEnemy){
			mEnemy.OnEnemyDamaged -= EnemyDamaged;
			mEnemy.OnEnemyDied -= EnemyDied;
		}
	}

	void Follow () {
		mEnemy.OnEnemyDamaged -= EnemyDamaged;
		mEnemy.OnEnemyDamaged += EnemyDamaged;
		mEnemy.OnEnemyDied -= EnemyDied;
		mEnemy.OnEnemyDied += EnemyDied;
		mSlider.value = 1f;
	}

	void EnemyDamaged (int currentLife) {
		// Life 30 of 120 leaves a quarter of the bar.
		mSlider.value = maxLife > 0 ? Mathf.Clamp01((float)currentLife / maxLife) : 0f;
	}

	// The killing hit raises no OnEnemyDamaged, so the bar is emptied here.
	void EnemyDied (Enemy _mEnemy) {
		mSlider.value = 0f;
	}
}
