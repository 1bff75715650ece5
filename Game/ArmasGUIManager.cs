/*
 * Drives the weapon selection screen. A centered scroll list of ArmaSelect items feeds
 * UpdateArmasInfo, which fills the labels, the buy buttons, the remaining-time countdown, the
 * weapon sprite and a camera move for the shown weapon. The buttons buy with coins, start a
 * rewarded video or start an in-app purchase; each path writes GameGlobal progress, saves with
 * SetData, raises SelectedWeapon and refreshes the screen. A weapon's time in shotgun01..shotgun06
 * is 0 when it is not available. Two counters, stopCamera and stopHHMMSS, make older coroutines
 * stop when a newer one starts.
 */
using UnityEngine;
using System.Collections;

public class ArmasGUIManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the instance that ran Awake last; other scripts reach the screen through it.
	/// </summary>
	static public ArmasGUIManager instance { get; private set; }
	
	
	public UIGetCenterElement mCenterChild;
	/// <summary>
	/// Raised with the number of the weapon currently shown, after a purchase, reward or selection
	/// has changed currentShotgun and the progress has been saved.
	/// </summary>
	public event System.Action <int> SelectedWeapon;
	
	/// <summary>
	/// The item last passed to UpdateArmasInfo. It is null until the scroll first centers an item,
	/// which NextItem and PreviousItem check for.
	/// </summary>
	ArmaSelect currentArmaOnScroll;
	
	public UILabel title;
	public UILabel description;
	public UILabel buyButtonText;
    public UILabel buyButtonTextVideo;
	
	public GameObject BuyButtonVideo;	

	public UILabel timeLabel;
	
	/// <summary>
	/// Generation counter for UpdateCamera: each call takes a new value, and any older camera loop
	/// whose saved value no longer matches stops.
	/// </summary>
	int stopCamera=0;
	public GameObject[] armaSprites;
	public Transform mCamera;
	
	public GameObject coinsSprite;
	
	/// <summary>
	/// Same generation scheme for the _ToHHMMSS countdown; incrementing it without starting a new
	/// countdown just stops the running one.
	/// </summary>
	int stopHHMMSS;
	void Awake () {
		instance = this;
	}	
	
	// Use this for initialization
	void OnEnable () {
		// Assigned rather than added, so enabling the screen again replaces the callback instead
		// of stacking it.
		mCenterChild.onCenter = CenteredGameOOnCenterCallback_reciver;
		if(InAppsManager.instance) {
			// Subscribed here and removed in OnDisable, so the handlers run only while the screen
			// is enabled.
			InAppsManager.instance.DoubleCoinPurchased += PurchaseCallback;
			InAppsManager.instance.ProductsReady += UpdatePurchaseInfo;
		}
		// Also called directly, in case the products were ready before this subscription; it does
		// nothing until an item is shown.
		UpdatePurchaseInfo();
	}
	
	void OnDisable() {
		Debug.Log("OnDisable armas gui");
		if(InAppsManager.instance) {
			Debug.Log("OnDisable armas gui2");
			InAppsManager.instance.DoubleCoinPurchased -= PurchaseCallback;
			Debug.Log("OnDisable armas gui3");
			InAppsManager.instance.ProductsReady -= UpdatePurchaseInfo;
			Debug.Log("OnDisable armas gui4");
		}
	}
	
	/// <summary>
	/// Handler for the in-app purchase. Weapon 6 becomes current and its time is set to 100000,
	/// which _ToHHMMSS shows as owned. The progress is then saved and the shown item refreshed, so
	/// an item must be shown.
	/// </summary>
	void PurchaseCallback()
	{
		GameGlobal.Instance.gameProgress.myProgress.currentShotgun=6;
		GameGlobal.Instance.gameProgress.myProgress.shotgun06=100000;
		GameGlobal.Instance.gameProgress.SetData();
		UpdateArmasInfo(currentArmaOnScroll);
		if(SelectedWeapon!=null) {
			SelectedWeapon(currentArmaOnScroll.numShotgun);
		}
	}
	
	/// <summary>
	/// Refreshes the shown item once the store products are ready, so the weapon 6 button can show
	/// the store price.
	/// </summary>
	void UpdatePurchaseInfo() {
		if(InAppsManager.instance==null)
			return;
		
		if(InAppsManager.instance.productsReady==false)
			return;
		
		if(currentArmaOnScroll) { 
			UpdateArmasInfo(currentArmaOnScroll);
		}
	}
	
	public void BackButton() {
		ViewPresenterManageScreens  mViewPresenterManageScreens=ViewPresenterManageScreens.instance;			
		mViewPresenterManageScreens.ShowScreen(ScreenMainType.MAIN_MENU,true);
	}
	
	/// <summary>
	/// The centered child plays its UITweener forward and every other child plays its own in
	/// reverse; only the centered one updates the info panel. Every child needs a UITweener.
	/// </summary>
	void CenteredGameOOnCenterCallback_reciver(GameObject centeredObject) {
		foreach (Transform child in mCenterChild.transform) {
			if(child.gameObject==centeredObject) 
			{
				centeredObject.GetComponent<UITweener>().enabled=true;
				centeredObject.GetComponent<UITweener>().PlayForward();
				UpdateArmasInfo(centeredObject.GetComponent<ArmaSelect>());
			}
			else
			{
				child.GetComponent<UITweener>().enabled=true;
				child.GetComponent<UITweener>().PlayReverse();
			}
		}
	}
	
	/// <summary>
	/// Finds the shown item's index among the scroll's children and centers the next one, wrapping
	/// from the last child to index 0. If the item is not found, i ends at childCount and also
	/// wraps to 0.
	/// </summary>
	public void NextItem() {
		if(currentArmaOnScroll==null)
			return;
		
		int i=0;
		foreach (Transform child in mCenterChild.transform) {
			if(currentArmaOnScroll.transform==child)
				break;
			i++;
		}
		
		i++;
		if(i>=mCenterChild.transform.childCount) {
			i=0;
		}
		
		// Simulates a click, so centering and then, through onCenter, the info update follow the
		// normal path.
		mCenterChild.transform.GetChild(i).GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
	}
	
	
	/// <summary>
	/// Mirror of NextItem: index 0 wraps to the last child, and an item that is not found also
	/// lands on childCount-1.
	/// </summary>
	public void PreviousItem() {
		if(currentArmaOnScroll==null)
			return;
		
		int i=0;
		foreach (Transform child in mCenterChild.transform) {
			if(currentArmaOnScroll.transform==child)
				break;
			i++;
		}
		
		i--;
		if(i<0) {
			i=mCenterChild.transform.childCount-1;
		}
		
		mCenterChild.transform.GetChild(i).GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
	}
	
	/// <summary>
	/// Central refresh. It stores the item, reads the item's remaining time and resets the video
	/// button and time label. It then sets the button by whether the weapon is available, starts
	/// the countdown, moves the camera and shows one sprite.
	/// </summary>
	void UpdateArmasInfo(ArmaSelect mArma) {
		currentArmaOnScroll=mArma;
		title.text=GameGlobal.Instance.mTranslate.Localize(mArma.shotgunName);
		description.text=mArma.description;
		
		// Numbers outside 1..6 leave the time at 0, so they are handled as not owned.
		int shotgunTime=0;
		if(mArma.numShotgun==1)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun01;
		if(mArma.numShotgun==2)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun02;
		
		if(mArma.numShotgun==3)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun03;
		if(mArma.numShotgun==4)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun04;
		if(mArma.numShotgun==5)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun05;
		if(mArma.numShotgun==6)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun06;
		
		// Cleared first, so each branch below only switches on what it needs.
		BuyButtonVideo.SetActive(false);
		timeLabel.enabled=false;
		timeLabel.text=string.Empty;
		
		if(shotgunTime==0) {
			// Ends the countdown of the weapon shown before, so it cannot overwrite this label.
			stopHHMMSS++;
			buyButtonText.text=mArma.price+" ";
			coinsSprite.SetActive(true);
			
			// Weapon 6 is an in-app product. Its price comes from the store product list and the
			// coin icon is hidden; until the products are ready, the button shows dashes.
			if(mArma.numShotgun==6) {
				buyButtonText.text="----.";
				coinsSprite.SetActive(false);
				
				if(InAppsManager.instance && InAppsManager.instance.productsReady) {
					string productId=string.Empty;
					productId="com.melvifen.franticshooter.doublecoinweapon";

					Debug.Log("trying to retrieve inapp info for : "+productId);
					
					foreach (Prime31.IAPProduct mProduct in InAppsManager.instance.mProducts) {
						
						// If several products match, the last one wins; if none match, the text
						// stays as set above.
						if(productId.Equals(mProduct.productId)) {
							buyButtonText.text=string.Empty+mProduct.price+" "+mProduct.currencyCode;
						}
					}
				}
				else {
					buyButtonText.text="----";
				}
				
				buyButtonTextVideo.text=string.Empty;
				BuyButtonVideo.SetActive(false);
				
				timeLabel.text=string.Empty;
				timeLabel.enabled=true;
				timeLabel.text=GameGlobal.Instance.mTranslate.Localize("double_coins");
			}
			else if(mArma.numShotgun==2) {
				buyButtonTextVideo.text=GameGlobal.Instance.mTranslate.Localize("watch_video_weapon");		
				BuyButtonVideo.SetActive(true);
				timeLabel.text=string.Empty;
			}
			else if(mArma.numShotgun==3) {
				buyButtonTextVideo.text=GameGlobal.Instance.mTranslate.Localize("watch_video_weapon");		
				BuyButtonVideo.SetActive(true);
				timeLabel.text=string.Empty;
			}
			else
			{
				buyButtonTextVideo.text=string.Empty;
				BuyButtonVideo.SetActive(false);
				timeLabel.text=string.Empty;
			}
		}
		
		else {
			// For an owned weapon the button reads selected or select, and the countdown starts
			// for weapons 2 to 6. Weapon 1 gets no countdown, so its time label stays hidden.
			if(GameGlobal.Instance.gameProgress.myProgress.currentShotgun==mArma.numShotgun) {
				buyButtonText.text=GameGlobal.Instance.mTranslate.Localize("selected");
				coinsSprite.SetActive(false);
				
				BuyButtonVideo.SetActive(false);
				
				// Stops the previous countdown before the new one starts; the new one increments
				// the counter again.
				stopHHMMSS++;
				if(mArma.numShotgun==2) {
					StartCoroutine(_ToHHMMSS (2));
				}
				if(mArma.numShotgun==3) {
					StartCoroutine(_ToHHMMSS (3));
				}
				
				if(mArma.numShotgun==4) {
					StartCoroutine(_ToHHMMSS (4));
				}
				if(mArma.numShotgun==5) {
					StartCoroutine(_ToHHMMSS (5));
				}
				if(mArma.numShotgun==6) {
					StartCoroutine(_ToHHMMSS (6));
				}
			}
			else {
				buyButtonText.text=GameGlobal.Instance.mTranslate.Localize("select");
				coinsSprite.SetActive(false);
				BuyButtonVideo.SetActive(false);
				
				stopHHMMSS++;
				if(mArma.numShotgun==2) {
					StartCoroutine(_ToHHMMSS (2));
				}
				if(mArma.numShotgun==3) {
					StartCoroutine(_ToHHMMSS (3));
				}
				
				if(mArma.numShotgun==4) {
					StartCoroutine(_ToHHMMSS (4));
				}
				if(mArma.numShotgun==5) {
					StartCoroutine(_ToHHMMSS (5));
				}
				if(mArma.numShotgun==6) {
					StartCoroutine(_ToHHMMSS (6));
				}
			}
		}
		
		// Camera heights per weapon: 1 → -10, 6 → -20, 2 → -30, 3 → -40, 4 → -50, 5 → -60.
		if(mArma.numShotgun==1) {
			StartCoroutine(UpdateCamera (-10));
		}
		if(mArma.numShotgun==2) {
			StartCoroutine(UpdateCamera (-30));
		}
		if(mArma.numShotgun==3) {
			StartCoroutine(UpdateCamera (-40));
		}
		if(mArma.numShotgun==4) {
			StartCoroutine(UpdateCamera (-50));
		}
		if(mArma.numShotgun==5) {
			StartCoroutine(UpdateCamera (-60));
		}
		if(mArma.numShotgun==6) {
			StartCoroutine(UpdateCamera (-20));
		}
		
		// All sprites are hidden and then one is shown. Weapon 1 uses index 0, weapon 6 uses index
		// 1 and weapons 2 to 5 use their own number, so the array needs at least six entries.
		foreach (GameObject arma in armaSprites) {
			arma.SetActive(false);
		}
		
		if(mArma.numShotgun==1) {
			armaSprites[0].SetActive(true);
		}
		if(mArma.numShotgun==2) {
			armaSprites[2].SetActive(true);
		}
		if(mArma.numShotgun==3) {
			armaSprites[3].SetActive(true);
		}
		if(mArma.numShotgun==4) {
			armaSprites[4].SetActive(true);
		}
		if(mArma.numShotgun==5) {
			armaSprites[5].SetActive(true);
		}
		if(mArma.numShotgun==6) {
			armaSprites[1].SetActive(true);
		}
	}
	
	/// <summary>
	/// Main buy button; it needs a shown item. A time of 0 means not owned: weapon 6 starts the
	/// in-app purchase and the others cost coins. An owned weapon is selected, or if it is already
	/// selected, the screen goes back to the main menu.
	/// </summary>
	public void BuyArmaButton() {
		int shotgunTime=0;
		
		if(currentArmaOnScroll.numShotgun==1)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun01;
		
		if(currentArmaOnScroll.numShotgun==2)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun02;
		
		if(currentArmaOnScroll.numShotgun==3)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun03;
		
		if(currentArmaOnScroll.numShotgun==4)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun04;
		
		if(currentArmaOnScroll.numShotgun==5)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun05;
		
		if(currentArmaOnScroll.numShotgun==6)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun06;

		
		
		// Nothing is granted here; completion arrives later through DoubleCoinPurchased and
		// PurchaseCallback.
		if(shotgunTime==0 && currentArmaOnScroll.numShotgun==6) {
			if(InAppsManager.instance && InAppsManager.instance.productsReady) {
				InAppsManager.instance.PurchaseDoubleCoin();
			}
		}
		
		
		else if(shotgunTime==0) {
			// With too few coins, nothing happens except the refresh at the end. Example: 500
			// coins and a price of 300 leave 200 coins and start the weapon's 7200-second time.
			if(GameGlobal.Instance.gameProgress.myProgress.totalCoins>=currentArmaOnScroll.price) {
				
				EndGameStatistics.instance.Buttons("BuyAnyWeapon");
				
				GameGlobal.Instance.gameProgress.myProgress.totalCoins-=currentArmaOnScroll.price;
				GameGlobal.Instance.gameProgress.myProgress.currentShotgun=currentArmaOnScroll.numShotgun;
				// Weapon 6 never reaches this branch, so it has no line here.
				if(currentArmaOnScroll.numShotgun==1)
					GameGlobal.Instance.gameProgress.myProgress.shotgun01=7200;
				if(currentArmaOnScroll.numShotgun==2)
					GameGlobal.Instance.gameProgress.myProgress.shotgun02=7200;
				if(currentArmaOnScroll.numShotgun==3)
					GameGlobal.Instance.gameProgress.myProgress.shotgun03=7200;
				if(currentArmaOnScroll.numShotgun==4)
					GameGlobal.Instance.gameProgress.myProgress.shotgun04=7200;
				if(currentArmaOnScroll.numShotgun==5)
					GameGlobal.Instance.gameProgress.myProgress.shotgun05=7200;
				
				
				EndGameStatistics.instance.Buttons("BuyWeapon"+currentArmaOnScroll.numShotgun);
				
				GameGlobal.Instance.gameProgress.SetData();
				
				if(SelectedWeapon!=null) {
					SelectedWeapon(currentArmaOnScroll.numShotgun);
				}
			}
		}
		else {
			if(GameGlobal.Instance.gameProgress.myProgress.currentShotgun==currentArmaOnScroll.numShotgun) {
				BackButton();
			}
			else {
				GameGlobal.Instance.gameProgress.myProgress.currentShotgun=currentArmaOnScroll.numShotgun;
				GameGlobal.Instance.gameProgress.SetData();
				if(SelectedWeapon!=null) {
					SelectedWeapon(currentArmaOnScroll.numShotgun);
				}
				BackButton();
			}
		}
		// Runs on every path, even after BackButton, so the panel matches the saved state.
		UpdateArmasInfo(currentArmaOnScroll);
	}
	
	
	/// <summary>
	/// Video button: only unowned weapons 2 and 3 start a rewarded ad, and FinisVideoReward grants
	/// the weapon afterwards. Owned weapons behave as in BuyArmaButton.
	/// </summary>
	public void VideoBuyArmaButton() {
		int shotgunTime=0;
		if(currentArmaOnScroll.numShotgun==1)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun01;
		if(currentArmaOnScroll.numShotgun==2)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun02;
		if(currentArmaOnScroll.numShotgun==3)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun03;
		if(currentArmaOnScroll.numShotgun==4)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun04;
		if(currentArmaOnScroll.numShotgun==5)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun05;
		if(currentArmaOnScroll.numShotgun==6)
			shotgunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun06;
		
		
		if(shotgunTime==0) {
			
			if(currentArmaOnScroll.numShotgun==2) {
				GetComponent<WeaponsVideoReward>().ShowRewardedAd(2);
			}
			
			if(currentArmaOnScroll.numShotgun==3) {
				GetComponent<WeaponsVideoReward>().ShowRewardedAd(3);
			}
		}
		else {
			if(GameGlobal.Instance.gameProgress.myProgress.currentShotgun==currentArmaOnScroll.numShotgun) {
				BackButton();
			}
			else {
				GameGlobal.Instance.gameProgress.myProgress.currentShotgun=currentArmaOnScroll.numShotgun;
				GameGlobal.Instance.gameProgress.SetData();
				if(SelectedWeapon!=null) {
					SelectedWeapon(currentArmaOnScroll.numShotgun);
				}
				BackButton();
			}
		}
		UpdateArmasInfo(currentArmaOnScroll);
	}
	
	/// <summary>
	/// Grants a 7200-second time to weapons 1 to 3 and makes the weapon current. Other numbers
	/// change nothing but still refresh, save and raise SelectedWeapon, which carries the shown
	/// weapon's number rather than weapon.
	/// </summary>
	public void FinisVideoReward(int weapon) {
		if(weapon==1)  {
			GameGlobal.Instance.gameProgress.myProgress.shotgun01=7200;
			GameGlobal.Instance.gameProgress.myProgress.currentShotgun=weapon;
		}
		if(weapon==2)  {
			GameGlobal.Instance.gameProgress.myProgress.shotgun02=7200;
			GameGlobal.Instance.gameProgress.myProgress.currentShotgun=weapon;
			
		}
		if(weapon==3) {
			GameGlobal.Instance.gameProgress.myProgress.shotgun03=7200;
			GameGlobal.Instance.gameProgress.myProgress.currentShotgun=weapon;
		}
		
		UpdateArmasInfo(currentArmaOnScroll);
		GameGlobal.Instance.gameProgress.SetData();
		
		if(SelectedWeapon!=null) {
			SelectedWeapon(currentArmaOnScroll.numShotgun);
		}
	}
	
	/// <summary>
	/// Moves the camera to height yPos. Jumps of more than 20 units first nudge 5 units and snap to
	/// the far end before the 3-second ease, so the camera wraps round instead of scrolling through
	/// every item.
	/// </summary>
	IEnumerator UpdateCamera(float yPos) {
		Debug.Log("Update Camera");
		++stopCamera;
		if(stopCamera>100) stopCamera=0;
		
		// Snapshot of this call's generation; each loop below ends once a newer call changes
		// stopCamera.
		int _stopCamera=stopCamera;
		float difference=mCamera.localPosition.y-yPos;
		
		if(difference>20) {
			Vector3 futurePos=mCamera.localPosition;
			futurePos.y+=5;
			float mTime=0.1f;
			while(stopCamera==_stopCamera && mTime>0) {
				mCamera.localPosition=Vector3.Lerp(mCamera.localPosition,futurePos,Time.deltaTime*20);
				mTime-=Time.deltaTime;
				yield return null;
			}
			if(stopCamera==_stopCamera) {
				// Snaps to the bottom end. With 6 children this is 7*-10+5 = -65, just below the
				// lowest weapon height of -60.
				mCamera.localPosition=new Vector3(mCamera.localPosition.x,(mCenterChild.transform.childCount+1)*-10+5,mCamera.localPosition.z);
			}
		}
		
		if(difference<-20) {
			Vector3 futurePos=mCamera.localPosition;
			futurePos.y-=5;
			float mTime=0.1f;
			while(stopCamera==_stopCamera && mTime>0) {
				mCamera.localPosition=Vector3.Lerp(mCamera.localPosition,futurePos,Time.deltaTime*20);
				mTime-=Time.deltaTime;
				yield return null;
			}
			if(stopCamera==_stopCamera) {
				// Snaps to -5, just above the top weapon height of -10. Example: going from -60 to
				// -10 gives a difference of -50, so the camera takes this path.
				mCamera.localPosition=new Vector3(mCamera.localPosition.x,-5,mCamera.localPosition.z);
			}
		}
		
		Vector3 _futurePos=mCamera.localPosition;
		_futurePos.y=yPos;
		float _mTime=3;
		// Lerp with factor deltaTime*10 eases toward yPos for 3 seconds, unless a newer call takes
		// over first.
		while(stopCamera==_stopCamera && _mTime>0) {
			mCamera.localPosition=Vector3.Lerp(mCamera.localPosition,_futurePos,Time.deltaTime*10);
			_mTime-=Time.deltaTime;
			yield return null;
		}
		
		yield return null;
	}
	/// <summary>
	/// Refreshes the time label once a second from the live progress value, so changes made
	/// elsewhere appear, until stopHHMMSS changes.
	/// </summary>
	IEnumerator _ToHHMMSS(int weapon)  {
		++stopHHMMSS;
		if(stopHHMMSS>100) stopHHMMSS=0;
		int _stopHHMMSS=stopHHMMSS;
		int _currentShotGunTime=0;
		timeLabel.enabled=true;
		while(stopHHMMSS==_stopHHMMSS) {
			
			if(weapon==2)
				_currentShotGunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun02;
			
			if(weapon==3)
				_currentShotGunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun03;
			
			
			if(weapon==4)
				_currentShotGunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun04;
			
			if(weapon==5)
				_currentShotGunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun05;
			
			if(weapon==6)
				_currentShotGunTime=GameGlobal.Instance.gameProgress.myProgress.shotgun06;
			
			// Values of 100000 or more, as set by PurchaseCallback, show as owned instead of a
			// time.
			if(_currentShotGunTime>=100000) {
				timeLabel.text=GameGlobal.Instance.mTranslate.Localize("owned");
			}
			else {
				timeLabel.text=ToHHMMSS(_currentShotGunTime);
			}
			yield return new WaitForSeconds(1);
		}
	}
	/// <summary>
	/// Splits seconds into hours, minutes and seconds after the localized prefix: 7200 gives 2H 0M
	/// 0S and 3725 gives 1H 2M 5S.
	/// </summary>
	string ToHHMMSS(int counter) {
		int hours = counter / 3600;
		int minutes = (counter % 3600) / 60;
		int seconds = (counter % 3600) % 60;		
		
		string monogram=string.Empty+hours+"H "+minutes+"M "+seconds+"S";
		return GameGlobal.Instance.mTranslate.Localize("available_during")+" "+monogram;
	}
}
