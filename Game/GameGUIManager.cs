/*
 * Switches the start, in-game and two end-of-game panels to match GameManager's state, then runs
 * the end screen's offers: continuing for coins or by video, free coins, a timed gift, and trying
 * a locked character. Each offer reads or writes the shared progress in
 * GameGlobal.Instance.gameProgress.myProgress; ContinueCoins and TryCharacter save it with
 * SetData. A once-per-second coroutine shows the time left until the next gift, and a generation
 * counter lets a newer run of it stop older ones. The coin reward coroutines show their label
 * first, grant coins half a second later, and then reveal end-screen option 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameGUIManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one returned.
	/// </summary>
	public static GameGUIManager instance{get; private set;}

	

	public enum GuiMode{
		Landscape,
		Portrait,
		Flexible
	}
	
	public GameObject startGame;
	public GameObject inGame;
	public GameObject endGame;
	public GameObject coinsCointuedButton;
	public GameObject videoCointuedButton;
	
	public GameObject endGame02;
	public GameObject endGameLeaderBoard;
	public GameObject[] endGame02_opt;
	
	public GameObject freeCoinsReward;
	public UILabel freeCoinsRewardLabel;
	public UILabel proxRegaloLabel;
	
	//GUI Mode
	public GuiMode mode=GuiMode.Landscape;
	
	private int randomChar;
	public UILabel tryCharLabel;
	public UITexture tryCharTexture;
	public Texture2D[] charTextures;
	
	/// <summary>
	/// Generation counter for the gift-countdown coroutine: each run bumps it and captures the
	/// value, and a run keeps looping only while the field still matches its captured value.
	/// </summary>
	private int stopHHMMSS=0;
	
	public UILabel unPauseLabel;
	
	
	void Awake(){
		instance=this;
	}
	
	// Use this for initialization
	void Start () {
		
		startGame.SetActive(false);
		inGame.SetActive(false);
		endGame.SetActive(false);
		endGame02.SetActive(false);
		
		// Subscribes to later changes, then mirrors the current state once so the right panel
		// shows without waiting for the next change.
		GameManager.instance.gameStateChanged+=OnGameStateChanged;
		OnOrientationChange(DeviceOrientation.Unknown);
		
		if(GameManager.instance.gameState==GameManager.GameState.Start){
			startGame.SetActive(true);
		}
		if(GameManager.instance.gameState==GameManager.GameState.InGame){
			inGame.SetActive(true);
		}

		unPauseLabel.enabled=false;
	}
	
	void OnEnable () {
        //Subscribe our Response to the Event in the OnEnable Method
        Camera.main.GetComponent<AdjustFOV>().OnOrientationChange += OnOrientationChange;
        Camera.main.GetComponent<AdjustFOV>().OnResolutionChange += OnResolutionChange;
		
		// Bumped here and again inside _ToHHMMSS, so a countdown left over from an earlier enable
		// sees a different value and leaves its loop.
		stopHHMMSS++;
		StartCoroutine(_ToHHMMSS() );
    }
 
    void OnDisable() {
        // The main camera may be gone already when the scenes are unloaded.
        if (Camera.main) {
            Camera.main.GetComponent<AdjustFOV>().OnOrientationChange -= OnOrientationChange;
            Camera.main.GetComponent<AdjustFOV>().OnResolutionChange -= OnResolutionChange;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator _ToHHMMSS(){

		stopHHMMSS++;
		// Wraps from 101 back to 0; only equality with the captured value matters, so the wrap
		// does not disturb the check.
		if(stopHHMMSS>100){
			stopHHMMSS=0;
		}
		int _stopHHMMSS=stopHHMMSS;
		
		proxRegaloLabel.enabled=true;
		while(stopHHMMSS==_stopHHMMSS){
			// The float timer is rounded to whole seconds; once it reaches 0 or below, ToHHMMSS
			// returns an empty string, which blanks the label.
			proxRegaloLabel.text=ToHHMMSS(Mathf.RoundToInt( GameGlobal.Instance.gameProgress.myProgress.premioNotifTime ));
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Formats whole seconds after the localized next_gift text. For example, 3725 gives 1H 2M 5S,
	/// because 3725/3600 = 1, 125/60 = 2 and 125%60 = 5. Zero or negative input gives an empty
	/// string.
	/// </summary>
	string ToHHMMSS(int counter){
		if(counter<=0){
			return string.Empty;
		}
       int _s =counter;
        int _horas = _s / 3600;
        int _mins = _s%3600 / 60;
        int _segs = _s%3600%60;
		string _final=string.Empty + _horas + "H " + _mins  + "M " + _segs +"S" ;
		string _sentence=GameGlobal.Instance.mTranslate.Localize("next_gift");
		return ( _sentence +" " +_final);
    }
	
	/// <summary>
	/// Hides all four panels first, so at most one of them ends up visible for the new state.
	/// </summary>
	void OnGameStateChanged(GameManager.GameState mState){
		
		startGame.SetActive(false);
		inGame.SetActive(false);
		endGame.SetActive(false);
		endGame02.SetActive(false);
		
		if(mState==GameManager.GameState.Start){
			startGame.SetActive(true);
		}
		if(mState==GameManager.GameState.InGame){
			inGame.SetActive(true);
		}
		// Before the final screen, requests an ad and shows each continue button only if its flag
		// is still false; ContinueCoins and ContinueVideo set those flags.
		if(mState==GameManager.GameState.PreEndGame){
			AdMobCaller.RequestAd();
			endGame.SetActive(true);
			if(GameManager.instance.coinContinued==false){
				coinsCointuedButton.SetActive(true);
			}else{
				coinsCointuedButton.SetActive(false);
			}
			if(GameManager.instance.videoContinued==false){
				videoCointuedButton.SetActive(true);
			}else{
				videoCointuedButton.SetActive(false);
			}
		}
		if(mState==GameManager.GameState.EndGame){
			// Ads are shown only while the progress records no in-app purchase.
			if(GameGlobal.Instance.gameProgress.myProgress.userMadeINAPP==false){
				AdMobCaller.ShowAd();
			}
			ShowEndGame02();
		}
	}
	
	public void CloseLeaderBoards(){
		ShowEndGame02();
	}
	
	public void ContinueCoins(){
		// The cost scales with weapon level: at level 3 a continue needs and costs 30 coins.
		// Without enough coins, nothing happens.
		if(GameGlobal.Instance.gameProgress.myProgress.totalCoins>=GameManager.instance.weaponLevel*10){
			
			// Sets the flag that OnGameStateChanged reads at PreEndGame to decide whether this
			// button is offered.
			GameManager.instance.coinContinued=true;
			GameManager.instance.ReStartGame();
			// Subtracting through the totalCoins property also reports the new total to
			// GameManager, and SetData then saves it.
			GameGlobal.Instance.gameProgress.myProgress.totalCoins-=GameManager.instance.weaponLevel*10;
			GameGlobal.Instance.gameProgress.SetData();
		}
		
	}
	
	/// <summary>
	/// Marks the video continue as used before asking the ExtraLifeVideoReward on this object to
	/// show its ad.
	/// </summary>
	public void ContinueVideo(){
		GameGlobal.Instance.global.video_continue=1;
		GameManager.instance.videoContinued=true;
		GetComponent<ExtraLifeVideoReward>().ShowRewardedAd();
	}
	
	public void ShowEndGame02(){
		startGame.SetActive(false);
		inGame.SetActive(false);
		endGame.SetActive(false);
		endGame02.SetActive(true);
		freeCoinsReward.SetActive(false);
		
		foreach(GameObject _go in endGame02_opt){
			_go.SetActive(false);
		}
		
		// Random.Range with ints excludes the upper bound, so this yields -1 to Length-1. The
		// clamp turns -1 into 0, which gives option 0 two chances in Length+1; with 6 options,
		// that is 2 in 7.
		int _randomShow=Random.Range(-1,endGame02_opt.Length);
		_randomShow=Mathf.Clamp(_randomShow,0,endGame02_opt.Length-1);
		
		// Once the gift timer has run out, index 5 is forced, so endGame02_opt needs at least six
		// entries. The next check turns a random 5 into 0 while the timer is still running.
		if(GameGlobal.Instance.gameProgress.myProgress.premioNotifTime<=0){
			_randomShow=5;
		}
		if(_randomShow==5 && GameGlobal.Instance.gameProgress.myProgress.premioNotifTime>0){
			_randomShow=0;
		}
		// Option 3 is offered at random only to players holding at least 500 coins.
		if(_randomShow==3 && GameGlobal.Instance.gameProgress.myProgress.totalCoins<500){
			_randomShow=0;
		}
		// Option 1 is only shown while some character is locked.
		if(_randomShow==1 && System.Array.IndexOf(GameGlobal.Instance.gameProgress.myProgress.charaters,0)<0){
			_randomShow=0;
		}
		
		
		endGame02_opt[_randomShow].SetActive(true);
		
		// Option 1 needs a picked character, both for its texture and for TryCharacter.
		if(_randomShow==1){
			RandomCharacter();
		}
	}
	
	public void NoContinue(){
		GameManager.instance.EndGame();
	}
	
	/// <summary>
	/// Restarts by reloading the active scene by name.
	/// </summary>
	public void ResetGame(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	
	public void FreeCoins(){
		this.GetComponent<FreeCoinsVideoReward>().ShowRewardedAd();

	}
	
	public void EndFreeCoins(){
		foreach(GameObject _go in endGame02_opt){
			_go.SetActive(false);
		}
		StartCoroutine(_EndFreeCoins());
	}

	/// <summary>
	/// The label appears at once, and the 300 coins are added half a second later through the
	/// totalCoins setter. Saving is left to a later SetData, such as the one on app pause.
	/// </summary>
	IEnumerator _EndFreeCoins(){

		freeCoinsReward.SetActive(true);
		freeCoinsRewardLabel.text="+300c";
		yield return new WaitForSeconds(0.5f);
		GameGlobal.Instance.gameProgress.myProgress.totalCoins+=300;
		endGame02_opt[3].SetActive(true);
	}

	public void FBLoginReward(){
		StartCoroutine(_FBLoginReward());
	}

	IEnumerator _FBLoginReward(){
		freeCoinsReward.SetActive(true);
		freeCoinsRewardLabel.text="Connected";
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Clears every end-screen option, leaving none visible.
	/// </summary>
	public void EndFreeCoinsFail(){
		foreach(GameObject _go in endGame02_opt){
			_go.SetActive(false);
		}
	}
	
	/// <summary>
	/// Draws random indices until one has zero time left. randomChar keeps the 0-based array index.
	/// </summary>
	void RandomCharacter(){
		bool _random=false;
		randomChar=-1;
		// Repeats until it finds a character with no remaining time; ShowEndGame02 calls it only
		// while one is locked.
		while(!_random){
			randomChar= Random.Range(0 , GameGlobal.Instance.gameProgress.totalCharacters);
			randomChar=Mathf.Clamp(randomChar , 0 , GameGlobal.Instance.gameProgress.totalCharacters-1);
			if(GameGlobal.Instance.gameProgress.myProgress.charaters[randomChar]==0){
				_random=true;
				break;
			}
		}
		
		// charTextures uses the same indexing, so it needs one texture per character slot.
		tryCharTexture.mainTexture=charTextures[randomChar];
	}
	
	public void TryCharacter(){
		
		//Métrica
		EndGameStatistics.instance.Buttons("TryCharacter");
		
		// currentPJ is 1-based; GameProgress compares it with index+1, so slot randomChar is
		// character randomChar+1.
		GameGlobal.Instance.gameProgress.myProgress.currentPJ=randomChar+1;
		// Grants 600 seconds of use. GameProgress subtracts one each second and switches back to
		// character 1 once fewer than 3 remain.
		GameGlobal.Instance.gameProgress.myProgress.charaters[randomChar]=600;
		GameGlobal.Instance.gameProgress.SetData();
		ViewPresenterManageScreens _manageScreens=ViewPresenterManageScreens.instance;
		_manageScreens.ShowScreen(ScreenMainType.SELECT_CHARACTER,false);
		// Centers the character picker on the granted character once the screen transition raises
		// opaqueFinished.
		_manageScreens.opaqueFinished+= (object _sender, System.EventArgs _args)=>{
			Debug.Log("opaqueFinished");
			PJGUIManager.instance.ForceCenter(randomChar+1 , 0.1f,false);
			return ;
		};
	}
	
	/// <summary>
	/// Each claimed gift schedules the next one further out and pays less: gifts 1, 2, 3 and 4 or
	/// more call PremioNotification with 600, 1800, 7200 and 14400 and pay 500, 300, 200 and 100
	/// coins.
	/// </summary>
	public void RegaloButton(){
		
		GameGlobal.Instance.gameProgress.myProgress.numRegalos++;
		
		//Métricas
		EndGameStatistics.instance.Regalo(string.Empty+GameGlobal.Instance.gameProgress.myProgress.numRegalos);
		
		int _numRegalos=GameGlobal.Instance.gameProgress.myProgress.numRegalos;
		if(_numRegalos==1){
			GameGlobal.Instance.mNotifications.PremioNotification(600);
		}
		if(_numRegalos==2){
			GameGlobal.Instance.mNotifications.PremioNotification(1800);
		}
		if(_numRegalos==3){
			GameGlobal.Instance.mNotifications.PremioNotification(7200);
		}
		if(_numRegalos>=4){
			GameGlobal.Instance.mNotifications.PremioNotification(14400);
		}
		
		foreach(GameObject _go in endGame02_opt){
			_go.SetActive(false);
		}
		
		StartCoroutine(_RegaloButton(_numRegalos));
	}
	
	/// <summary>
	/// Shows the amount first, adds the matching coins half a second later, then brings back option
	/// 3.
	/// </summary>
	IEnumerator _RegaloButton(int _numRegalos){
		
		freeCoinsReward.SetActive(true);
		if(_numRegalos==1){
			freeCoinsRewardLabel.text="+500c";
		}
		if(_numRegalos==2){
			freeCoinsRewardLabel.text="+300c";
		}
		if(_numRegalos==3){
			freeCoinsRewardLabel.text="+200c";
		}
		if(_numRegalos>=4){
			freeCoinsRewardLabel.text="+100c";
		}
		yield return new WaitForSeconds(0.5f);
		
		if(_numRegalos==1){
			GameGlobal.Instance.gameProgress.myProgress.totalCoins+=500;
		}
		if(_numRegalos==2){
			GameGlobal.Instance.gameProgress.myProgress.totalCoins+=300;
		}
		if(_numRegalos==3){
			GameGlobal.Instance.gameProgress.myProgress.totalCoins+=200;
		}
		if(_numRegalos>=4){
			GameGlobal.Instance.gameProgress.myProgress.totalCoins+=100;
		}
		
		endGame02_opt[3].SetActive(true);
	}
	
	public void UnPauseGame(){
		unPauseLabel.enabled=true;
		unPauseLabel.text="3";
		StartCoroutine(_UnPauseGame());
	}
	
	/// <summary>
	/// Counts 3, 2, 1 over three seconds of unscaled time, so the countdown advances even while
	/// Time.timeScale is 0, then restores normal time speed.
	/// </summary>
	IEnumerator _UnPauseGame(){
		float mTime=3;
		while(mTime>2){
			mTime-=Time.unscaledDeltaTime;
			unPauseLabel.text="3";
			yield return null;
		}
		while(mTime>1){
			mTime-=Time.unscaledDeltaTime;
			unPauseLabel.text="2";
			yield return null;
		}
		while(mTime>0){
			mTime-=Time.unscaledDeltaTime;
			unPauseLabel.text="1";
			yield return null;
		}
		Time.timeScale=1;
		unPauseLabel.enabled=false;
	}
	
	#region Screen Change
	//Example Response to and Event
    void OnResolutionChange(Vector2 resolution) {
        Debug.Log("Resolution Changed");
        // Resolution changes reuse the orientation handler, which has an empty body; Start also
        // calls it with Unknown.
        OnOrientationChange(DeviceOrientation.Unknown);
    }
 
    //Example Response to an Event. Orientation Param is not used in this sample
    void OnOrientationChange(DeviceOrientation orientation) {
    }
	#endregion
}
