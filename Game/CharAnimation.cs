/*
 * Drives a character's run animation from the controller's direction state. Start zeroes and
 * disables every state on the Animation, caches the five run states by clip name and sets them to
 * loop. Each Update then cross-fades the Animation toward the state that matches
 * CharControlller.instance's animDownState. A separate coroutine cross-fade counts running fades
 * in numCorrutines and uses stopCrossFade to tell a running fade to end early.
 */
using System.Collections;
using UnityEngine;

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
		mChar = CharControlller.instance;
		if (mAnim == null)
		{
			// With no Animation assigned in the inspector, the first Animation found on this
			// object or its children is used.
			mAnim = GetComponentInChildren<Animation>();
		}
		foreach (AnimationState animationState in mAnim)
		{
			animationState.weight = 0f;
			animationState.enabled = false;
		}
		// Each clip must be on the Animation under its own name, because the states are looked up
		// by that name.
		runRight_state = mAnim[runRight_clip.name];
		runLeft_state = mAnim[runLeft_clip.name];
		runUp_state = mAnim[runUp_clip.name];
		runDown_state = mAnim[runDown_clip.name];
		runNone_state = mAnim[runNone_clip.name];
		runRight_state.wrapMode = WrapMode.Loop;
		runLeft_state.wrapMode = WrapMode.Loop;
		runUp_state.wrapMode = WrapMode.Loop;
		runDown_state.wrapMode = WrapMode.Loop;
		runNone_state.wrapMode = WrapMode.Loop;
	}

	private void Update()
	{
		if (mChar != null && mAnim != null)
		{
			if (mChar.animDownState == CharControlller.CharAnimDown.None)
			{
				// This runs every frame. The none state fades in over 0.1 s and the four
				// directions over 0.3 s.
				mAnim.CrossFade(runNone_state.name, 0.1f);
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Down)
			{
				mAnim.CrossFade(runDown_state.name, 0.3f);
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Up)
			{
				mAnim.CrossFade(runUp_state.name, 0.3f);
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Right)
			{
				mAnim.CrossFade(runRight_state.name, 0.3f);
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Left)
			{
				mAnim.CrossFade(runLeft_state.name, 0.3f);
			}
		}
	}

	private void CrossFade(AnimationState nextAnim, float mTime)
	{
		// Asking for the state that was last faded to does nothing.
		if (currentState == nextAnim)
		{
			return;
		}
		// While a fade is running, a new request only raises the stop flag so that fade ends; the
		// requested state is not started here.
		if (numCorrutines > 0)
		{
			stopCrossFade = true;
		}
		else
		{
			StartCoroutine(_CrossFade(nextAnim, mTime));
		}
	}

	private IEnumerator _CrossFade(AnimationState nextAnim, float mTime)
	{
		// Raising the flag first makes any running fade stop, and this fade waits until the count
		// drops to zero.
		stopCrossFade = true;
		while (numCorrutines > 0)
		{
			yield return null;
		}
		numCorrutines++;
		stopCrossFade = false;
		currentState = nextAnim;
		nextAnim.enabled = true;
		float exitTime = mTime;
		// For example, with mTime 0.3 at 60 fps the new state gains about 0.056 weight per frame
		// and the others lose about 0.061. The loop ends after about 18 frames, when exitTime runs
		// out.
		while (!stopCrossFade && nextAnim.weight < 1f && exitTime > 0f)
		{
			exitTime -= Time.deltaTime;
			nextAnim.weight += Time.deltaTime * (1f / mTime);
			foreach (AnimationState animationState in mAnim)
			{
				if (animationState != nextAnim)
				{
					animationState.weight -= Time.deltaTime * (1.1f / mTime);
				}
			}
			yield return null;
		}
		// Whatever weight is left on the other states, they are set to exactly 0 and disabled
		// here.
		foreach (AnimationState animationState in mAnim)
		{
			if (animationState != nextAnim)
			{
				animationState.weight = 0f;
				animationState.enabled = false;
			}
		}
		// Lowering the count lets a waiting fade go ahead.
		numCorrutines--;
	}
}
