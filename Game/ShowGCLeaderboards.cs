/*
 * Opens the Play Games leaderboards, on click or when called, but only if the player is signed in.
 */
using UnityEngine;
using Prime31;

public class ShowGCLeaderboards : MonoBehaviour {


	protected virtual void OnClick(){
		ShowLeaderboards();
	}
	public void ShowLeaderboards()
	{
		if( PlayGameServices.isSignedIn() )
		{
			PlayGameServices.showLeaderboards();
		}
	}
}
