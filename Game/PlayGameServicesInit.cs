/*
 * Keeps its object alive across scene loads. At Start it turns on Prime31 Play Games Services
 * debug logging and starts sign-in. It then logs the authentication and score-submission results
 * that GPGManager raises as events.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;


public class PlayGameServicesInit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start()
	{
		Prime31.PlayGameServices.enableDebugLog( true );
		Prime31.PlayGameServices.authenticate();
	}


	/// <summary>
	/// Handlers are added on enable and removed on disable, so a disabled or destroyed object is
	/// not left attached to the static GPGManager events.
	/// </summary>
	void OnEnable()
		{
			// listen for events
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;

			// Score Loop
			GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		}


	void OnDisable()
		{
			// remove all event handlers
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent -= authenticationFailedEvent;

			// Score Loop
			GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		}


		void authenticationSucceededEvent( string param )
		{
			Debug.Log( "authenticationSucceededEvent: " + param );
		}
		
		
		void authenticationFailedEvent( string error )
		{
			Debug.Log( "authenticationFailedEvent: " + error );
		}


		void submitScoreFailedEvent( string leaderboardId, string error )
		{
			Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
		}


		/// <summary>
		/// Logs the whole report dictionary through the Prime31 helper, not just a fixed message.
		/// </summary>
		void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
		{
			Debug.Log( "submitScoreSucceededEvent" );
			Prime31.Utils.logObject( scoreReport );
		}

}
