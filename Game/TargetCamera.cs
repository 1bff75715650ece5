/*
 * Moves the camera target during play. While a boss is set, it detaches, waits about 0.4 s, then
 * eases toward the midpoint between the character and the boss. It raises or lowers the SmoothCam
 * height depending on whether the character collider is in view. Without a boss, it reattaches to
 * the character, waits about 0.4 s again, and eases back to 2 units above it with height 32.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {

    private CharControlller mCharController;
	public Collider charCollider;
	private SmoothCam mSmoothCam;
	private float original_height;
	private float original_distance;
	private Camera cam;
	private Plane[] planes;
	public Transform bossTransform;
	private float nearTime;
	private float explosionTime;

	void Start () {
        mCharController = CharControlller.instance;
		cam = Camera.main;
		mSmoothCam = Camera.main.GetComponent<SmoothCam>();

	}
	
	void LateUpdate () {

		if(GameManager.instance.gameState != GameManager.GameState.InGame)return;

		if(bossTransform)
		{
			// Coming from the no-boss branch, the value is at most -0.4 and clamps to 0, so this
			// acts as a 0.4 s delay before following the boss.
			explosionTime = Mathf.Clamp(explosionTime,0,0.5f);
			
			if(explosionTime < 0.4f){
				explosionTime += Time.deltaTime;
				return;
			}
			transform.parent = null;

            Vector3 wantedPos = mCharController.transform.position +(bossTransform.position - mCharController.transform.position)*0.5f;

			wantedPos.y = 2;

			transform.position = Vector3.Lerp(transform.position, wantedPos , Time.deltaTime * 1f);

			planes = GeometryUtility.CalculateFrustumPlanes(cam);
			if(GeometryUtility.TestPlanesAABB(planes, charCollider.bounds))
			{
				// While the character is in view, the height drops faster the longer it stays
				// visible; once it leaves view, the height climbs 30 per second.
				mSmoothCam.height -= (Time.deltaTime*10f) * nearTime;
				nearTime += Time.deltaTime;
			}else{
				mSmoothCam.height += Time.deltaTime * 30;
				nearTime = 0;
			}

			// Height stays within 27..50 and distance is half of it; a height of 40 gives 20.
			mSmoothCam.height = Mathf.Clamp(mSmoothCam.height, 27, 50);
			mSmoothCam.distance = mSmoothCam.height /2;
		}else{
			if(transform.parent == null)
			{
				transform.parent = mCharController.transform;
				// Reset so the no-boss branch waits until the value falls below -0.4 before easing
				// back.
				explosionTime = 0;
			}else{
				if(explosionTime > -0.4f){
					explosionTime -= Time.deltaTime;
					return;
				}

				transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(0,2,0) , Time.deltaTime * 1f);
				mSmoothCam.height = Mathf.Lerp(mSmoothCam.height, 32f, Time.deltaTime * 1f);
				mSmoothCam.height = Mathf.Clamp(mSmoothCam.height, 27, 50);
				mSmoothCam.distance = mSmoothCam.height /2;
				
			}
		}
	}
}
