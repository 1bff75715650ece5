/*
 * Scrolls the main texture of this renderer's material, speeding each axis by a curve that loops
 * over xtime or ytime seconds. It can also set the X tiling from a parent's Z scale.
 */
using UnityEngine;

public class OffsetAnimation : MonoBehaviour {

	public float speed_x;
	public float speed_y;
	private Material mMat;
	private Vector2 _offset;
	private Vector2 _tiling;
	public AnimationCurve xCurve;
	public AnimationCurve yCurve;
	private float curvedTimeX = 0.0f;
	private float curvedTimeY = 0.0f;
	public float xtime = 1;
	public float ytime = 1;
	public float tillingAmount = 1;
	public Transform tillingParent;
	public bool tillingWithZ;
	Renderer mRender;

	// Use this for initialization
	void Start () {

		mRender = GetComponent<Renderer>();

		mMat = mRender.material;
		_offset = Vector2.zero;
		_tiling = Vector2.one;
	}
	
	// Update is called once per frame
	void Update () {

		curvedTimeX += Time.deltaTime;
		
		// The curve time wraps to 0 once past its period, so the curve input stays in 0..1.
		if (curvedTimeX > xtime)
			curvedTimeX = 0.0f; // loop
		
		curvedTimeY += Time.deltaTime;
		
		if (curvedTimeY > ytime)
			curvedTimeY = 0.0f; // loop

		// Off screen, the timers keep running but the offset stops moving.
		if(!mRender.isVisible)return;

		float x = xCurve.Evaluate(curvedTimeX / xtime);
		
		float y = yCurve.Evaluate(curvedTimeY / ytime);

		_offset += new Vector2 (speed_x * x, speed_y * y) * Time.deltaTime;

		// Wrapping by whole units keeps the offset within about -1..1 over long play.
		if (_offset.x > 1)
			_offset.x -= 1;

		if (_offset.x < -1)
			_offset.x += 1;

		if (_offset.y > 1)
			_offset.y -= 1;

		if (_offset.y < -1)
			_offset.y += 1;


        mRender.material.SetTextureOffset("_MainTex", _offset);
		if(tillingWithZ){
			// X tiling is the parent's Z scale times tillingAmount; a scale of 5 and an amount of
			// 2 give 10.
			_tiling = new Vector2(tillingParent.localScale.z * tillingAmount,1);
			mRender.material.SetTextureScale("_MainTex", _tiling);

		}
	}
}
