/*
 * Flashes the renderer's material red whenever the Enemy on this object or a parent is damaged,
 * then fades back to the colour saved in Start.
 */
using UnityEngine;
using System.Collections;

public class ColorOnDamaged : MonoBehaviour 
{
	
	Enemy mEnemy;
	public Renderer mRender;
	private Color currentColor;
	bool stopColor;
	
	void Start ()
	{
		mEnemy = GetComponent<Enemy>();
		if (mEnemy == null)
		{
			mEnemy = GetComponentInParent<Enemy>();
		}
		
		if (mRender == null)
		{
			mRender = GetComponent<Renderer>();
		}
		// The colour each red flash fades back to.
		currentColor = mRender.material.GetColor("_Color");
	}

	void OnEnable()
	{
		// The enemy is looked up again here because OnEnable runs before Start.
		mEnemy = GetComponent<Enemy>();
		if (mEnemy == null)
		{
			mEnemy = GetComponentInParent<Enemy>();
		}
		mEnemy.OnEnemyDamaged += ColorDamaged;
	}

	void OnDisable()
	{
		mEnemy = GetComponent<Enemy>();
		if (mEnemy == null)
		{
			mEnemy = GetComponentInParent<Enemy>();
		}
		mEnemy.OnEnemyDamaged -= ColorDamaged;
	}


	void ColorDamaged(int currentLife)
	{
		// Stops any flash already running. The new coroutine waits two frames before clearing the
		// flag, so the old one sees it.
		stopColor = true;
		this.StartCoroutine(_ColorDamage());
	}
	
	protected IEnumerator _ColorDamage()
	{
		yield return null;
		yield return null;

		stopColor = false;
		float mTime = 1f;
		Color _mColor = Color.red;
		while (mTime>0)
		{
			mRender.material.SetColor("_Color",_mColor);
			// Moves ten times the frame time toward the saved colour each frame.
			_mColor = Color.Lerp(_mColor,currentColor,Time.deltaTime * 10f);
			mTime -= Time.deltaTime;
			
			
			if (stopColor)
			{
				break;
			}
			
			yield return null;
		}
		
		if (!stopColor)
		{
			mRender.material.SetColor("_Color",currentColor);
		}
	}
}
