/*
 * Copies the bone's world position onto this object every frame, so the object follows the bone.
 */
using UnityEngine;

public class LineRendererFoot : MonoBehaviour
{
	public Transform boneTransform;

	private void Start()
	{
	}

	private void Update()
	{
		transform.position = boneTransform.position;
	}
}
