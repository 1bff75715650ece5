using UnityEngine;

public class Camera3DGUI : MonoBehaviour
{
    /// <summary>
    /// Area for examine
    /// </summary>
    public Transform examineArea;

    /// <summary>
    /// The GUI camera (the camera that draws the interface).
    /// </summary>
    public Camera guiCam;

    /// <summary>
    /// The camera on this object.
    /// </summary>
    Camera mCam;

    /// <summary>
    /// Whether to use different FOV values for portrait and landscape mode.
    /// </summary>
    public bool differentFOV;
    public float portraitFOV = 30f;
    public float landscapeFOV = 30f;


	// Use this for initialization
	void Start ()
	{
        mCam = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        UpdateViewport();
        
		
	}
    /// <summary>
    /// Updates the viewport rectangle so that it matches the widget in the GUI camera's viewport.
    /// </summary>
    public void UpdateViewport()
    {
        // This runs every frame, so the 3D view follows the widget when it moves or the screen is
        // resized.
        Bounds bound = NGUIMath.CalculateAbsoluteWidgetBounds(examineArea);

        Vector3 viewportMin = guiCam.WorldToViewportPoint(bound.min);
        Vector3 screenMax = guiCam.WorldToScreenPoint(bound.max);
        Vector3 screenMin = guiCam.WorldToScreenPoint(bound.min);
        
        // The pixel span divided by the screen size gives the viewport size. For example, a widget
        // from x 200 to 600 on an 800-pixel screen gives x 0.25 and width 0.5.
        Vector2 viewportSize = new Vector2( (screenMax.x - screenMin.x) / Screen.width, (screenMax.y - screenMin.y) / Screen.height);

        mCam.rect = new Rect( viewportMin.x, viewportMin.y, viewportSize.x, viewportSize.y);
        
        if (differentFOV)
        {
            // A square screen counts as landscape.
            if (Screen.width < Screen.height)
            {
                mCam.fieldOfView = portraitFOV;
            }
            else
            {
                mCam.fieldOfView = landscapeFOV;
            }
        }
        

    }


}
