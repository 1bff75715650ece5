using UnityEngine;
using System.Collections;

public class MoveToCharSound : MonoBehaviour {

	MoveToChar mMoveToChar;
	public string eventNameAtack = "zombieattacka", eventNameMove="zombiemove1";
	MoveToChar.ZombieAnimState mAnimState;
	public float repeatTime = 0.25f;
    int _id;
	// Counts attack loops, so a loop left from an earlier attack stops when a new one starts.
	int attackLoop;

	// Use this for initialization
	void Start () {

		if(gameObject.GetComponentInParent<MasterAudioID>()){
			_id = gameObject.GetComponentInParent<MasterAudioID>().ma_ID;
		}

		mMoveToChar = GetComponent<MoveToChar>();
		if(mMoveToChar == null)
		{
			mMoveToChar = GetComponentInParent <MoveToChar>();
		}

	}
	
	void OnEnable(){
		// OnEnable runs before Start, so the audio id is looked up here too.
		Start();
		if(mMoveToChar == null)
		{
			mMoveToChar = GetComponent<MoveToChar>();
			if(mMoveToChar == null)
			{
				mMoveToChar = GetComponentInParent<MoveToChar>();
			}
		}
		
		mMoveToChar.AnimationChanged += AnimationChanged;
		// Plays the move sound on every enable, as a reused zombie does too.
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
	
	void AnimationChanged(MoveToChar.ZombieAnimState animState){
		// Stored so the attack loop stops on the next state change.
		mAnimState = animState;
		if(animState == MoveToChar.ZombieAnimState.Run)
		{
            PixelSound.FireEvent(eventNameMove,transform.position, _id);
		}
		
		if(animState == MoveToChar.ZombieAnimState.Attack){ 
			// Each switch into attack starts a new loop and ends any earlier one.
			attackLoop++;
			StartCoroutine(AtackSound());
		}
	}

	IEnumerator AtackSound(){
		
		// Repeats every repeatTime seconds while attacking, until a newer loop starts.
		int _attackLoop = attackLoop;
		while(transform != null && mAnimState == MoveToChar.ZombieAnimState.Attack && _attackLoop == attackLoop){
            PixelSound.FireEvent(eventNameAtack, transform.position, _id);
			yield return new WaitForSeconds(repeatTime);
		
		}
	}
}
