/*
 * Runs one enemy's health, hit feedback and death, and tells the movement scripts on the same
 * object about it through three events. OnEnable sets a starting health that grows with the sector
 * difficulty. Start caches the renderer's colour and material and creates the off-screen marker
 * and, for bosses, the health bar. Damage subtracts health, flashes the renderer, and at zero
 * starts the death coroutine. That coroutine clears every event subscriber, resets the health
 * fields for the next spawn and hands the object back to PoolEnemies, so a pooled enemy comes back
 * with full health.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour 
{
	public int level = 1;
	public float life;
	
	public float currentLife;
	
	private Color currentColor;
	public Renderer mRender;
	private bool stopColor;
	private bool isColor;

	public bool avoidOffScreen;
	public bool isBoss;
	public event System.Action<Enemy> OnEnemyDied;
	public event System.Action<int> OnEnemyDamaged;
	public event System.Action OnEnemyReLifeExplosion;
	private GameManager mGameManager;
	private GameObject offScreen;
	private GameObject pBossLife;
	
	public bool live;

	public Transform AudioTransform;
	[HideInInspector]
	public bool reLifeExplossion;
	private Material sharedMaterial;

	public float percentLifeFactor = 7f;
	public Shader alphaBlend;
	public bool avoidXP;
	[HideInInspector]
	public float _currentLifeStatic = -1;
	public Color damageColor = Color.red;
	public float yPosBarra = 5f;
	Color _mColor;
	void OnEnable ()
	{
		// Layer collision settings apply to the whole physics world, not just this object, so they
		// are set in both orders.
		Physics.IgnoreLayerCollision(9, 1, true);
		Physics.IgnoreLayerCollision(1, 9, true);

		Physics.IgnoreLayerCollision(9, 29, true);
		Physics.IgnoreLayerCollision(29, 9, true);

		// Worked example with the default factor 7: life 10 at difficulty 3 gives 10 + 21 - 7 =
		// 24, and at difficulty 1 the result is exactly life.
		float factor = percentLifeFactor;
		float dif = Sector.instance.GetDifficult() * factor;
		currentLife = life + dif - 1f * factor;
		// Saves the starting health for the boss bar and for the reset after death. The -1 that
		// _Died writes here blocks Damage until the next enable.
		_currentLifeStatic = currentLife;
		mGameManager = GameManager.instance;
		stopColor = false;
		isColor = false;
		// sharedMaterial is only set after Start has run once, so this only fires when a pooled
		// object is enabled again. It swaps out the faded or tinted material instance.
		if (mRender && sharedMaterial)
		{
			mRender.material = sharedMaterial;
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (GetComponentInParent<MasterAudioID>())
		{
			_id = GetComponentInParent<MasterAudioID>().ma_ID;
		}

		if (mRender == null)
		{
			mRender = GetComponent<Renderer>();
		}
		// Cached before the first access to mRender.material creates a per-object instance, so
		// OnEnable can restore the original later.
		sharedMaterial = mRender.sharedMaterial;
		currentColor = mRender.material.GetColor("_Color");

		mGameManager = GameManager.instance;
		
		if (!avoidOffScreen && offScreen == null)
		{
			GameObject mItem = Instantiate(Resources.Load("OffScreenFeedback", typeof(GameObject))) as GameObject;
			mItem.transform.parent = gameObject.transform;
			offScreen = mItem;
		}
		
		if (isBoss && pBossLife == null)
		{
			GameObject mItem = Instantiate(Resources.Load("PBossLife", typeof(GameObject))) as GameObject;
			mItem.transform.parent = this.gameObject.transform;
			mItem.transform.localPosition = new Vector3(0f, yPosBarra, 0f);
			// Gets the scaled health from OnEnable, which runs before Start, rounded down.
			mItem.GetComponent<BossLife>().StartUp(Mathf.FloorToInt(_currentLifeStatic));
			pBossLife = mItem;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Damage(float amount)
	{
		if (_currentLifeStatic == -1)
		{
			return;
		}
		if (mGameManager.gameState != GameManager.GameState.InGame)
		{
			return;
		}
		
		// After death currentLife is -200, so this ignores any hits that arrive during the death
		// coroutine and prevents a second Died call.
		if (currentLife > -100)
		{
			currentLife -= amount;
			
			// Example: 5 health and an 8-point hit gives -3, which triggers death. A 3-point hit
			// leaves 2, which flashes the enemy and reports 2 to subscribers.
			if (currentLife <= 0)
			{
				ColorDamage();
				currentLife = -200;
				Died();
			}
			else if ( currentLife > 0)
			{
				ColorDamage();
				
				if (OnEnemyDamaged != null)
				{
					OnEnemyDamaged(Mathf.FloorToInt(currentLife));
				}
			}
		}
	}
	
    private int _id = -1;

	public void ColorDamage ()
	{
        PixelSound.FireEvent("enemyimpact", transform.position, _id);
		StartCoroutine(_ColorDamage());
	}
	
	protected IEnumerator _ColorDamage()
	{

		_mColor = damageColor;
		_mColor.a = 0f;
		// Each hit first restores the normal colour. The isColor flag below keeps a flash loop
		// that is already running from starting a second one.
		mRender.material.SetColor("_Color", currentColor);


		if (!isColor)
		{
			isColor = true;
			yield return null;
			while (currentLife > 0)
			{
				if (_mColor.a < 0.9)
				{
					mRender.material.SetColor("_Color", _mColor);
				}
				else
				{
					mRender.material.SetColor("_Color", currentColor);
					break;
				}
				// Alpha moves a fixed fraction toward 1 each frame. At 60 fps that is about a
				// third, giving roughly 0.33, 0.56, 0.70, 0.80, 0.87 and 0.91, so the flash lasts
				// about six frames.
				_mColor.a = Mathf.Lerp(_mColor.a, 1f, Time.deltaTime * 20f);
				yield return null;
			}
			
			isColor = false;
		}
	}
	
	
	public void Died()
	{
		StartCoroutine(_Died());
		SmoothCam mCam = null;
		if(Camera.main != null)
		{
			mCam = (SmoothCam)Camera.main.GetComponent(typeof(SmoothCam));
		}
		if (mCam)
		{
			mCam.EnemyDied();
		}
	}
	
	/// <summary>
	/// Subscribers get OnEnemyDied before the fade. Bosses also switch every child renderer to
	/// alphaBlend and fade it for 0.8 real-time seconds.
	/// </summary>
	IEnumerator _Died()
	{
		if (!isBoss)
		{
			if (OnEnemyDied != null)
			{
				OnEnemyDied(this);
			}
		}
		else
		if (isBoss)
		{
			if (OnEnemyDied != null)
			{
				OnEnemyDied(this);
			}
			Color mColor = new Color(1f,1f,1f, 1f);
			Renderer[] mRenderers = transform.GetComponentsInChildren<Renderer>();
			foreach(Renderer mRender in mRenderers)
			{
				mRender.material.shader = alphaBlend;
				mRender.material.SetColor("_Color", mColor);
			}
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + 0.8f)
			{
				// At 60 fps alpha loses about 0.33 per frame, so the boss is invisible after about
				// three frames and stays clamped at 0 for the rest of the 0.8 s.
				mColor.a -= Time.deltaTime * 20f;
				mColor.a = Mathf.Clamp(mColor.a, 0f, 1f);
				foreach(Renderer mRender in mRenderers)
				{
					mRender.material.SetColor("_Color", mColor);
				}
				yield return null;
			}
		}
		if (AudioTransform)
		{
			if (AudioTransform.GetComponent<AutodestructSound>() == null)
			{
				AudioTransform.gameObject.AddComponent<AutodestructSound>();
			}
			// Moves the audio object out of this hierarchy so it is not disabled along with the
			// pooled enemy. AutodestructSound is added if it is missing.
			AudioTransform.transform.parent = transform.parent;
			AudioTransform.GetComponent<AutodestructSound>().Destruct(transform);
		}

		yield return null;
		yield return null;
		// Puts the scaled starting health back, sets the -1 sentinel and drops every subscriber
		// before pooling, so the next spawn starts clean.
		currentLife = _currentLifeStatic;
		_currentLifeStatic = -1;
		mRender.material.SetColor("_Color", currentColor);
		OnEnemyDied = null;
		OnEnemyDamaged = null;
		OnEnemyReLifeExplosion = null;
		PoolEnemies.instance.Destroy(gameObject);
	}
	
	public void ClearSubscriptions()
	{
		OnEnemyDied = null;
		OnEnemyDamaged = null;
		OnEnemyReLifeExplosion = null;
	}
	
	
	/// <summary>
	/// Sets reLifeExplossion for half a second. The movement scripts skip their steering while it
	/// is set, so the explosion force their handlers apply is not cancelled.
	/// </summary>
	public virtual void ReLifeExploosion()
	{
		reLifeExplossion = true;
		StartCoroutine(_ReLifeExploosion());
		if (OnEnemyReLifeExplosion != null)
		{
			OnEnemyReLifeExplosion();
		}
		
	}
	
	protected virtual IEnumerator _ReLifeExploosion()
	{
		yield return new WaitForSeconds(0.5f);
		reLifeExplossion = false;
	}
}
