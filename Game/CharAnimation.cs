using System.Collections;
using UnityEngine;

/// <summary>
/// Blends the runner between its five run clips based on the character's animation state.
/// </summary>
public class CharAnimation : MonoBehaviour
{
	public AnimationClip runRight_clip;

	private AnimationState runRight_state;

	public AnimationClip runLeft_clip;

	private AnimationState runLeft_state;

	public AnimationClip runUp_clip;

	private AnimationState runUp_state;

	public AnimationClip runDown_clip;

	private AnimationState runDown_state;

	public AnimationClip runNone_clip;

	private AnimationState runNone_state;

	private CharControlller mChar;

	public Animation mAnim;

	private AnimationState currentState;

	public int numCorrutines;

	private bool stopCrossFade;

	private CharControlller.CharAnimDown currentDownState;

	private void Start()
	{
		this.mChar = CharControlller.instance;
		if (this.mAnim == null)
		{
			this.mAnim = base.GetComponentInChildren<Animation>();
		}
		// Every clip starts off with zero weight, so none plays until a crossfade picks it.
		foreach (object obj in this.mAnim)
		{
			AnimationState animationState = (AnimationState)obj;
			animationState.weight = 0f;
			animationState.enabled = false;
		}
		// The five states are found by clip name, so each clip must already be on the Animation.
		this.runRight_state = this.mAnim[this.runRight_clip.name];
		this.runLeft_state = this.mAnim[this.runLeft_clip.name];
		this.runUp_state = this.mAnim[this.runUp_clip.name];
		this.runDown_state = this.mAnim[this.runDown_clip.name];
		this.runNone_state = this.mAnim[this.runNone_clip.name];
		// Run clips loop so a held direction never stops.
		this.runRight_state.wrapMode = WrapMode.Loop;
		this.runLeft_state.wrapMode = WrapMode.Loop;
		this.runUp_state.wrapMode = WrapMode.Loop;
		this.runDown_state.wrapMode = WrapMode.Loop;
		this.runNone_state.wrapMode = WrapMode.Loop;
	}

	private void Update()
	{
		if (this.mChar != null && this.mAnim != null)
		{
			if (this.mChar.animDownState == CharControlller.CharAnimDown.None)
			{
				// The return to neutral blends in 0.1 seconds, quicker than the 0.3 used for
				// directions.
				this.mAnim.CrossFade(this.runNone_state.name, 0.1f);
			}
			else if (this.mChar.animDownState == CharControlller.CharAnimDown.Down)
			{
				this.mAnim.CrossFade(this.runDown_state.name, 0.3f);
			}
			else if (this.mChar.animDownState == CharControlller.CharAnimDown.Up)
			{
				this.mAnim.CrossFade(this.runUp_state.name, 0.3f);
			}
			else if (this.mChar.animDownState == CharControlller.CharAnimDown.Right)
			{
				this.mAnim.CrossFade(this.runRight_state.name, 0.3f);
			}
			else if (this.mChar.animDownState == CharControlller.CharAnimDown.Left)
			{
				this.mAnim.CrossFade(this.runLeft_state.name, 0.3f);
			}
		}
	}

	/// <summary>
	/// Only one blend runs at a time; asking for another stops the running one early.
	/// </summary>
	private void CrossFade(AnimationState nextAnim, float mTime)
	{
		if (this.currentState == nextAnim)
		{
			return;
		}
		if (this.numCorrutines > 0)
		{
			this.stopCrossFade = true;
		}
		else
		{
			base.StartCoroutine(this._CrossFade(nextAnim, mTime));
		}
	}

	private IEnumerator _CrossFade(AnimationState nextAnim, float mTime)
	{
		// Tells a running blend to stop, then waits for it to finish before starting this one.
		this.stopCrossFade = true;
		while (this.numCorrutines > 0)
		{
			yield return null;
		}
		this.numCorrutines++;
		this.stopCrossFade = false;
		this.currentState = nextAnim;
		nextAnim.enabled = true;
		float exitTime = mTime;
		while (!this.stopCrossFade && nextAnim.weight < 1f && exitTime > 0f)
		{
			exitTime -= Time.deltaTime;
			// Weight rises by the full amount over mTime, so 0.3 seconds takes it from 0 to 1.
			nextAnim.weight += Time.deltaTime * (1f / mTime);
			foreach (object obj in this.mAnim)
			{
				AnimationState animationState = (AnimationState)obj;
				if (animationState != nextAnim)
				{
					// Other clips fade 1.1 times as fast, so they reach zero before the new clip
					// is full.
					animationState.weight -= Time.deltaTime * (1.1f / mTime);
				}
			}
			yield return null;
		}
		// Clears the other clips at the end even if the fade stopped early.
		foreach (object obj2 in this.mAnim)
		{
			AnimationState animationState2 = (AnimationState)obj2;
			if (animationState2 != nextAnim)
			{
				animationState2.weight = 0f;
				animationState2.enabled = false;
			}
		}
		this.numCorrutines--;
		yield break;
	}
}
