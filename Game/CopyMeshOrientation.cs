/*
 * Turns this object each frame so that its forward axis matches the assigned mesh's.
 */
using UnityEngine;

public class CopyMeshOrientation : MonoBehaviour 
{
	public Transform mesh;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		transform.forward = mesh.forward;
	}
}
