/*
 * Turns mouse or touch drags into a horizontal movement vector, direction, which Update refreshes
 * every frame through the mouse-based DPI variant. Each variant maps the pointer onto the XZ plane
 * and takes the delta from the previous frame, capped at length 3. It also tracks the peak squared
 * length of that delta. On release, the vector is rescaled once to that peak so a quick swipe
 * carries on, and is then eased to zero. The touch variants work the same way but follow one
 * finger, which is adopted only while it is the sole touch.
 */
using UnityEngine;
using System.Collections;

public class CharInput : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; if several instances exist, the one that wakes last is kept.
    /// </summary>
    public static CharInput instance { get; private set; }

    public bool CamOrScreen;
    public Vector3 direction;

    Vector3 previousPoint;
    bool haspreviousPoint;
    /// <summary>
    /// Seconds since the pointer was released, growing only while under 0.5; it is exactly 0 only
    /// on the first released frame, which triggers the one-time rescale to the peak.
    /// </summary>
    float zeroTime;
	/// <summary>
	/// Seconds the drag has stayed below its peak; after 0.4 the peak starts to decay.
	/// </summary>
	float maxTime;
	/// <summary>
	/// Peak squared length of recent drag deltas, later used as the release speed.
	/// </summary>
	float maxMagnitude;
	/// <summary>
	/// Scale from normalized screen coordinates to drag units: with 20, the full screen width spans
	/// 20 units.
	/// </summary>
	public float factor = 20f;

	//INTENTO DE PONER DPI
	private int withoutFinger=100;
	/// <summary>
	/// Squared delta length of the last pressed frame; the DPI variants read it at release to tell
	/// a still finger from a swipe.
	/// </summary>
	private float lastMagnitude=0f;

	void Awake ()
	{
	    instance = this;
	}

	void Start ()
	{
	    haspreviousPoint = false;
        // Rendering targets 60 fps, physics steps every 0.033 s (about 30 Hz), and one frame may
        // advance time by at most 0.33 s, so a stall can't produce one huge step.
        Application.targetFrameRate = 60;
       
        Time.fixedDeltaTime = 0.033f;
		Time.maximumDeltaTime = 0.33f;

	    StartCoroutine(Remove());
	}

	private IEnumerator Remove(){

		yield return new WaitForSeconds (10f);
	}

    public void Update() {

        ForceUpdate_Screen_DPI();
    }	

	public void ForceUpdate()
	{
	}

	/// <summary>
	/// Id of the finger being followed, or -1 when none; numTouches keeps last frame's touch count
	/// so a lifted finger can be noticed.
	/// </summary>
	private int mTouchID = -1;
	private int numTouches = -1;

	private void ForceUpdate_Camera()
	{
	}


	private void ForceUpdate_Screen()
	{
		if (Input.GetMouseButton(0))
		{
			// A mouse at half the width and a quarter of the height gives (10, 0, 5) with factor
			// 20; screen Y becomes world Z.
			Vector3 cpos = new Vector3(Input.mousePosition.x / Screen.width, 0, Input.mousePosition.y / Screen.height) * factor;

			// On the first pressed frame the delta starts from here, so it is zero instead of a
			// jump from the previous release point.
			if (!haspreviousPoint)
			{
				previousPoint = cpos;
				haspreviousPoint = true;
				maxMagnitude = direction.sqrMagnitude;
				maxTime = 0;
			}
			direction = cpos - previousPoint;

			direction.y = 0;

			// A squared length above 9 means a length above 3, so the delta is cut to length 3.
			if(direction.sqrMagnitude>9){
				direction = direction.normalized*3f;
			}

			previousPoint = cpos;

			float newMag = direction.sqrMagnitude;

			// A new peak resets the decay timer.
			if (newMag >= maxMagnitude)
			{
				maxTime = 0;
				maxMagnitude = newMag;
			}
			else
			{
				maxTime += Time.deltaTime;
				if (maxTime > 0.4f)
				{
					// At 60 fps the factor is about 0.25, so the peak shrinks by about a quarter
					// each frame.
					maxMagnitude = Mathf.Lerp(maxMagnitude, 0, Time.deltaTime * 15);
				}
			}

			zeroTime = 0;

		}
		else
		{	
			//save maxMagnitude with actual direction
			if (zeroTime == 0) {
				// Only on the first released frame: the current heading is kept but given the peak
				// speed, e.g. a peak of 4 gives length 2.
				direction = direction.normalized * Mathf.Sqrt(maxMagnitude);
			}

			if (zeroTime < 0.5f)
			{
				zeroTime += Time.deltaTime;
			}
			// At 60 fps this removes about 3% of the vector each frame.
			direction = Vector3.Lerp(direction, Vector3.zero, Time.deltaTime * 2);
			haspreviousPoint = false;
			// The peak follows the fading vector, so the next press starts its peak from the
			// current speed.
			maxMagnitude = direction.sqrMagnitude;
		}
	}

	private void ForceUpdate_Screen_DPI()
	{
		if (Input.GetMouseButton(0))
		{	
			// Zero marks a pressed frame; the release branch reads it to spot the first released
			// frame.
			withoutFinger=0;

			Vector3 cpos = new Vector3(Input.mousePosition.x / Screen.width, 0, Input.mousePosition.y / Screen.height) * factor;

			if (!haspreviousPoint)
			{
				previousPoint = cpos;
				haspreviousPoint = true;
				maxMagnitude = direction.sqrMagnitude;
				maxTime = 0;
			}

			direction = cpos - previousPoint;

			direction.y = 0;
	


			if(direction.sqrMagnitude>9){
				direction = direction.normalized*3f;
			}

			previousPoint = cpos;
			float newMag = direction.sqrMagnitude;
			lastMagnitude = direction.sqrMagnitude;

			if (newMag >= maxMagnitude)
			{
				maxTime = 0;
				maxMagnitude = newMag;
			}
			else
			{
				maxTime += Time.deltaTime;
				if (maxTime > 0.4f)
				{
					maxMagnitude = Mathf.Lerp(maxMagnitude, 0, Time.deltaTime * 15);
				}
			}

			zeroTime = 0;
		}
		else
		{
			// If the finger was almost still on its last pressed frame (squared length under 0.1),
			// the peak drops to that value so no fling follows.
			if (withoutFinger==0 && lastMagnitude < 0.1f){
				maxMagnitude = lastMagnitude;
			}
			withoutFinger++;
			// The cap keeps the counter from overflowing during long idle spells.
			withoutFinger = Mathf.Clamp(withoutFinger, -100, 10000);
			//save maxMagnitude with actual direction
			if (zeroTime == 0) {
				direction = direction.normalized * Mathf.Sqrt(maxMagnitude);
			}

			if (zeroTime < 0.5f)
			{
				zeroTime += Time.deltaTime;
			}
			direction = Vector3.Lerp(direction, Vector3.zero, Time.deltaTime * 2);
			haspreviousPoint = false;
			maxMagnitude = direction.sqrMagnitude;
		}
	}

	private void ForceUpdate_Screen_Touch()
	{
		if (Input.touchCount == 0)
		{



			mTouchID = -1;
		}

		//Si la la cantidad de toques no es la misma que antes
		if (Input.touchCount < numTouches) 
		{
			// A finger was lifted since last frame, so tracking is dropped even if the tracked
			// finger is still down.
			mTouchID = -1;
		}


		foreach (Touch touch in Input.touches)
		{

			// A finger is adopted only when it is the sole touch, so a second finger never takes
			// over the drag.
			if (mTouchID == -1 && Input.touchCount == 1)
			{
				mTouchID = touch.fingerId;
			}

			if (mTouchID == touch.fingerId)
			{
				Vector3 cpos = new Vector3(touch.position.x / Screen.width, 0, touch.position.y / Screen.height) * factor;

				if (!haspreviousPoint)
				{
					previousPoint = cpos;
					haspreviousPoint = true;
					maxMagnitude = direction.sqrMagnitude;
					maxTime = 0;
				}

				direction = cpos - previousPoint;

				direction.y = 0;

				if(direction.sqrMagnitude>9){
					direction = direction.normalized*3f;
				}

				previousPoint = cpos;

				float newMag = direction.sqrMagnitude;


				if (newMag >= maxMagnitude)
				{
					maxTime = 0;
					maxMagnitude = newMag;
				}
				else
				{
					maxTime += Time.deltaTime;
					if (maxTime > 0.4f)
					{
						maxMagnitude = Mathf.Lerp(maxMagnitude, 0, Time.deltaTime * 15);
					}
				}

				zeroTime = 0;
			}

		}
		
		
		//TIEMPO SIN INPUT DEL USUARIO POR LO QUE SERA 0
		if (mTouchID == -1)
		{
			// When no finger is tracked this frame, the same release handling as the mouse path
			// runs.
			if (zeroTime == 0) {				
				direction = direction.normalized * Mathf.Sqrt(maxMagnitude);
			}

			if (zeroTime < 0.5f)
			{
				zeroTime += Time.deltaTime;
			}
				
			direction = Vector3.Lerp(direction, Vector3.zero, Time.deltaTime * 2);
			haspreviousPoint = false;
			maxMagnitude = direction.sqrMagnitude;
		}
		
		// Stored for next frame's lift check.
		numTouches = Input.touchCount;

	}

	private void ForceUpdate_Screen_Touch_DPI(){
		
		if (Input.touchCount == 0)
		{
			mTouchID = -1;
		}
		
		//Si la la cantidad de toques no es la misma que antes
		if (Input.touchCount < numTouches) 
		{
			mTouchID = -1;
		}
		
		
		foreach (Touch touch in Input.touches)
		{
			// Any touch counts as pressed here, even one that is not being tracked.
			withoutFinger=0;

			if (mTouchID == -1 && Input.touchCount == 1)
			{
				mTouchID = touch.fingerId;
			}
			
			if (mTouchID == touch.fingerId)
			{
				Vector3 cpos = new Vector3(touch.rawPosition.x / Screen.width, 0, touch.rawPosition.y / Screen.height) * factor;
				if (!haspreviousPoint)
				{
					previousPoint = cpos;
					haspreviousPoint = true;
					maxMagnitude = direction.sqrMagnitude;
					maxTime = 0;
				}
				
				direction = cpos - previousPoint;
				
				direction.y = 0;

				if(direction.sqrMagnitude>9){
					direction = direction.normalized*3f;
				}
				
				previousPoint = cpos;
				
				float newMag = direction.sqrMagnitude;
				lastMagnitude = direction.sqrMagnitude;
				
				if (newMag >= maxMagnitude)
				{
					maxTime = 0;
					maxMagnitude = newMag;
				}
				else
				{
					maxTime += Time.deltaTime;
					if (maxTime > 0.4f)
					{
						// The peak decays at twice the rate of the other variants.
						maxMagnitude = Mathf.Lerp(maxMagnitude, 0, Time.deltaTime*30);
					}
				}
				
				zeroTime = 0;
			}
			
		}


		
		//TIEMPO SIN INPUT DEL USUARIO POR LO QUE SERA 0
		if (mTouchID == -1)
		{
			if (withoutFinger==0){
				// On a screen over 200 dpi, or when the game reports over 30 fps, the release
				// speed comes from the last frame's delta instead of the peak.
				if(Screen.dpi>0 && Screen.dpi>200){
					maxMagnitude = lastMagnitude;
				}
				if(GameManager.instance && GameManager.instance.fps > 30 )
				{
					maxMagnitude = lastMagnitude;
				}
			}
			withoutFinger++;
			withoutFinger = Mathf.Clamp(withoutFinger, -100, 10000);
			if (zeroTime == 0) {				
				direction = direction.normalized * Mathf.Sqrt(maxMagnitude);
			}
			
			if (zeroTime < 0.5f)
			{
				zeroTime += Time.deltaTime;
			}

			direction = Vector3.Lerp(direction, Vector3.zero, Time.deltaTime * 2);
			haspreviousPoint = false;
			maxMagnitude = direction.sqrMagnitude;
		}
		
		numTouches = Input.touchCount;

	}


}
