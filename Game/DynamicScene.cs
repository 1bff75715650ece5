/*
 * Drives the layout of a set of blocks, one per child of this object. After ActivePatterns, a
 * timer in Update lowers every block and raises a random entry of mPatters every floatRandomTime
 * seconds. ManualPattern instead raises an entry of mSpecialPatters, optionally after waiting for
 * its SafeTrigger. A static instance set in Awake lets other components switch between these
 * modes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Pattern {
	public string debug_name;
	/// <summary>
	/// Parallel to kind: pieces[i] appears as kind[i], so kind needs at least as many entries as
	/// pieces.
	/// </summary>
	public Transform[] pieces;
	public PatternKind[] kind;
	/// <summary>
	/// Optional; when set, ManualPattern waits until it reports isSafe before raising the pieces.
	/// </summary>
	public SafeTrigger safeTrigger;
}

public class DynamicScene : MonoBehaviour {

	public bool DEBUG_noPatterns = false;
	public Transform[] childs;
	public Pattern[] mPatters;
	public Pattern[] mSpecialPatters;

	public float floatRandomTime = 20f;
	public int maxObscatles = 10;

	// Use this for initialization
	void Start () {
		mTime = floatRandomTime;
		// Children are captured in hierarchy order and all hidden at start; each child needs a
		// DynamicCube.
		childs = new Transform[transform.childCount];
		int i = 0;
		foreach( Transform child in transform ){
			childs[i] = child;
			i++;
		}
		
		foreach( Transform child in transform ){
			child.GetComponent<DynamicCube>().Dissapear();
		}
		// Limited to one fewer than the number of children; with 10 children the value is at most
		// 9.
		maxObscatles = Mathf.Clamp( maxObscatles, 0, transform.childCount-1 );
	}

	float mTime = 20f;
	int currentSpecialPattern = -1;
	/// <summary>
	/// Starts true, so no random pattern runs until ActivePatterns is called.
	/// </summary>
	bool noPatterns = true;
	public static DynamicScene instance {
		get; private set;
	}
	
	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		Sector.instance.NewCrowd += OnNewCrowd;
	}

	void OnDisable()
	{
		Sector.instance.NewCrowd -= OnNewCrowd;
	}

	void OnNewCrowd( int numCrowd )
	{
		if( DEBUG_noPatterns ){
			return;
		}
	}

	public void ChangeScenario(){
		StartCoroutine( _ChangeScenario() );
	}
	
	IEnumerator _ChangeScenario(){
		// desactivamos
		foreach( Transform child in transform ){
			child.GetComponent<DynamicCube>().Dissapear();
		}

		// Two seconds gives the blocks time to lower. noPatterns is checked after the wait, so
		// calling DesactivePatterns during it cancels the new pattern.
		yield return new WaitForSeconds (2);

		if( noPatterns == false ){
			// Integer Range excludes the upper bound, so for a non-empty array rindex is already a
			// valid index.
			int rindex =  Random.Range( 0, mPatters.Length );
			// seguro aunque pasa raro
			rindex = Mathf.Clamp( rindex, 0, mPatters.Length-1 );

			if( (mPatters[rindex].pieces != null) && (mPatters[rindex].pieces.Length > 0) ){
				for(int i = 0;i < mPatters[rindex].pieces.Length; i++){
					Debug.Log(i);
					mPatters[rindex].pieces[i].GetComponent<DynamicCube>().Appear( mPatters[rindex].kind[i] );
				}
			}
			yield return null;
		}
	}

	public void ManualPattern( int index )
	{
		StartCoroutine( _ManualPattern( index ) );
	}	
	IEnumerator _ManualPattern( int index ){
		// Asking for the special pattern already current does nothing; ActivePatterns resets this
		// to -1 so the same pattern can run again.
		if( currentSpecialPattern != index ){
			currentSpecialPattern = index;
			yield return new WaitForSeconds (0.15f);
			foreach( Transform child in transform ){
				child.GetComponent<DynamicCube>().Dissapear();
			}
			// Blocks start lowering 0.15 seconds after the call, and the new pieces are raised
			// 0.65 seconds after that, or later if a SafeTrigger has to wait.
			yield return new WaitForSeconds (0.65f);
			
			if( mSpecialPatters[ index ].safeTrigger != null ){
				mSpecialPatters[ index ].safeTrigger.gameObject.SetActive(true);
				yield return new WaitForSeconds (0.1f);
				// Polls every 0.1 seconds with no time limit.
				while( mSpecialPatters[ index ].safeTrigger.isSafe == false ){
					yield return new WaitForSeconds (0.1f);
				}
				mSpecialPatters[ index ].safeTrigger.gameObject.SetActive(false);
			}

			if( (mSpecialPatters[index].pieces != null) && (mSpecialPatters[index].pieces.Length > 0) ){
				for(int i = 0;i < mSpecialPatters[ index ].pieces.Length; i++){
					mSpecialPatters[ index ].pieces[i].GetComponent<DynamicCube>().Appear( mSpecialPatters[ index ].kind[i] );
				}
			}
			
		}
		yield return null;
	}
	// Update is called once per frame
	void Update () {
		mTime -= Time.deltaTime;
		// With floatRandomTime 20, a change starts every 20 seconds while patterns are on; the
		// timer keeps restarting while they are off.
		if( mTime < 0 ){
			if( noPatterns == false ){
				ChangeScenario();
			}
			mTime = floatRandomTime;
		}
	}

	public void DesactivePatterns()
	{
		noPatterns = true;
	}

	public void ActivePatterns()
	{
		if( noPatterns == true ){
			currentSpecialPattern = -1;
			noPatterns = false;
			// The first random pattern starts about 2 seconds after patterns are turned on.
			mTime = 2f;
		}
	}

	public static void ShuffleArray <T>(T[] arr)
	{
		// Reseeds Unity's shared random generator from the clock on every call, which also changes
		// the sequence seen by other users of Random.
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Fisher–Yates shuffle: each slot, working from the end, swaps with a random slot at or
		// before it; for three items, slot 2 picks from 0 to 2, then slot 1 from 0 to 1.
		for (int i = arr.Length-1; i > 0; i--)
		{
			int r =  Random.Range(0,i+1);
			r = Mathf.Clamp( r, 0, i );
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
}
