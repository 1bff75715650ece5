/*
 * Gives the camera's TargetCamera this enemy's transform as bossTransform while enabled, and
 * clears it on disable or death. Update keeps the transform only while Sector.currentEnemies holds
 * exactly one enemy.
 */
using UnityEngine;

public class UnCenterCamera : MonoBehaviour {

    private Enemy mEnemy;

    private TargetCamera mTargetCamera;

    private bool isUncenterCamera;

    // Use this for initialization
    void Start () {
		if (Camera.main) {
			mTargetCamera = Camera.main.GetComponent<SmoothCam> ().target.GetComponent<TargetCamera> ();
		}
    }
	
	// Update is called once per frame
	void Update () {
        if (isUncenterCamera && mTargetCamera) {
			int numEnemies = 0;
			// Counts every current enemy, since the collection is only enumerated here.
			foreach(Enemy mEnemy in Sector.currentEnemies) {
				numEnemies ++;
			}
			if(numEnemies == 1){
				mTargetCamera.bossTransform = transform;
			}
			else{
				mTargetCamera.bossTransform = null;
			}
		}
	}

	void OnEnable()
    {
        // OnEnable runs before Start, so calling Start here finds the TargetCamera in time for the
        // first enable.
        Start();
        mEnemy = GetComponent<Enemy>();
        mEnemy.OnEnemyDied += Died;
        if (mTargetCamera) {
			mTargetCamera.bossTransform = transform;
			isUncenterCamera = true;
		}
	}

    void OnDisable()
    {
        mEnemy = GetComponent<Enemy>();
        mEnemy.OnEnemyDied -= Died;
        if (mTargetCamera) {
			mTargetCamera.bossTransform = null;
			isUncenterCamera = false;
		}
    }

    private void Died(Enemy mEnemy)
    {
		if (mTargetCamera) {
			mTargetCamera.bossTransform = null;
			isUncenterCamera = false;
        }
    }

}
