/*
 * Enables the trail only while the object rises or keeps its height, comparing its height with the
 * previous frame's.
 */
using UnityEngine;

public class DesactiveTrailAnim : MonoBehaviour 
{
    public TrailRenderer mTrail;
    float lastYPos;
	
	void Start () 
    {
        lastYPos = this.transform.position.y;
	}
	
	void Update () 
    {

        if (transform.position.y >= lastYPos)
        {
            mTrail.enabled = true;
        }
        else
        {
            mTrail.enabled = false;
        }
        lastYPos = transform.position.y;

        
	}
}
