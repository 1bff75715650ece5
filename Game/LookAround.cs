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
		this.startSpeed = this.speed;
	}

	private void OnEnable()
	{
		if (this.isRandom)
		{
			if (UnityEngine.Random.value > 0.5f)
			{
				// Scales the scene's speed by a random factor up to 2, with a random sign;
				// each new enable starts again from the scene's speed.
				this.speed = this.startSpeed * UnityEngine.Random.value * 2f;
			}
			else
			{
				this.speed = this.startSpeed * UnityEngine.Random.value * -2f;
			}
		}
	}

	private void LateUpdate()
	{
		if (this.isLocal)
		{
			base.transform.localEulerAngles += new Vector3(0f, Time.deltaTime * this.speed, 0f);
		}
		else
		{
			// In world mode the angle builds up in this field, so any x or z tilt is replaced.
			this.currentEuler += Time.deltaTime * this.speed;
			base.transform.rotation = Quaternion.Euler(0f, this.currentEuler, 0f);
		}
	}
}
