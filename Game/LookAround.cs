using System;
using UnityEngine;

/// <summary>
/// Spins the object about the y axis at speed degrees per second.
/// </summary>
public class LookAround : MonoBehaviour
{
	public float speed = 1f;

	public bool isLocal = true;

	public bool isRandom;

	// The speed set in the scene, which each random enable scales afresh.
	private float startSpeed;

	private float currentEuler;

	private void Start()
	{
	}

	private void Awake()
	{
		startSpeed = speed;
	}

	private void OnEnable()
	{
		if (isRandom)
		{
			if (UnityEngine.Random.value > 0.5f)
			{
				// Scales the scene's speed by a random factor up to 2, with a random sign;
				// each new enable starts again from the scene's speed.
				speed = startSpeed * UnityEngine.Random.value * 2f;
			}
			else
			{
				speed = startSpeed * UnityEngine.Random.value * -2f;
			}
		}
	}

	private void LateUpdate()
	{
		if (isLocal)
		{
			transform.localEulerAngles += new Vector3(0f, Time.deltaTime * speed, 0f);
		}
		else
		{
			// In world mode the angle builds up in this field, so any x or z tilt is replaced.
			currentEuler += Time.deltaTime * speed;
			transform.rotation = Quaternion.Euler(0f, currentEuler, 0f);
		}
	}
}
