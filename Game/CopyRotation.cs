/*
 * Copies the assigned transform's world rotation onto this object every frame.
 */
using UnityEngine;

public class CopyRotation : MonoBehaviour 
{
    public Transform copyTransf;

	void Start () 
	{
	
	}
	
	void Update () 
	{
        transform.rotation = copyTransf.rotation;
	}
}
