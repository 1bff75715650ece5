/*
 * Drives a two-layer Animator from the animation enums on CharControlller.instance, calling
 * CrossFade only when a state changes. Update reads the global state first. With None, layer 0
 * gets a movement clip and layer 1 an idle or shoot clip. Died and ReLive each start two fades and
 * clear the cached layer states. The hashes are set in Start, so they must exist before the first
 * Update.
 */
using UnityEngine;

public class CharAnimationHumanoid : MonoBehaviour
{
	//Individual Animations
	int died;
	int reLive;
	
	int idle;
	int Move_BW;
	int Move_FW;
	int Move_LFT;
	int Move_RGT;
	int Up_Idle;
	int Up_Shoot;
	
	//Character
	private CharControlller mChar;
	//Parts of the char - Animator
	public Animator mAnim;
	
	public AnimatorStateInfo test;
	
    public float transitionTime = 0.05f;
    /// <summary>
    /// Upper-layer fade time; it is private, so unlike transitionTime it cannot be set in the
    /// Inspector.
    /// </summary>
    private float transitionUpTime = 0.05f;

	//Start & Update ################################
	
	private int currentState = -1;
	/// <summary>
	/// Cached choices: lower body 0–4 in the order of the branches below, upper body 0–1, global 0
	/// for dead and 1 for reliving. A value of -1 means nothing is cached, so the next matching
	/// state always fades in.
	/// </summary>
	private int currentUpState = -1;
	private int currentGlobalState = -1;
	
	void Start()
	{
		mChar = CharControlller.instance;
		
		//Find animator
		if (mAnim == null) 
		{
			mAnim = GetComponent<Animator>();
		}
		
		//Animations ################################################

		died = Animator.StringToHash("Base Layer.Die");
		reLive = Animator.StringToHash("Base Layer.Live");

		idle = Animator.StringToHash("Base Layer.Humanoid_Idle");
		Move_BW = Animator.StringToHash("Base Layer.Move_BW");
      	Move_FW = Animator.StringToHash("Base Layer.Move_FW");
      	Move_LFT = Animator.StringToHash("Base Layer.Move_LFT");
      	Move_RGT = Animator.StringToHash("Base Layer.Move_RGT");
		
		Up_Idle = Animator.StringToHash("UpMask.Idle_Shoot");
		Up_Shoot = Animator.StringToHash("UpMask.Shoot");

	}
	
	void Update()
	{
		if (mChar.animGlobal == CharControlller.CharAnimGlobal.None)
		{
			//State Changed?
			if (mChar.animDownState == CharControlller.CharAnimDown.None && currentState!= 0)
			{
				// Idle fades over twice the normal time. Every fade here starts its target clip at
				// normalized time 0.001 on the given layer.
				mAnim.CrossFade(idle,transitionTime*2.0f,0, 0.001f);
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Down && currentState!= 1)
            {
                mAnim.CrossFade(Move_BW, transitionTime,0,0.001f);
            }
            else if (mChar.animDownState == CharControlller.CharAnimDown.Up && currentState!= 2)
            {
				mAnim.CrossFade(Move_FW, transitionTime,0,0.001f);

            }
			else if (mChar.animDownState == CharControlller.CharAnimDown.Right && currentState!= 3)
			{
				mAnim.CrossFade(Move_RGT, transitionTime,0,0.001f);
     
			}
            else if (mChar.animDownState == CharControlller.CharAnimDown.Left && currentState!= 4)
            {
				mAnim.CrossFade(Move_LFT, transitionTime,0,0.001f);
            }

			// This second chain records the state. It repeats the conditions above against the old
			// currentState, so it must run after the fades.
			if (mChar.animDownState == CharControlller.CharAnimDown.None && currentState!= 0)
			{
				 currentState = 0;
			}
			else if (mChar.animDownState == CharControlller.CharAnimDown.Down && currentState!= 1)
            {
                currentState = 1;
            }
            else if (mChar.animDownState == CharControlller.CharAnimDown.Up && currentState!= 2)
            {
				currentState = 2;
            }
			else if (mChar.animDownState == CharControlller.CharAnimDown.Right && currentState!= 3)
			{
				 currentState = 3;
			}
            else if (mChar.animDownState == CharControlller.CharAnimDown.Left && currentState!= 4)
            {
				 currentState = 4;
            }

		

		
			//state Changed
			if (mChar.animUpState == CharControlller.CharAnimUp.Idle && currentUpState != 0)
			{
				mAnim.CrossFade(Up_Idle, transitionUpTime,1, 0.001f);
			}
			else if (mChar.animUpState == CharControlller.CharAnimUp.Shoot && currentUpState != 1)
			{
				mAnim.CrossFade(Up_Shoot, transitionUpTime,1, 0.001f);
			}
			
			if (mChar.animUpState == CharControlller.CharAnimUp.Idle && currentUpState != 0)
			{
				currentUpState = 0;
			}
			else if (mChar.animUpState == CharControlller.CharAnimUp.Shoot && currentUpState != 1)
			{
				currentUpState = 1;
			}
			
			
			// Clearing the global cache lets Died or ReLive fade in again the next time either is
			// entered.
			currentGlobalState = -1;
		}
		
		//1 - Died
		else if (mChar.animGlobal == CharControlller.CharAnimGlobal.Died)
		{
			if (currentGlobalState != 0)
			{
				// Puts the upper body back to idle while the death clip plays. This runs once per
				// death because currentGlobalState becomes 0.
				mAnim.CrossFade(Up_Idle, transitionUpTime);
				mAnim.CrossFade(died, transitionTime);
				
				//Reset States
				currentGlobalState = 0;
				// Setting both layer caches to -1 makes movement and aim fade back in when the
				// global state returns to None.
				currentUpState = -1;
				currentState = -1;
			}
		}
		
		//2 - Reliving
		else if (mChar.animGlobal == CharControlller.CharAnimGlobal.ReLive && currentGlobalState != 1)
		{
			// Here the cache test sits in the else-if condition itself, so once reliving is cached
			// the whole chain does nothing.
			mAnim.CrossFade(Up_Idle, transitionUpTime);
			mAnim.CrossFade(reLive, transitionTime);
				
			currentGlobalState = 1;
			currentUpState = -1;
			currentState = -1;
		}
		
		
	}
	

}
