/*
 * Fades a damage overlay on this object's UITexture and/or UISprite toward an alpha of the
 * character's damage divided by 1.5. It hides the overlay at once when damage is zero, or when the
 * eased alpha drops below a small threshold.
 */
using UnityEngine;

public class ShowCharDamage : MonoBehaviour {
	CharControlller mChar;
	UITexture mTexture;
	UISprite mSprite;
	// Use this for initialization
	void Start () {
		mChar=CharControlller.instance;
		mTexture=GetComponent<UITexture>();
		mSprite=GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(mChar.damage==0){
			if(mTexture){ 
				mTexture.enabled=false;
			}
			if(mSprite){ 
				mSprite.enabled=false;
			}
			return;
		}
		
		float _targetAlpha=mChar.damage/1.5f;
		
		if(mTexture){
			// Lerp with deltaTime*10 eases toward the target: at 60 frames per second, each frame
			// closes about a sixth of the remaining gap.
			mTexture.alpha=Mathf.Lerp(mTexture.alpha , _targetAlpha,Time.deltaTime*10f);
		}
		if(mSprite){
			mSprite.alpha=Mathf.Lerp(mSprite.alpha , _targetAlpha,Time.deltaTime*10f);
		}
		
		if(mTexture){
			if(mTexture.alpha<0.01){
				mTexture.enabled=false;
			}else{
				mTexture.enabled=true;
			}
		}
		if(mSprite){
			if(mSprite.alpha<0.02){
				mSprite.enabled=false;
			}else{
				mSprite.enabled=true;
			}
		}
		
	}
}
