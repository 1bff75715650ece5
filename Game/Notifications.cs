/*
 * Schedules local notifications. Every 60 seconds, with the first round after 10, it cancels four
 * return reminders and re-sends them 5 seconds later with shuffled localized texts at 30 minutes
 * and at 3, 7 and 20 days. A reward reminder can also be scheduled; its delay is saved to
 * GameProgress, and Update counts its remaining time down.
 */
using UnityEngine;
using System.Collections;

public class Notifications : MonoBehaviour {

	/// <summary>
	/// Seconds until the next reschedule; it starts at 10 so the first round comes soon after
	/// start.
	/// </summary>
	float notifTime = 10;
	float premioNotifTime = -1;

	// Use this for initialization
	void Start () {

	}

	IEnumerator _PremioNotification(int time){
		
		yield return new WaitForSeconds(1f);
		
		CancelNotificaion("premioNotif");
		
		premioNotifTime = time;
		
		// The delay is written to GameProgress and saved through SetData.
		gameObject.GetComponent<GameProgress>().myProgress.premioNotifTime = time;
		gameObject.GetComponent<GameProgress>().SetData();
		
		string premioString = GameGlobal.Instance.mTranslate.Localize("premio_notif");
		
		// A delay of 10 seconds or less is not sent.
		if(premioNotifTime>10){
			SendNotification(premioString,Mathf.RoundToInt(premioNotifTime),"premioNotif");
		}
		
	}

	public void PremioNotification (int time){
		StartCoroutine(_PremioNotification(time));
	}

	// Update is called once per frame
	void Update () {
		
		if(premioNotifTime > 0){
			premioNotifTime -= Time.deltaTime;
		}

		notifTime -= Time.deltaTime;
		if(notifTime <= 0)
		{	
			notifTime = 60;
			
			CancelNotificaion("30min_id");
			CancelNotificaion("3days_id");
			CancelNotificaion("7days_id");
			CancelNotificaion("20days_id");

			StartCoroutine(SetUpNotifications());
		}
	}

	IEnumerator SetUpNotifications(){

		string []mStrings = new string[4];

		mStrings[0] = GameGlobal.Instance.mTranslate.Localize("back01");
		mStrings[1] = GameGlobal.Instance.mTranslate.Localize("back02");
		mStrings[2] = GameGlobal.Instance.mTranslate.Localize("back03");
		mStrings[3] = GameGlobal.Instance.mTranslate.Localize("back04");

		//REANDOMIZAR
		
		ShuffleArray<string>(mStrings);

		yield return new WaitForSeconds(5f);

		// Delays are in seconds: 1800 is 30 minutes and 259200 is 3 days.
		SendNotification(mStrings[0],1800,"30min_id");
		SendNotification(mStrings[1],259200,"3days_id");
		SendNotification(mStrings[2],604800,"7days_id");
		SendNotification(mStrings[3],1728000,"20days_id");
	}

	public void SendNotification(string mText,int mSeconds, string mID){

		// Delays under 10 seconds are dropped without sending.
		if(mSeconds < 10){
			return;
		}

		ELANNotification myNotification = new ELANNotification();
		myNotification.fullClassName = "com.unity3d.player.UnityPlayerActivity";
		myNotification.title = mText;
		myNotification.message = mText;
		myNotification.delay = mSeconds;
		myNotification.IDs = mID;
		myNotification.send();		
	}

	public void CancelNotifications(){
		ELANManager.CancelAllNotifications ();
	}

	public void CancelNotificaion(string mID){


		// Looks for the scheduled entry whose stored id text equals mID and cancels that key; only
		// the first match is cancelled.
		foreach (int key in ELANManager.userInfo.Keys) {
			Debug.Log("Intentando Cancelar notificacion, buscando:  "+ELANManager.userInfo [key]+" "+key);
			string value = ELANManager.userInfo [key];
			if (value.Equals(mID)) {
				Debug.Log("Notificacion Cancelada");
				ELANManager.CancelLocalNotification( key );
				return;
			}
			
		}
		
	}

	public static void ShuffleArray<T>(T[] arr)
	{
		Sector.seedNumber++;
		// Reseeded from the clock on each call, so successive shuffles differ.
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Each slot from the end swaps with a random slot at or before it; for 4 items, i runs 3,
		// 2, 1.
		for (int i = arr.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			r = Mathf.Clamp (r,0,i);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
}
