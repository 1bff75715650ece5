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

	float mFactor = 0f;
	float mDirection = 1f;
	float mDelayLeft = 0f;
	bool mStarted = false;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			return;
		}

		// A zero duration jumps to the end.
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = -mDirection;
			}
		}
		else if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}

		OnUpdate(mFactor, false);
	}

	void OnDisable()
	{
		mStarted = false;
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
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	void Play(float direction)
	{
		mDirection = direction;
		enabled = true;
	}

	/// <summary>
	/// Applies the tween at factor 0..1.
	/// </summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}
