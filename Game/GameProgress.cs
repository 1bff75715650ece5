/*
 * Holds the player's progress and keeps its timed unlocks counting down. On Awake it loads
 * progress JSON from PlayerPrefs, or builds defaults, then starts a coroutine that each second
 * subtracts one from shotguns 2 to 5, timed characters and the gift timer. When a timer nears
 * zero, the player falls back to shotgun 1 or character 1. Saving stamps the current time; loading
 * subtracts the seconds elapsed since that stamp in one step through UpdateTime. Progress is saved
 * on pause and reloaded on resume, so time spent in the background is also deducted.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;


public class GameProgress : MonoBehaviour {
	
	public DTOGameProgress myProgress;
	
	[HideInInspector]
	public bool dataLoaded=false;
	
	public float acumulatedSeconds;
	public float last_acumulatedSeconds;
	
	public int totalCharacters=0;
	
	public int useJoystick=0;
	
	public event Action<float> TimeIsReady;
	
	public void FakeInit(){
		
	}
	
	void Awake(){
		// Set before loading, so CreateDefaultDTO and FixCharacters size the character array to
		// 15.
		totalCharacters=15;
		
		if(PlayerPrefs.HasKey("useJoystick")){
			useJoystick=PlayerPrefs.GetInt("useJoystick");
		}else{
			PlayerPrefs.SetInt("useJoystick",0);
			useJoystick=0;
		}
		
		if(PlayerPrefs.HasKey("progress")){
			GetData();
		}else{
			CreateDefaultDTO();
		}
		StartCoroutine(mUpdate());
	}
	
	public void CreateDefaultDTO(){
		myProgress.charaters=new int[totalCharacters] ;
		// Only character 0 starts unlocked. Both countdowns skip values of 100000 or more, so it
		// never expires; other entries hold seconds left, clamped to 0 to 7200.
		myProgress.charaters[0]=100000;
	
		myProgress.lastTime=string.Empty;
		myProgress.currentShotgun=1;
		
		acumulatedSeconds=0;
		last_acumulatedSeconds=acumulatedSeconds;
		myProgress.tutorialDone=0;
		
		myProgress.userMadeINAPP=false;
		
		dataLoaded=true;
		
		if(TimeIsReady!=null)TimeIsReady(acumulatedSeconds);
	}
	
	void OnApplicationPause(bool pauseStatus){
		
		if(pauseStatus==true){
			SetData();
		}else{
			// Reloading on resume replays the saved timestamp and deducts the paused time.
			// dataLoaded blocks this until a first load or default has run.
			if(dataLoaded && PlayerPrefs.HasKey("progress")){
				GetData();
			}
		}
	
		
	}
	
	//Save
	public void SetData(){
	
		SaveTime();
		
		SetDataPlayerPref();
		
		
	}

	
	//Load 
	public void GetData(){
		
		GetDataPlayerPref();
		
		FixCharacters();
		
		
		RecoverTime();
		
	}
	
	/// <summary>
	/// Pads arrays saved with fewer characters up to totalCharacters, filling new slots with 0
	/// (locked); longer arrays are left as they are. For example, a saved array of 12 keeps its 12
	/// values and gains three zeros.
	/// </summary>
	void FixCharacters(){
		if(myProgress.charaters.Length<totalCharacters){
			int[] _chars=new int[totalCharacters];
			for(int i=0;i<totalCharacters;i++){
				_chars[i]=0;
			}
			
			for(int i=0;i<myProgress.charaters.Length;i++){
				_chars[i]=myProgress.charaters[i];
			}
			
			myProgress.charaters=new int[totalCharacters];
			for(int i=0;i<_chars.Length;i++){
				myProgress.charaters[i]=_chars[i];
			}
			
		}
		
		// videoSession is reset to 0 on every load.
		myProgress.videoSession=0;
	}
	
	//Save Method 01 (Preferred) 
	public void SetDataPlayerPref(){
		
		string _s;
	    
        _s = JsonUtility.ToJson(myProgress);
		
		PlayerPrefs.SetString("progress", _s);
		
	}
	
	//Load Method 01 (Preferred) 
	public void GetDataPlayerPref(){
		
		string _serialized= PlayerPrefs.GetString("progress");

		myProgress = JsonUtility.FromJson<DTOGameProgress>(_serialized);
        dataLoaded=true;
		
	}
	
	//Save Method 02 
	public void SetDataToFile(){
		string destination = Application.persistentDataPath + "/exampleFile.txt";
		
		File.WriteAllText(destination, JsonUtility.ToJson(myProgress));
	}
	
	//Load Method 02
	public void GetDataToFile(){
		string destination = Application.persistentDataPath + "/exampleFile.txt";
       	myProgress = JsonUtility.FromJson<DTOGameProgress>(File.ReadAllText(destination));
        dataLoaded=true;
	}
	
	void RecoverTime(){
		
		if(!string.IsNullOrEmpty(myProgress.lastTime)){
				
			DateTime _oldTime= new DateTime();
		
			// Parses the "R" format text that SaveTime wrote.
			_oldTime=DateTime.ParseExact(myProgress.lastTime, "R" , null);
			
			DateTime _actualTime=DateTime.Now;
			
			TimeSpan _ts = _actualTime.Subtract( _oldTime );
			acumulatedSeconds=Convert.ToSingle(_ts.TotalSeconds) ;
			 
			 if(TimeIsReady!=null)TimeIsReady(acumulatedSeconds);
			
			// Deducts the whole gap at once; for example, a save made 90 seconds ago takes a
			// character with 100 seconds left down to 10.
			UpdateTime(acumulatedSeconds);
			
			// The span just applied is kept in last_acumulatedSeconds, and acumulatedSeconds
			// returns to 0.
			last_acumulatedSeconds=acumulatedSeconds;
			acumulatedSeconds=0;
			
		}else{
			
			last_acumulatedSeconds=0;
			acumulatedSeconds=0;
			
			if(TimeIsReady!=null)TimeIsReady(acumulatedSeconds);
			UpdateTime(acumulatedSeconds);
			
		}
		
	}
	
	void SaveTime(){
		DateTime _time= DateTime.Now;
		myProgress.lastTime=_time.ToString("R");
		
	}

	
	/// <summary>
	/// Ticks once per second while data is loaded. Unlike UpdateTime, it does not reschedule the
	/// gift notification.
	/// </summary>
	IEnumerator mUpdate(){
		
		while(true){
			if(dataLoaded){
				myProgress.shotgun02-=1;
				myProgress.shotgun03-=1;
				myProgress.shotgun04-=1;
				myProgress.shotgun05-=1;
				
				myProgress.shotgun02=Mathf.Clamp(myProgress.shotgun02,0,7200);
				myProgress.shotgun03=Mathf.Clamp(myProgress.shotgun03,0,7200);
				myProgress.shotgun04=Mathf.Clamp(myProgress.shotgun04,0,7200);
				myProgress.shotgun05=Mathf.Clamp(myProgress.shotgun05,0,7200);
				
				//Change to Shotgun 1 if one of others expired
				if( myProgress.currentShotgun==2 && myProgress.shotgun02<3 ){
					myProgress.currentShotgun=1;
				}
				if( myProgress.currentShotgun==3 && myProgress.shotgun03<3 ){
					myProgress.currentShotgun=1;
				}
				if( myProgress.currentShotgun==4 && myProgress.shotgun04<3 ){
					myProgress.currentShotgun=1;
				}
				if( myProgress.currentShotgun==5 && myProgress.shotgun05<3 ){
					myProgress.currentShotgun=1;
				}
				
				//Character minus one second
				for(int i=0;i<totalCharacters;i++){
					if(myProgress.charaters[i]<100000){
						myProgress.charaters[i]-=1;
						myProgress.charaters[i]=Mathf.Clamp(myProgress.charaters[i],0,7200);
					
						//Change Character if this expired
						if( myProgress.currentPJ==i+1 && myProgress.charaters[i]<3 ){
							myProgress.currentPJ=1;
						}
					}
				}
				
				myProgress.premioNotifTime-=1;
				// The floor is -1 rather than 0, so an expired gift timer reads as not positive,
				// which GameGUIManager checks.
				myProgress.premioNotifTime=Mathf.Clamp(myProgress.premioNotifTime,-1.0f,720000);
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Applies a whole elapsed span with the same rules as the per-second tick, rounded to whole
	/// seconds; 90.4 seconds removes 90 from each timer.
	/// </summary>
	void UpdateTime(float _acumulatedSeconds){
		
		myProgress.shotgun02-=Mathf.RoundToInt(_acumulatedSeconds);
		myProgress.shotgun03-=Mathf.RoundToInt(_acumulatedSeconds);
		myProgress.shotgun04-=Mathf.RoundToInt(_acumulatedSeconds);
		myProgress.shotgun05-=Mathf.RoundToInt(_acumulatedSeconds);
		
		myProgress.shotgun02=Mathf.Clamp(myProgress.shotgun02,0,7200);
		myProgress.shotgun03=Mathf.Clamp(myProgress.shotgun03,0,7200);
		myProgress.shotgun04=Mathf.Clamp(myProgress.shotgun04,0,7200);
		myProgress.shotgun05=Mathf.Clamp(myProgress.shotgun05,0,7200);
		
		//Change to Shotgun 1 if one of others expired
		if( myProgress.currentShotgun==2 && myProgress.shotgun02<3 ){
			myProgress.currentShotgun=1;
		}
		if( myProgress.currentShotgun==3 && myProgress.shotgun03<3 ){
			myProgress.currentShotgun=1;
		}
		if( myProgress.currentShotgun==4 && myProgress.shotgun04<3 ){
			myProgress.currentShotgun=1;
		}
		if( myProgress.currentShotgun==5 && myProgress.shotgun05<3 ){
			myProgress.currentShotgun=1;
		}
		
		//Character minus elapsed seconds
		for(int i=0;i<totalCharacters;i++){
			if(myProgress.charaters[i]<100000){
				myProgress.charaters[i]-=Mathf.RoundToInt(_acumulatedSeconds);
				myProgress.charaters[i]=Mathf.Clamp(myProgress.charaters[i],0,7200);
			
				//Change Character if this expired
				if( myProgress.currentPJ==i+1 && myProgress.charaters[i]<3 ){
					myProgress.currentPJ=1;
				}
			}
		}
		myProgress.premioNotifTime-=Mathf.RoundToInt(_acumulatedSeconds);
		myProgress.premioNotifTime=Mathf.Clamp(myProgress.premioNotifTime,-1.0f,720000);
		// Reschedules the gift notification from the time left after the deduction; an expired
		// timer passes -1.
		gameObject.GetComponent<Notifications>().PremioNotification(Mathf.RoundToInt(myProgress.premioNotifTime));
	}
	
	
}
