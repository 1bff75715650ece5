using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Keeps the camera's vertical field of view fitted to the screen shape and polls for resolution
/// and orientation changes, raising events for listeners.
/// </summary>
public class AdjustFOV : MonoBehaviour {
 
    public event Action<Vector2> OnResolutionChange;        //Event for listeners while can work on a resolution change
    public event Action<DeviceOrientation> OnOrientationChange;//Event for listeners while can work on a Orientation Change
    private Vector2 resolution;                                 //Current Resolution
    private DeviceOrientation orientation;                      //Current Device Orientation    
    public Camera mainCamera;
    public float quadFOV = 30F;
	
    /// <summary>
    /// Seconds between polls; Start overwrites the inspector value with 0.25.
    /// </summary>
    public float CheckDelay = 0.5f; //How quickly to check for changes.
	private bool isAlive = true;
 
	// Use this for initialization
	void Start () {
        if(mainCamera == null){
            mainCamera = GetComponent<Camera>();
        }
        mainCamera.fieldOfView = quadFOV;
		// In portrait the vertical FOV is widened by height/width so the horizontal view stays
		// near quadFOV; for example 30 at 1080x1920 gives 30*1920/1080, about 53.3.
		if(Screen.width >= Screen.height){
         mainCamera.fieldOfView = quadFOV;
        }else{
			float height = (float)Screen.height;
			float width = (float)Screen.width;
            mainCamera.fieldOfView = quadFOV*height/width;
        }
        // The coroutine records the starting resolution and orientation itself, so only later
        // changes raise events.
        StartCoroutine(CheckForChange());
        isAlive = true;
        CheckDelay = 0.25F;	
	}
	
	
    //Coroutine checks current device orientation and resolution against previously recorded values.
    IEnumerator CheckForChange() {
        // Baseline values; a change is only reported when the polled value differs from these.
        resolution = new Vector2(Screen.width, Screen.height);
        orientation = Input.deviceOrientation;
        while (isAlive) {
            //Check for a resolution change 
            if (resolution.x != Screen.width || resolution.y != Screen.height) {
                resolution = new Vector2(Screen.width, Screen.height);
                if (OnResolutionChange != null) OnResolutionChange(resolution);
            }
 
            //Check for an Orientation Change
            switch (Input.deviceOrientation) {
                case DeviceOrientation.Unknown:    //We do nothing for this change
                    break;
                case DeviceOrientation.FaceUp:      //We do nothing for this change
                    break;
                case DeviceOrientation.FaceDown:    //We do nothing for this change
                    break;
                default:
                    if (orientation != Input.deviceOrientation) {
                        orientation = Input.deviceOrientation;
                        if (OnOrientationChange != null) OnOrientationChange(orientation);
                    }
                    break;
            }
            yield return new WaitForSeconds(CheckDelay);
 
        }
    }
	
	void OnDestroy () {
	}
	
	
    void OnEnable() {
        //Subscribe our Response to the Event in the OnEnable Method
        Camera.main.GetComponent<AdjustFOV>().OnOrientationChange += MyOrientationChangeCode;
        Camera.main.GetComponent<AdjustFOV>().OnResolutionChange += MyResolutionChangeCode;
    }
 
    void OnDisable() {
    }
 
    //Example Response to an Event
    private void MyOrientationChangeCode(DeviceOrientation orientation) {
        //Reset everything main Camera
	 	Debug.Log("Orientation Changed " + orientation);
		
		if(Screen.width >= Screen.height){
         mainCamera.fieldOfView = quadFOV;
        }else{
			float height = (float)Screen.height;
			float width = (float)Screen.width;
            mainCamera.fieldOfView = quadFOV*height/width;
        }
		
		// Anchors are refreshed after the FOV change so NGUI widgets are repositioned for the new
		// screen size.
		UIRect[] _rects = GameObject.FindObjectsOfType<UIRect>();
		foreach(var _rect in _rects){
			_rect.UpdateAnchors();
		}
    }
 
    //Example Response to an Event. Resolution Param is not used in this sample
    private void MyResolutionChangeCode(Vector2 resolution) {
        //Reset everything main Camera
        Debug.Log("Resolution Changed");
        // Passes the last stored orientation; the handler reads Screen size directly, so the
        // argument only affects the log.
        MyOrientationChangeCode(orientation);
    }
	
}
