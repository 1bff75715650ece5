/*
 * Runs one play session: it holds the session's state, its coin, point and weapon counters, and
 * raises events so other components can react to each change. Awake publishes the singleton and
 * prepares the shared progress object. Start caches that object and calls StartGame, which resets
 * the per-run counters and schedules the in-game music. Other code then moves the state through
 * InGame, PreEndGame, ReStartGame and EndGame; each one sets gameState before raising
 * gameStateChanged. EnemyIsDead is the kill hook: it updates persistent kill counts, spawns pooled
 * loot and a points label, and drops a power-up when the enemyCount countdown reaches zero.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so the most recently awakened GameManager is the one other code reaches.
    /// </summary>
    public static GameManager instance { get; private set; }

    /// <summary>
    /// When true, RemoveWeaponLevel leaves weaponXP untouched.
    /// </summary>
    public bool dontLostXP = false;

    /// <summary>
    /// Kills left before the next power-up drop. EnemyIsDead decrements it and parks it at 1000000
    /// while a power-up is active, and WaitEndPowerUp restores it to 7 afterwards.
    /// </summary>
    public int enemyCount = 7;
    /// <summary>
    /// StartGame copies this into weaponLevel, and InGame replays a level event for each level from
    /// 1 up to it.
    /// </summary>
    public int startWeaponLevel = 1;

    /// <summary>
    /// Audio id passed to PixelSound. It stays -1 when no MasterAudioID is found on this object or
    /// its parents.
    /// </summary>
    int _id = -1;
    public enum GameState
    {
        Start,
        InGame,
        PreEndGame,
        EndGame,
    }

    public GameState gameState;

    public int currentCoins;
    public int weaponLevel ;
    public int weaponXP;
    public int currentPoints;
    /// <summary>
    /// PreEndGame skips straight to EndGame only when both this and videoContinued are true. Start
    /// resets both flags, but StartGame does not.
    /// </summary>
    public bool coinContinued = false;
    public bool videoContinued = false;
    // pre-view
    public event System.Action<int> OnWeaponLevelChanged;
    
    // xp
    public event System.Action<int> OnWeaponXPChanged;

    // points
    public event System.Action<int> PointsChanged;    

    // state
    public event System.Action<GameState> gameStateChanged;

    // coins
    public event System.Action<int> CoinsChanged;

    /// <summary>
    /// Assigned in Start, so AddCoins, UpdateCoins and EndGame need Start to have run first.
    /// </summary>
    GameProgress mProgress;

    void Awake()
    {
        instance = this;

        // Unity runs every Awake in a scene before any Start, so the progress data is prepared
        // before Start caches it.
        GameGlobal.Instance.gameProgress.FakeInit();
    }
	// Use this for initialization
	void Start () 
    {
		// GetComponentInParent also checks this object itself.
		if( GetComponentInParent<MasterAudioID>() )
			_id = GetComponentInParent<MasterAudioID>().ma_ID;

        mProgress = GameGlobal.Instance.gameProgress;

        currentCoins = 0;
        coinContinued = false;
        videoContinued = false;
        
        StartGame();
	}
	
	/// <summary>
	/// Waits 0.1 s of scaled time before firing the music event.
	/// </summary>
	IEnumerator _StartSound()
	{
		yield return new WaitForSeconds ( 0.1f );
		PixelSound.FireEvent("ingamemusic", transform.position, _id);
	}

    /// <summary>
    /// lastInterval starts at 0, so the first frame-rate sample covers all the time since startup.
    /// </summary>
    double             lastInterval; // Last interval end time
    float              frames;      // Frames over current interval

    float updateInterval = 0.5f;
    public double fps;

    void Update()
    {
        frames++;

        // realtimeSinceStartup ignores Time.timeScale, so the measurement stays correct while the
        // game is slowed or paused.
        float now = Time.realtimeSinceStartup;
        if (now > lastInterval + updateInterval)
        {
            // For example, 30 frames over 0.5 s give fps = 60.
            fps = frames / (now - lastInterval);
            frames = 0;
            lastInterval = now;
        }
    }

	/// <summary>
	/// Resets coins, XP and level for a new run, then announces the Start state.
	/// </summary>
	public void StartGame()
    {
		StartCoroutine(_StartSound ());

        gameState = GameState.Start;

        currentCoins = 0;
        weaponXP = 0;
        weaponLevel = startWeaponLevel;

        if (gameStateChanged != null)
            gameStateChanged(gameState);
    }

    /// <summary>
    /// Revives the character and returns to InGame without resetting any counter.
    /// </summary>
    public void ReStartGame()
    {
        CharControlller.instance.ComeBackToLife();

        gameState = GameState.InGame;

        if (gameStateChanged != null)
            gameStateChanged(gameState);
    }

    /// <summary>
    /// The statistics are sent first, then the state change, then the level replay.
    /// </summary>
    public void InGame()
    {
        EndGameStatistics.instance.SendInitGame();

        gameState = GameState.InGame;

        if (gameStateChanged != null)
            gameStateChanged(gameState);

        // With startWeaponLevel 3, listeners get OnWeaponLevelChanged(1), (2), then (3).
        for(int i=1; i<=startWeaponLevel; i++)
        {
            if (OnWeaponLevelChanged != null)
                OnWeaponLevelChanged(i);
        }
    }

    public void PreEndGame()
    {
        // Unless both continue flags are set, the player goes to PreEndGame. For example,
        // coinContinued true and videoContinued false still gives PreEndGame.
        if ( !coinContinued || !videoContinued )
        {
            gameState = GameState.PreEndGame;

            if (gameStateChanged != null)
                gameStateChanged(gameState);
        }
        else
        {
            EndGame();
        }
    }


    public void EndGame()
    {
        // This only ever raises the stored best score. It runs before SetData so that SetData sees
        // the new value.
        if (GameGlobal.Instance.gameProgress.myProgress.maxPoints < currentPoints)
            GameGlobal.Instance.gameProgress.myProgress.maxPoints = currentPoints;
		
        mProgress.SetData();

        gameState = GameState.EndGame;

        if (gameStateChanged != null)
            gameStateChanged(gameState);
    }

    /// <summary>
    /// Relays the given value to listeners without storing it.
    /// </summary>
    public void NotifyCoinsChanged(int _coins) 
    {
        if (CoinsChanged != null)
            CoinsChanged(_coins);
    }

    public void AddPoints(int points)
    {
        currentPoints += points;

        if (PointsChanged != null)
            PointsChanged(currentPoints);
    }

    /// <summary>
    /// currentCoins counts this run, but the event carries the lifetime total from the saved
    /// progress.
    /// </summary>
    public void AddCoins()
    {
        currentCoins++;
        mProgress.myProgress.totalCoins++;

        if (CoinsChanged != null)
            CoinsChanged(mProgress.myProgress.totalCoins);
    }
    public void UpdateCoins()
    {
        if (CoinsChanged != null)
            CoinsChanged(mProgress.myProgress.totalCoins);
    }
    public void AddWeaponXP()
    {
        weaponXP++;

        if (OnWeaponXPChanged != null)
            OnWeaponXPChanged(weaponXP);

        // Every 5 XP gives one level. For example, weaponXP 4 becomes 5, is reset to 0, and the
        // level goes from 2 to 3. The clamp caps the level at 20, but XP still resets and the
        // event still fires at the cap.
        if (weaponXP >= 5)
        {
            weaponXP = 0;
            weaponLevel++;

            weaponLevel = Mathf.Clamp(weaponLevel, 1, 20);

            if (OnWeaponLevelChanged != null){
                OnWeaponLevelChanged(weaponLevel);
					// The level-up sound plays only when at least one OnWeaponLevelChanged
					// listener is attached.
					PixelSound.FireEvent("weapon_levelup", transform.position, -1);
				}
            
            // A second XP event is sent so listeners that just saw 5 now see the reset to 0.
            if (OnWeaponXPChanged != null)
                OnWeaponXPChanged(weaponXP);
        }
    }

    /// <summary>
    /// Clears only the XP; weaponLevel is not changed.
    /// </summary>
    public void RemoveWeaponLevel()
    {
        if (!dontLostXP)
        {
                weaponXP = 0;

            if (OnWeaponXPChanged != null)
                OnWeaponXPChanged(weaponXP);
        }
    }

    // POOLING LOOT
    public void EnemyIsDead(Enemy mEnemy)
    {
        // The persistent kill count stops growing at 20. The first kill unlocks the first
        // achievement. On the 20th kill (19 becomes 20) the second achievement unlocks and the
        // count is set to 21, so neither check matches again.
        if (GameGlobal.Instance.gameProgress.myProgress.numEnemies < 20)
            GameGlobal.Instance.gameProgress.myProgress.numEnemies++;

        if (GameGlobal.Instance.gameProgress.myProgress.numEnemies == 1)
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_ENEMY", true);
        if (GameGlobal.Instance.gameProgress.myProgress.numEnemies == 20)
        {
            GameGlobal.Instance.gameProgress.myProgress.numEnemies = 21;
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_20_ENEMIES", true);
        }

        // A boss carrying BossMusic gets boss loot and one carrying MiniBossMusic gets mini-boss
        // loot; a boss carrying both starts both coroutines.
        if (mEnemy.isBoss && mEnemy.GetComponent<BossMusic>() )
        {           
            StartCoroutine (PoolLootBoss(mEnemy.transform.position));
        }
        if (mEnemy.isBoss && mEnemy.GetComponent<MiniBossMusic>() )
        {           
            StartCoroutine (PoolLootMiniBoss(mEnemy.transform.position));
        }

        enemyCount--;

        // The power-up replaces the normal random loot for this kill and appears at the enemy's x
        // and z, at height 1.3.
        if (enemyCount == 0)
        {
            GameObject powerUp = PoolEnemies.instance.PoolPowerUp();
            powerUp.transform.position = new Vector3(mEnemy.transform.position.x, 1.3f, mEnemy.transform.position.z);

            // A very large value keeps the countdown from reaching zero again while the power-up
            // lasts.
            enemyCount = 1000000;
            StartCoroutine(WaitEndPowerUp());
        }
        else
        {
            // One random value picks the drop: below 0.33 a coin, from 0.33 up to 0.5 nothing, and
            // 0.5 or more an XP pickup. That is roughly 33%, 17% and 50%.
            float r = Random.value;

            if (!mEnemy.avoidXP)
            {
                if (r < 0.33f)
                {

                    GameObject coin = PoolEnemies.instance.PoolCoin();
                    coin.transform.position = new Vector3(mEnemy.transform.position.x, 1.3f, mEnemy.transform.position.z);

                    // When currentShotgun equals 6, a second coin appears 2 units further along x.
                    if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 6)
                    {
                        coin = PoolEnemies.instance.PoolCoin();
                        coin.transform.position = new Vector3(mEnemy.transform.position.x + 2, 1.3f, mEnemy.transform.position.z);
                    }
                }

                if (r >= 0.5f)
                {
                    GameObject xp = PoolEnemies.instance.PoolXP();
                    xp.transform.position = new Vector3(mEnemy.transform.position.x, 1.3f, mEnemy.transform.position.z);
                }
            }
        }

        // The label is loaded from Resources and instantiated on every kill, not pooled. It shows
        // the enemy's _currentLifeStatic rounded to an int, 4 units above the ground.
        GameObject _pointsLabel = Instantiate(Resources.Load("PointsLabel", typeof(GameObject))) as GameObject;
        _pointsLabel.transform.position = new Vector3(mEnemy.transform.position.x, 4f, mEnemy.transform.position.z);
        _pointsLabel.GetComponent<PointsLabel>().ShowPoints(Mathf.RoundToInt(mEnemy._currentLifeStatic));
    }

    /// <summary>
    /// Waits 20 s of scaled time, then restores the countdown to 7 kills.
    /// </summary>
    IEnumerator WaitEndPowerUp()
    {
        yield return new WaitForSeconds(20);
        enemyCount = 7;
    }

    /// <summary>
    /// Counts down 2.5 s of unscaled time, so the wait also ends while timeScale is 0. It then
    /// spawns 11 coins, each offset by a random amount in [-5, 5] on x and z.
    /// </summary>
    IEnumerator PoolLootBoss(Vector3 enemyPos)
    {
        float mTime = 2.5f;
        while (mTime > 0)
        {mTime -= Time.unscaledDeltaTime; yield return null;}
        GameObject coin;

        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));

    }
    /// <summary>
    /// Uses the same 2.5 s unscaled wait and the same scatter as the boss loot, and also spawns 11
    /// coins.
    /// </summary>
    IEnumerator PoolLootMiniBoss(Vector3 enemyPos)
    {
        float mTime = 2.5f;
        while (mTime > 0)
        {mTime -= Time.unscaledDeltaTime; yield return null;}
        GameObject coin;

        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));
        coin = PoolEnemies.instance.PoolCoin();
        coin.transform.position = new Vector3(enemyPos.x + Random.Range(-5f,5f), 1.3f, enemyPos.z + Random.Range(-5f,5f));

    }

}
