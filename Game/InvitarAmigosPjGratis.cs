/*
 * When clicked, opens the Facebook app invite dialog through Prime31. When the share dialog
 * reports completion, it unlocks character 9 and raises InAppsManager's PJPurchased for it.
 * EndGameStatistics gets one call before the dialog and another after completion.
 */
using UnityEngine;

using Prime31;


public class InvitarAmigosPjGratis : MonoBehaviour {

	private GameObject popUp;

	void OnEnable()
	{
		
		// Subscribed only while enabled.
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;

	}
	
	void OnDisable()
	{
		
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;

	}


	void OnClick(){
		
		InviteFriends ();
	}
	
	
		
	
	
	void InviteFriends(){

		EndGameStatistics.instance.PreFacebookInvite ();

		FacebookCombo.showAppInviteDialog("https://fb.me/YOUR_APP_LINK_ID", "http://zallania.es/franticshooter/index.html");
	}

	void shareDialogSucceededEvent( string postId )
	{
		Debug.Log( "shareDialogSucceededEvent: " + postId );
		
		// A null ID, or one containing "cancel", is ignored. Only an ID containing "didComplete"
		// unlocks the character.
		if (postId == null)
			return;
		
		if (postId.Contains("cancel") ) {
			
			return;
		}
		
		if (postId.Contains ("didComplete")) {
			
			Utils.logObject( postId );
			
			EndGameStatistics.instance.FacebookInvite ();

			MakeThePurchase (9);
			
			InAppsManager.instance.FirePurchased (9);
		}

	}

	/// <summary>
	/// Same write as InAppsManager.MakeThePurchase: character 9 goes to charaters[8] with the value
	/// 100000.
	/// </summary>
	void MakeThePurchase(int numPJ){
		GameGlobal.Instance.gameProgress.myProgress.currentPJ = numPJ;
		GameGlobal.Instance.gameProgress.myProgress.currentPJ = numPJ;
		GameGlobal.Instance.gameProgress.myProgress.charaters[numPJ-1] = 100000;
		GameGlobal.Instance.gameProgress.SetData();
	}

}
