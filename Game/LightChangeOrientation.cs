/*
 * Sets the light's rotation from the game state: initRot in the Start state and finalRot once in
 * game. EndGame leaves the rotation as it is.
 */
using System;
using UnityEngine;

public class LightChangeOrientation : MonoBehaviour
{
	public Vector3 initRot;

	public Vector3 finalRot;

	private void Start()
	{
		// The start rotation is applied before subscribing, so the object begins in its initial
		// pose.
		OnGameStateChanged(GameManager.GameState.Start);
		GameManager.instance.gameStateChanged += OnGameStateChanged;
	}

	private void Update()
	{
	}

	private void OnGameStateChanged(GameManager.GameState mState)
	{
		if (mState == GameManager.GameState.Start)
		{
			transform.eulerAngles = initRot;
		}
		if (mState == GameManager.GameState.InGame)
		{
			transform.eulerAngles = finalRot;
		}
		if (mState == GameManager.GameState.EndGame)
		{
		}
	}
}
