// Stand-in for NGUI's UITweener (Tasharen): base of the tweens; runs a 0..1 factor over time each frame and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;

	/// <summary>
	/// Runs on real time (Time.unscaledDeltaTime), so it keeps going while the game is slowed or paused.
	/// </summary>
	public bool ignoreTimeScale = true;

	public float delay = 0f;
	public float duration = 1f;

	/// <summary>
	/// Run when a Once tween reaches its end.
	/// </summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor = 0f;
	float playDirection = 1f;
	float delayLeft = 0f;
	bool started = false;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (!started)
		{
			started = true;
			delayLeft = delay;
		}
		if (delayLeft > 0f)
		{
			delayLeft -= delta;
			return;
		}

		// A zero duration jumps to the end.
		factor += (duration > 0f ? delta / duration : 1f) * playDirection;

		if (style == Style.Loop)
		{
			factor -= Mathf.Floor(factor);
		}
		else if (style == Style.PingPong)
		{
			if (factor > 1f)
			{
				factor = 2f - factor;
				playDirection = -playDirection;
			}
			else if (factor < 0f)
			{
				factor = -factor;
				playDirection = -playDirection;
			}
		}
		else if ((playDirection > 0f && factor >= 1f) || (playDirection < 0f && factor <= 0f))
		{
			factor = Mathf.Clamp01(factor);
			OnUpdate(factor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}

		OnUpdate(factor, false);
	}

	void OnDisable()
	{
		started = false;
	}

	/// <summary>
	/// Plays from where it is towards the end.
	/// </summary>
	public void PlayForward()
	{
		Play(1f);
	}

	/// <summary>
	/// Plays from where it is back towards the beginning.
	/// </summary>
	public void PlayReverse()
	{
		Play(-1f);
	}

	/// <summary>
	/// Goes back to the start of the current direction (0 forward, 1 reversed) and applies it; the delay runs again.
	/// </summary>
	public void ResetToBeginning()
	{
		started = false;
		factor = playDirection < 0f ? 1f : 0f;
		OnUpdate(factor, false);
	}

	void Play(float direction)
	{
		playDirection = direction;
		enabled = true;
	}

	/// <summary>
	/// Applies the tween at factor 0..1.
	/// </summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}
