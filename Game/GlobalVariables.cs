using UnityEngine;

/// <summary>
/// Shared settings and flags on the persistent object.
/// </summary>
public class GlobalVariables: MonoBehaviour {

	public float charPrice=500;
	
	public int video_continue=0;
	public int can_play=0;

    // Use this for initialization
    void Start () {


    }
 
    // Update is called once per frame
    void Update () {
    }
}
