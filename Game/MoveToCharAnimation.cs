/*
 * Plays the run or attack clip, looped and cross-faded, whenever the MoveToChar on this object or
 * a parent raises AnimationChanged. The Animation is taken from the inspector, this object or a
 * child, in that order.
 */
using UnityEngine;

public class MoveToCharAnimation : MonoBehaviour {

	public Animation mAnim;
	public AnimationClip run_clip;
    private AnimationState run_state;
	public AnimationClip attack_clip;
	private AnimationState attack_state;
	private MoveToChar mMoveToChar;

	// Use this for initialization
	void Start () {
        if (mAnim == null){
            mAnim = GetComponent<Animation>();
        }
        if (mAnim == null){
            mAnim = GetComponentInChildren<Animation>();
        }

		mMoveToChar = GetComponent<MoveToChar>();
		if(mMoveToChar == null)
		{
			mMoveToChar = GetComponentInParent <MoveToChar>();
		}

		// Both clips loop, so the cross-faded state keeps playing until the next change.
		run_clip.wrapMode = WrapMode.Loop;
		attack_clip.wrapMode = WrapMode.Loop;

		mAnim.CrossFade(run_clip.name);

	}

	void OnEnable(){
		// OnEnable can run before Start, so the lookups are repeated here.
		if (mAnim == null){
			mAnim = GetComponent<Animation>();
		}
		if (mAnim == null){
			mAnim = GetComponentInChildren<Animation>();
		}
		if(mMoveToChar == null)
		{
			mMoveToChar = GetComponent<MoveToChar>();
			if(mMoveToChar == null)
			{
				mMoveToChar = GetComponentInParent <MoveToChar>();
			}
		}

		// Subscribing here and unsubscribing in OnDisable keeps one handler per enabled span; each
		// enable restarts on the run clip.
		mMoveToChar.AnimationChanged += AnimationChanged;
		AnimationChanged(MoveToChar.ZombieAnimState.Run);
	}

	void OnDisable(){
		if(mMoveToChar == null)
		{
			mMoveToChar = GetComponent<MoveToChar>();
			if(mMoveToChar == null)
			{
				mMoveToChar = GetComponentInParent <MoveToChar>();
			}
		}
		
		mMoveToChar.AnimationChanged -= AnimationChanged;
	}

	/// <summary>
	/// States other than Run and Attack leave the current clip playing.
	/// </summary>
	void AnimationChanged(MoveToChar.ZombieAnimState animState){
		if(animState == MoveToChar.ZombieAnimState.Run)
		{
			mAnim.CrossFade(run_clip.name);
		}
		
		if(animState == MoveToChar.ZombieAnimState.Attack){ 
			mAnim.CrossFade(attack_clip.name);
		}
	}
}
