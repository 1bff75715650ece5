/*
 * Runs a scripted tutorial as an integer state machine polled in Update. Each step waits for a
 * condition (rigidbody speed, input, trigger or kill counts, enemyCount, weapon level, powerup
 * pickup), then sets the next state directly or starts NextPhase. NextPhase hides the hint
 * objects, waits, adds one to state, shows the next hint and resets secureTime, so most steps end
 * on a state that Update watches for. secureTime is the time since the last phase change, and many
 * checks wait for it to pass a threshold. The last state loads another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {

	public GameObject[] objects;

	/// <summary>
	/// Index of the visible hint. Only NextPhase moves it, so states set directly (such as 12 to
	/// 14) do not advance it.
	/// </summary>
	private int currentObject;
	public int state;

	private Rigidbody mRigidbody;

	public bool state4a;
	public bool state4b;

	private float secureTime;

	public GameObject[] triggers;

	public int numTriggers;

	public GameObject[] enemies;

	/// <summary>
	/// Deaths among the tutorial enemies, raised by Died, which Start subscribes to each enemy's
	/// OnEnemyDied.
	/// </summary>
	private int numDied;

	public GameObject[] xpObjects;
	public GameObject[] xpObjects2;
	public GameObject powerUp;


	public float __secureTime;

	/// <summary>
	/// Weapon level recorded at state 20 and compared each frame to detect a level-up.
	/// </summary>
	private float currentWeaponLevel = 100.0f;

	void Start() {
		GameGlobal.Instance.gameProgress.useJoystick = 0;

		mRigidbody = CharControlller.instance.GetComponent<Rigidbody>();
		
		foreach (GameObject mObject in objects) {
			mObject.SetActive(false);
		}

		foreach (GameObject mObject in triggers) {
			mObject.SetActive(false);
		}

		foreach (GameObject mObject in enemies) {
			mObject.GetComponent<Enemy>().OnEnemyDied += Died;
			mObject.SetActive(false);
		}

		foreach (GameObject mObject in xpObjects) {
			mObject.SetActive(false);
		}
		foreach (GameObject mObject in xpObjects2) {
			mObject.SetActive(false);
		}

		powerUp.SetActive(false);

		// Both start at -1, so the first NextPhase makes state 0 and shows objects[0].
		currentObject = -1;
		state = -1;

		StartCoroutine(NextPhase(1.0f));
	}    
    
    void Update()
    {
		secureTime += Time.deltaTime;
		__secureTime += Time.deltaTime;

		if (secureTime > 1.0f && state == 0) {
			// A squared speed above 500 is a speed above about 22.4 units per second; comparing
			// squares avoids a square root.
			if (mRigidbody.velocity.sqrMagnitude > 500) {
				state = 1;
			}
		}

		// Checks run in order within one frame, so state 1 becomes 2 in the same Update that set
		// it.
		if (secureTime > 1.0f && state == 1) {
			state = 2;
			StartCoroutine(NextPhase(1.0f));
		}


		if (secureTime > 1.0f && state == 3) {
			if (mRigidbody.velocity.sqrMagnitude > 500 && !Input.anyKey) {
				state = 5;
				StartCoroutine(ShowTriggers());
				StartCoroutine(NextPhase(3.0f));
			}
		}

		// The step waits for numTriggers to be exactly 4.
		if (secureTime > 1.0f && state == 6 && numTriggers == 4) {
			state = 7;
			StartCoroutine(NextPhase(1.0f));
		}

		if (secureTime > 1.0f && state == 8) {
			if (mRigidbody.velocity.sqrMagnitude > 500) {
				// State 8 needs two events in order. state4a is set once the player moves fast
				// while a key is held or the horizontal axis is below full deflection. state4b is
				// then set once squared speed drops under 50 under the same input test.
				if (Input.anyKey || Mathf.Abs(Input.GetAxisRaw("Horizontal")) < 1.0f) {
					state4a = true;
					__secureTime =0;
				}
			}
		}
		if (state == 8 && state4a) {
			if (mRigidbody.velocity.sqrMagnitude < 50) {
				if (Input.anyKey || Mathf.Abs(Input.GetAxisRaw("Horizontal")) < 1.0f) {
					state4b = true;
				}
			}
		}

		if (secureTime > 1.0f && state == 8 && state4a && state4b) {
			state = 9;
			StartCoroutine(NextPhase(2.0f));
		}

		if (secureTime > 5.0f && state == 10) {
			if (Input.anyKey || Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.0f) {
				state = 11;
				StartCoroutine(NextPhase(0.1f));
				StartCoroutine(ShowEnemies());
			}
		}

		if (secureTime > 6.0f && state == 12) {
			// Goes from 12 to 14 without NextPhase, so the hints are hidden and currentObject
			// stays put.
			state = 14;

			foreach (GameObject mObject in objects) {
				mObject.SetActive(false);
			}
		}

		if (secureTime > 1.0f && state == 14 && numDied == 4) {
			state = 15;
			StartCoroutine(NextPhase(0.1f));
		}

		if (secureTime > 2.0f && state == 16) {
			state = 17;
			foreach (GameObject mObject in objects) {
				mObject.SetActive(false);
			}

			if(GameGlobal.Instance.gameProgress.myProgress.tutorialDone != 1)
			{
				EndGameStatistics.instance.SendTutoFinish();
			}
			GameGlobal.Instance.gameProgress.myProgress.tutorialDone = 1;
			GameGlobal.Instance.gameProgress.SetData();
			UnityEngine.SceneManagement.SceneManager.LoadScene("GUI", UnityEngine.SceneManagement.LoadSceneMode.Additive);

			Sector.instance.StartGame();
			// Sentinel count: the next step waits for it to equal exactly 10000 - 9 = 9991.
			GameManager.instance.enemyCount = 10000;
		}

		if (state == 17 && GameManager.instance.enemyCount == 10000 -9) {
			state = 18;
			StartCoroutine (NextPhase (1.0f));
		}

		if (secureTime > 1.0f && state == 19) {
			state = 20;
			GameManager.instance.weaponXP = -1;
			GameManager.instance.AddWeaponXP();

			// Read after AddWeaponXP so the next state can spot a rise above this level.
			currentWeaponLevel = GameManager.instance.weaponLevel;
			foreach (GameObject mObject in xpObjects) {
				mObject.SetActive(true);
			}
		}


		if (state == 20 && GameManager.instance.weaponLevel > currentWeaponLevel) {
			currentWeaponLevel = GameManager.instance.weaponLevel;
			foreach (GameObject mObject in xpObjects2) {
				mObject.SetActive(true);
			}
			state = 21;
			StartCoroutine(NextPhase(0.01f));
		}

		if (state == 22 && GameManager.instance.weaponLevel +1 > currentWeaponLevel && secureTime > 5.0f) {
			state = 25;

			StartCoroutine(NextPhase(2.0f));
		}

		if (state == 26 && secureTime > 4.0f) {
			state = 27;
			Debug.Log ("aparece pensaje 12");
			StartCoroutine (NextPhase (2.0f));
		}

		if (state == 28 && secureTime > 1.0f) {
			state = 29;
			// Takes a mini-boss from the pool and places it here. It is deactivated so StaticTools
			// can reactivate it after 0.01 s, then registered with Sector. enemyCount is set to
			// 1000, and state 29 waits for 991.
			GameObject mObject =  PoolEnemies.instance.PoolEnemy("BossMini_04a");
			Enemy mEnemy = mObject.GetComponent<Enemy>();
			mEnemy.transform.position = this.transform.position;
			mEnemy.gameObject.SetActive (false);
			StaticTools.WaitAndActiveEnemy (mEnemy.gameObject, 0.01f, true);
			Sector.instance.CreatedManualEnemy(mEnemy);
			GameManager.instance.enemyCount = 1000;
		}

		// Hides the hints on every frame after 3 s, leaving only the fight.
		if (state == 29 && secureTime > 3.0f) {
			foreach (GameObject mObject in objects) {
				mObject.SetActive(false);
			}
		}

		if (state == 29 && GameManager.instance.enemyCount == 1000-9) {
			state = 30;
			Debug.Log ("aparece pensaje 13");
			StartCoroutine (NextPhase (4.0f));
		}

		if (state == 31 && secureTime > 3.0f) {
			state = 32;
			powerUp.SetActive(true);
		}

		// State 34 is checked below in the same frame, so the second mini-boss spawns as soon as
		// the powerup goes inactive.
		if (state == 32 && !powerUp.activeInHierarchy) {
			state = 34;

		}

		if (state == 34) {
			state = 35;
			GameObject mObject =  PoolEnemies.instance.PoolEnemy("BossMini_04b");
			Enemy mEnemy = mObject.GetComponent<Enemy>();
			mEnemy.transform.position = this.transform.position;
			mEnemy.gameObject.SetActive (false);
			StaticTools.WaitAndActiveEnemy (mEnemy.gameObject, 0.01f, true);
			Sector.instance.CreatedManualEnemy(mEnemy);
			// State 35 waits until this reaches 25 - 9 = 16.
			GameManager.instance.enemyCount = 25;
		}

		if (state == 35 && secureTime > 3.0f) {
			foreach (GameObject mObject in objects) {
				mObject.SetActive(false);
			}
		}


		if (state == 35 && GameManager.instance.enemyCount == 25-9) {
			state = 36;
			StartCoroutine (NextPhase (0.1f));
			Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID", true);
		}

		if (state == 37 && secureTime > 6.0f) {
			state = 38;
			// Loads in single mode, which replaces the tutorial scene.
			UnityEngine.SceneManagement.SceneManager.LoadScene("dynamic_scene");
		}

    }

	private IEnumerator ShowTriggers() {
		yield return new WaitForSeconds(4.0f);
		foreach (GameObject mObject in triggers) {
			mObject.SetActive(true);
		}
	}

	private IEnumerator ShowEnemies() {
		yield return new WaitForSeconds(5.0f);
		foreach (GameObject mObject in enemies) {
			mObject.SetActive(true);
			Sector.instance.CreatedManualEnemy(mObject.GetComponent<Enemy>());
		}
	}

	/// <summary>
	/// The 0.5 s pause comes before hiding, so the total delay is 0.5 s plus waitTime. For example,
	/// NextPhase(2.0f) from state 9 reaches state 10 after 2.5 s.
	/// </summary>
	private IEnumerator NextPhase(float waitTime) {
		yield return new WaitForSeconds(0.5f);
        foreach (GameObject mObject in objects)
        {
            mObject.SetActive(false);
        }
		yield return new WaitForSeconds(waitTime);
		state ++;
		currentObject ++;
		// Past the end of objects, state still advances but no hint appears.
		if (currentObject < objects.Length) {
			objects[currentObject].SetActive(true);
		}

		// Reset here so the secureTime thresholds count from the moment the new hint appears.
		secureTime = 0.0f;
	}

	private void Died(Enemy mEnemy) {
		numDied ++;
	}

}
