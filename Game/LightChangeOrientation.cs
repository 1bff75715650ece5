using System;
using UnityEngine;

/// <summary>
/// Swings the light from initRot on the start screen to finalRot during play.
/// </summary>
public class LightChangeOrientation : MonoBehaviour
{
	public Vector3 initRot;

	public Vector3 finalRot;

	private void Start()
	{
		// Applies the start rotation at once rather than waiting for the first state change.
		this.OnGameStateChanged(GameManager.GameState.Start);
		GameManager.instance.gameStateChanged += new Action<GameManager.GameState>(this.OnGameStateChanged);
	}

	private void Update()
	{
	}

	private void OnGameStateChanged(GameManager.GameState mState)
	{
		if (mState == GameManager.GameState.Start)
		{
			base.transform.eulerAngles = this.initRot;
		}
		if (mState == GameManager.GameState.InGame)
		{
			base.transform.eulerAngles = this.finalRot;
		}
		if (mState == GameManager.GameState.EndGame)
		{
		}
	}
}
