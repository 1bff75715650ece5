/*
 * Turns touch input into a virtual joystick. Update follows one finger at a time, recorded in
 * mFinger, and raycasts its touch through cam2d against the joystick's own collider. It converts
 * the hit's local position into axis values stored in the static fields x and y, clamped to [-1,
 * 1], and moves the knob movableTrans to match. When the finger lifts, or when no touches exist,
 * resetJoy eases x and y back toward zero over several frames. The pad is sized from the screen's
 * physical diagonal at Start, and again on every resolution change reported by the main camera's
 * AdjustFOV. Awake sets the static instance.
 */
using UnityEngine;

public class VirtualJoy : MonoBehaviour
{

    public static VirtualJoy instance { get; private set; }
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start ()
    {
        mCollider = GetComponent<Collider>();
        initRendx = 0f;
        initRendy = 0f;
        this.ResizeJoy();
	}

    private void ResizeJoy()
    {
        // Ends up holding the screen diagonal in inches, not dots per inch. When Screen.dpi
        // reports 0, the value 4 is used, giving a scale of 1400/4 = 350.
        float dpi = 4f;
        if (Screen.dpi > 0)
        {
            // Example: 1920x1080 at 440 dpi gives sqrt(4852800) ≈ 2202.9 pixels, which is
            // 2202.9/440 ≈ 5.0 inches, so the scale is about 1400/5.0 ≈ 280. Smaller screens get a
            // larger scale.
            dpi = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
            dpi /= Screen.dpi;
        }
        transform.localScale = new Vector3(1400f / dpi, 1400f / dpi, 1f);
        // The position is derived from the new scale, so each resize also moves the pad by half
        // its scale on x and y.
        transform.localPosition = new Vector3(transform.localScale.x / 2 , transform.localScale.y / 2, 0);
    }

    /// <summary>
    /// Needs Camera.main to carry an AdjustFOV component. The resolution subscription is what
    /// routes later screen changes into ResizeJoy.
    /// </summary>
    void OnEnable()
    {
        Camera.main.GetComponent<AdjustFOV>().OnOrientationChange += OnOrientationChange;
        Camera.main.GetComponent<AdjustFOV>().OnResolutionChange += OnResolutionChange;
    }

    void OnResolutionChange(Vector2 resolution) {
        Debug.Log("Virtual Joy Resolution Changed");
        // OnOrientationChange has an empty body, so only ResizeJoy has an effect here.
        OnOrientationChange(DeviceOrientation.Unknown);
        this.ResizeJoy();
    }

    void OnOrientationChange(DeviceOrientation orientation) {
        
    }

    public float __x;
    public float __y;

    /// <summary>
    /// When true, the pad is hidden until a touch lands on it, and is then moved so it sits under
    /// that touch.
    /// </summary>
    public bool shouldRePosition;
    Collider mCollider;

    /// <summary>
    /// These are the axis outputs, each in [-1, 1]. They are static, so any code can read them
    /// without a reference to this component.
    /// </summary>
    public static float x,y;
    /// <summary>
    /// A value of -1 means no finger is currently tracked. Otherwise it holds the fingerId of the
    /// touch that owns the joystick.
    /// </summary>
    int mFinger = -1;

    public Camera cam2d;

    public Transform movableTrans;

    /// <summary>
    /// Sets how fast resetJoy returns the axes to zero. At 10, each axis moves 20 units per second,
    /// so a full deflection of 1 returns in 0.05 s.
    /// </summary>
    public float increaseValue = 10;

    float initRendx;
    float initRendy;
	// Update is called once per frame
	void Update () {



        // When the saved progress has useJoystick set to 0, both renderers are hidden and input is
        // ignored entirely.
        if(GameGlobal.Instance != null && GameGlobal.Instance.gameProgress.useJoystick == 0)
        {
            GetComponent<Renderer>().enabled = false;
            movableTrans.GetComponent<Renderer>().enabled = false;
            return;
        }
        else
        {

            // In reposition mode the base stays hidden here and is shown only when a touch claims
            // it.
            if(!shouldRePosition)
                GetComponent<Renderer>().enabled = true;
        }

        int mCant = Input.touchCount;

        // With no touches at all, the axes decay, the knob hides and the finger is released.
        if(mCant ==0)
        {
            resetJoy();

            movableTrans.GetComponent<Renderer>().enabled = false;

            mFinger = -1;

            return;
        }

        

        for(int i=0; i<mCant; i++)
        {
            Touch _t = Input.GetTouch(i);

            if(mFinger == _t.fingerId)
            {
                // If the tracked finger ends or is cancelled, the finger is released and one reset
                // step runs. Later frames keep easing the axes through the zero-touch branch.
                if(_t.phase == TouchPhase.Ended || _t.phase == TouchPhase.Canceled)
                {
                    mFinger = -1; 
                    resetJoy();

                    return;
                }
            }

            // While a finger is tracked, every other touch is skipped. While free, any touch may
            // claim the pad.
            if(mFinger == -1 || mFinger == _t.fingerId)
            {


                RaycastHit mHit;
                Ray _ray = cam2d.ScreenPointToRay(_t.position);

                // The raycast is limited to this object's collider and a distance of 100, so
                // touches elsewhere on screen miss.
                if(mCollider.Raycast(_ray,out mHit,100))
                {
                    // The first touch on the pad only claims the finger, and may reposition the
                    // pad. It returns before producing any axis values, so input starts on the
                    // next frame.
                    if(mFinger == -1)
                    {
                        mFinger = _t.fingerId;

                        Vector3 mLocalHit = transform.InverseTransformPoint(mHit.point);

                        if(shouldRePosition)
                        {
                            Vector3 pos = new Vector3(0, 0, 0);
                            // The pad shifts by the hit offset times localScale, subtracting on x
                            // and adding on y, which is the same sign pattern that mirrors x into
                            // mX below.
                            pos.x = transform.localPosition.x - (mLocalHit.x * transform.localScale.x);
                            pos.y = transform.localPosition.y + (mLocalHit.y * transform.localScale.y);
                            pos.z = transform.localPosition.z ;
                            transform.localPosition = pos;
                            GetComponent<Renderer>().enabled = true;
                        }

                        return;
                    }

                    Vector3 mLocalHit2 = transform.InverseTransformPoint(mHit.point);

                    float mX = mLocalHit2.x * -1;
                    float mY = mLocalHit2.y;

                    if(mX > 0 && x < 0)
                    {
                        x = 0;
                    }
                    else
                        if(mX < 0 && x > 0)
                    {
                        x=0;
                    }

                    if(mY > 0 && y < 0)
                    {
                        y = 0;
                    }
                    else
                        if(mY < 0 && y > 0)
                    {
                        y=0;
                    }

                    // The local hit is tripled and then clamped, so full deflection is reached 1/3
                    // of a unit from the centre. Example: a hit at local (-0.2, 0.5) gives x = 0.6
                    // and y = 1.5, which is clamped to 1.
                    x = mX * 3f;
                    y = mY * 3f;

                    if(x>1)
                    {
                        x = 1;
                    }

                    if(x< -1)
                    {
                        x = -1;
                    }

                    if(y>1)
                    {
                        y = 1;
                    }

                    if(y< -1)
                    {
                        y = -1;
                    }

                    // These copies expose the final clamped axes on the instance.
                    __x = x;
                    __y = y;
                    
                    movableTrans.GetComponent<Renderer>().enabled = true;
                    // The knob is offset 0.4 per unit of axis value, with x mirrored back to
                    // screen direction.
                    float _x = x * -0.4f;
                    float _y = y * 0.4f;

                    Vector2 mVector = new Vector2(_x,_y);

                    movableTrans.localPosition = new Vector3(_x,_y,1);

                    // A squared length above 0.16 means a length above 0.4, which only diagonals
                    // reach. Example: x = y = 1 gives (-0.4, 0.4) with sqrMagnitude 0.32, which
                    // becomes the normalized vector times 0.44 ≈ (-0.311, 0.311). The z value of 1
                    // is kept.
                    if(mVector.sqrMagnitude > 0.16f)
                    {
                        mVector.Normalize();
                        mVector *= 0.44f;

                        movableTrans.localPosition = new Vector3(mVector.x,mVector.y,movableTrans.localPosition.z);
                    }
                }
                else
                {
                    // A tracked finger sliding off the pad keeps its last axis values. This branch
                    // is otherwise reached only while no finger is tracked.
                    if(mFinger== _t.fingerId)
                        continue;

                    resetJoy();

                    movableTrans.GetComponent<Renderer>().enabled = false;

                }
            }
        }
	}

    /// <summary>
    /// Steps each axis toward zero by deltaTime*increaseValue*2 and clamps at zero so it never
    /// overshoots. Example: with increaseValue 10 and deltaTime 0.016 the step is 0.32, so x = 0.5
    /// becomes 0.18 and then 0.
    /// </summary>
    void resetJoy()
    {
        if(x > 0)
        {
            x -= Time.deltaTime*increaseValue*2f;
            if(x<0)
            {
                x = 0;
            }
        }
        else
            if(x<0)
        {
            x += Time.deltaTime*increaseValue*2f;
            if(x>0)
                x = 0;
        }


        if(y > 0)
        {
            y -= Time.deltaTime*increaseValue*2f;
            if(y<0)
                y = 0;
        }
        else
            if(y<0)
        {
            y += Time.deltaTime*increaseValue*2f;
            if(y > 0)
                y = 0;
        }

        if(shouldRePosition)
         GetComponent<Renderer>().enabled = false;

    }
}
