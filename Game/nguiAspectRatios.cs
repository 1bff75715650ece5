/*
 * Shows either the portrait object or the landscape object to match the screen. It listens to the
 * main camera's AdjustFOV and runs once at Start. Resolution changes are treated as an Unknown
 * orientation, which decides by comparing screen width against height.
 */
using UnityEngine;

public class nguiAspectRatios : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Camera.main.GetComponent<AdjustFOV>().OnOrientationChange += OnOrientationChange;
		Camera.main.GetComponent<AdjustFOV>().OnResolutionChange += OnResolutionChange;
		// Applying Unknown at start sets the correct object before any orientation event arrives.
		OnOrientationChange(DeviceOrientation.Unknown);
	}


	void OnResolutionChange(Vector2 resolution) {
		Debug.Log("Resolution Changed");
		OnOrientationChange(DeviceOrientation.Unknown);
	}

	public GameObject portaitObject;
	public GameObject landscapeObject;

	/// <summary>
	/// Face-up and face-down orientations match no branch and leave the current choice unchanged.
	/// </summary>
	void OnOrientationChange(DeviceOrientation orientation) {
		if(orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
		{
			portaitObject.SetActive(false);
			landscapeObject.SetActive(true);
		}
		
		if(orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
		{
			portaitObject.SetActive(true);
			landscapeObject.SetActive(false);
		}
		
		if(orientation == DeviceOrientation.Unknown)
		{
			// A square screen, where width equals height, counts as portrait.
			if(Screen.width>Screen.height)
			{
				portaitObject.SetActive(false);
				landscapeObject.SetActive(true);
			}
			else
			{
				portaitObject.SetActive(true);
				landscapeObject.SetActive(false);
			}

		}

	}
}
