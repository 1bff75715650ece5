/*
 * Builds a ranked list of players and scores from a Google Play Games leaderboard and from
 * Facebook app scores, and hands it to listeners through FriendsAvailale. OnEnable subscribes to
 * the Prime31 callbacks. After one second it checks Facebook permissions and runs GetScores, which
 * first publishes a single local entry from the saved best score and then requests remote scores.
 * Results arrive later in loadScoresSucceededEvent and OnScoresComplete; these fill myFriends and
 * myFBFriends, may raise the saved maxPoints, and start avatar downloads. Each update ends in
 * ShowFriends, which merges the lists, sorts them by points from highest to lowest and raises the
 * event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Prime31;

public class GetLeaderboardsFriends : MonoBehaviour {

    /// <summary>
    /// Set in Awake; FacebookLogOut writes its flags through this reference.
    /// </summary>
    public static GetLeaderboardsFriends instance { get; private set; }

    private string ios_leaderboard_global = "com.melvifen.franticshooter.global";
    /// <summary>
    /// Leaderboard id passed to loadScoresForLeaderboard in GetAndroidScores.
    /// </summary>
    private string andoid_leaderboard_global = "YOUR_LEADERBOARD_ID_GLOBAL";

    /// <summary>
    /// The event carries the sorted list plus one entry for the local player: meFB when the merged
    /// list is sent, me otherwise.
    /// </summary>
    public event System.Action<CustomFriend[], CustomFriend> FriendsAvailale;

    /// <summary>
    /// Photo used for the one-entry local list that GetScores builds.
    /// </summary>
    public Texture2D mePhoto;
	public CustomFriend[] myFriends;
	public CustomFriend[] myFBFriends;
	public CustomFriend me;
	public CustomFriend meFB;
	/// <summary>
	/// fbRead follows the "email" permission and fbWrite follows "publish_actions".
	/// </summary>
	public bool fbRead;
	public bool fbWrite;
	
	/// <summary>
	/// This is a struct, so a copy taken out of an array is separate from the array. That is why
	/// updates are written through myFriends[i] and myFBFriends[i].
	/// </summary>
	public struct CustomFriend
	{
		public string name;
		public string genericID;
		public long points;
		public Texture2D photo;
        public string genericURL;
	}

	/// <summary>
	/// Used to build the Graph path "/&lt;app id&gt;/scores" in GetFBScores.
	/// </summary>
	public const string FB_APP_ID = "YOUR_FACEBOOK_APP_ID";

    void Awake()
    {
        instance = this;
    }

	/// <summary>
	/// Each += here is matched by a -= in OnDisable, so enabling the object again does not add
	/// duplicate handlers.
	/// </summary>
	void OnEnable()
    {		
		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
		GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;

        StartCoroutine(_OnEnable());
	} 

	void OnDisable()
	{		
		GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
	} 
	
	IEnumerator _OnEnable()
	{		
        yield return new WaitForSeconds(1);
        Prime31.Facebook.instance.getSessionPermissionsOnServer(facebookRealPermissions_completionHandler);

        GetScores();
    }

    /// <summary>
    /// show is true when either Google Play Games is signed in or the Facebook session is valid.
    /// The placeholder list and the Facebook request happen either way, and only the platform score
    /// requests depend on show.
    /// </summary>
    public void GetScores()
    {
		bool show = false;
		
		if (PlayGameServices.isSignedIn())
		{
			show = true;
		}
		if (FacebookCombo.isSessionValid())
		{			
			show = true;
		}
		
		// "-1" is the placeholder id. __ShowFriends skips game-service entries whose id matches
		// me.genericID.
		me.genericID = "-1";
        me.name = "Me";
        me.points = GameGlobal.Instance.gameProgress.myProgress.maxPoints;
		
		myFriends = new CustomFriend[1];
		myFriends[0].genericID = me.genericID;
		myFriends[0].name = me.name;
		myFriends[0].points = me.points;
		myFriends[0].photo = mePhoto;
		ShowFriends();
		
		GetFBScores();
		
		if (!show) return;

        {
            GetAndroidScores();
        }

        {
            GetIOSScores();
        }        
    }

    public void GetIOSScores()
    {
        
    }

    public void GetAndroidScores()
    {
        if (PlayGameServices.isSignedIn())
        {
            // Replaces the placeholder identity with the signed-in player, so
            // loadScoresSucceededEvent can recognise the local player by id.
            var player = PlayGameServices.getLocalPlayerInfo();
            me.genericID = player.playerId;
            me.name = player.name;
            me.points = GameGlobal.Instance.gameProgress.myProgress.maxPoints;

            PlayGameServices.loadScoresForLeaderboard(andoid_leaderboard_global, GPGLeaderboardTimeScope.AllTime, true, false);
        }
    }

    public void GetFBScores()
    {
        if (FacebookCombo.isSessionValid())
        {            
			// On an error the callback does nothing. On success it records the Facebook id and
			// name, then requests the app's scores.
			Prime31.Facebook.instance.getMe( ( string error, FacebookMeResult result ) =>
			{
				if( error != null )
				{					
					return;
				}
				else
				{
					meFB.genericID = result.id;
					meFB.name = result.username;
					
					string graphPath ="/"+FB_APP_ID+"/scores";
					Prime31.Facebook.instance.graphRequest(graphPath, OnScoresComplete);
				}
			});
        }
    }

    /// <summary>
    /// Handshake between LoadImages and profileImageLoadedAtPathEvent. LoadImages sets it to a
    /// friend's id and waits, and the event puts it back to "-1". This keeps only one profile image
    /// request open at a time.
    /// </summary>
    private string loadImagesID = "-1";

    void loadScoresFailedEvent(string leaderboardId, string error)
    {        
    }

    private void profileImageLoadedAtPathEvent(string path)
    {
        StartCoroutine(ApplyTexture("file://" + path, loadImagesID));
        loadImagesID = "-1";
    }

    /// <summary>
    /// The list is rebuilt from scratch when none exists or the new score list is longer. Otherwise
    /// only points are updated, matched by id. For example, the one-entry placeholder plus 5 scores
    /// gives a rebuilt list of 5, and a later batch of 5 updates those entries in place.
    /// </summary>
    void loadScoresSucceededEvent(List<GPGScore> scores)
    {
        if (myFriends == null || myFriends.Length < scores.Count)
        {
            myFriends = new CustomFriend[scores.Count];

            
            int co = 0;
            foreach (GPGScore gps in scores)
            {
                if (gps.playerId == me.genericID)
                {
                    me.genericID = gps.playerId;
                    me.name = gps.displayName;

                    // The saved best is raised to the leaderboard value; Convert.ToInt32 throws if
                    // that value exceeds the int range.
                    if (gps.value > GameGlobal.Instance.gameProgress.myProgress.maxPoints)
                        GameGlobal.Instance.gameProgress.myProgress.maxPoints = Convert.ToInt32(gps.value);

                    me.points = gps.value;
                    me.genericURL = gps.avatarUrl;
                }

                myFriends[co].genericID = gps.playerId;
                myFriends[co].name = gps.displayName;
                myFriends[co].points = gps.value;
                myFriends[co].genericURL = gps.avatarUrl;
                co++;
            }
            StartCoroutine(LoadImages());
        }
        else
        {
            foreach (GPGScore gps in scores)
            {
                // Ids are compared ignoring case, and only the first matching entry is updated.
                for (int i = 0; i < myFriends.Length; i++)
                {
                    if (myFriends[i].genericID.Equals(gps.playerId, StringComparison.OrdinalIgnoreCase))
                    {
                        myFriends[i].points = gps.value;
                        break;
                    }
                }

                if (gps.playerId.Equals(me.genericID, StringComparison.OrdinalIgnoreCase))
                {
                    me.points = gps.value;
                }
            }
        }
        ShowFriends();
    }

    /// <summary>
    /// Requests the profile images one at a time, checking every frame whether the handshake id has
    /// returned to "-1".
    /// </summary>
    IEnumerator LoadImages()
    {
        foreach (CustomFriend _friend in myFriends)
        {
            loadImagesID = _friend.genericID;
            PlayGameServices.loadProfileImageForUri(_friend.genericURL);

            while(!loadImagesID.Equals("-1"))
            {
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Waits for the file to load and then gives the texture to the entry with that id. If no entry
    /// matches, the texture is dropped.
    /// </summary>
    IEnumerator ApplyTexture(string Url, string playerID)
    {
        WWW mywww = new WWW(Url);
        yield return mywww;

        for (int i = 0; i < myFriends.Length; i++)
        {
            if (myFriends[i].genericID.Equals(playerID, StringComparison.OrdinalIgnoreCase))
            {
                myFriends[i].photo = mywww.texture;   
                ShowFriends();
                break;
            }
        }
    }
    /// <summary>
    /// With myFBFriends cleared, ShowFriends falls back to the game-service list alone.
    /// </summary>
    public void FacebookLogOut()
    {
        instance.fbRead = false;
        instance.fbWrite = false;
        myFBFriends = null;
		ShowFriends();
    }

	/// <summary>
	/// Only this method sets fbRead and fbWrite to true without first clearing them. Facebook
	/// scores are fetched here only when the session has both "email" and "publish_actions".
	/// </summary>
	void sessionOpenedEvent()
    {
        Prime31.Facebook.instance.getSessionPermissionsOnServer(facebookRealPermissions_completionHandler);

		bool permissionsOk=false;
		bool permissions2Ok=false;
		List<object> permissions = FacebookCombo.getSessionPermissions();
		foreach(object permission in permissions) 
		{
			Debug.Log ("GetLeaderbardsFriends "+permission);
			if (permission.Equals("email")) {permissionsOk=true;}
			if (permission.Equals("publish_actions")) {permissions2Ok=true;}
			
			if (permission.Equals("email")) {fbRead=true;}
			if (permission.Equals("publish_actions")) {fbWrite=true;}
		}
		if (permissionsOk && permissions2Ok)
		{
			ShowFriends();
            GetFBScores();
		}		
	}

    /// <summary>
    /// Both flags start false and are set only from the server's list; on an error they stay false.
    /// </summary>
    void facebookRealPermissions_completionHandler( string error, List<string> permissions )
	{
		fbRead = false;
		fbWrite = false;
		if( error == null )
		{
			foreach( var permission in permissions )
			{
				if (permission.Equals("email")) {fbRead=true;}
				if (permission.Equals("publish_actions")) {fbWrite=true;}
			}
		}
		ShowFriends();
	}

	public void ShowFriends()
	{
		__ShowFriends(myFBFriends, myFriends);
	}

	/// <summary>
	/// The merged branch runs only when both lists exist; otherwise the game-service list is sorted
	/// and sent with me.
	/// </summary>
	public void __ShowFriends(CustomFriend[] _myFBFriends, CustomFriend[] _myFriends)
	{
		Debug.Log ("show Friends ");
		if (_myFBFriends!=null)
		{
			Debug.Log ("_myFBFriends "+_myFBFriends.Length);
		}
		if (_myFriends!=null)
		{
			Debug.Log ("myFriends "+_myFriends.Length);
		}

		if (_myFBFriends!=null && myFriends!=null)
		{
			// Sized for both lists together; the local player's game-service entry is skipped, and
			// the array is cut to the entries added.
			CustomFriend[] addElements = new CustomFriend[_myFBFriends.Length+_myFriends.Length];
			
			int co=0;
			foreach (CustomFriend cf in _myFriends) 
			{
				if (cf.genericID.Equals(me.genericID,StringComparison.OrdinalIgnoreCase)) continue;
				if (co<addElements.Length) addElements[co++] = cf;
			}
			
			// The merged array is a copy, so sorting it leaves myFBFriends in its original order,
			// which LoadFBAvatar's indexes depend on.
			foreach (CustomFriend cf in myFBFriends) 
			{
				if (co<addElements.Length) addElements[co++] = cf;
			}
			Array.Resize(ref addElements, co);
			
			Array.Sort<CustomFriend>
			(           
				addElements,                
				delegate(CustomFriend friend1, CustomFriend friend2)
				{                    
					// The comparison swaps the arguments to sort in descending order; for example,
					// points 300, 500, 100 become 500, 300, 100.
					return friend2.points.CompareTo(friend1.points);
				}
			);

            if (FriendsAvailale != null)
                FriendsAvailale(addElements, meFB);
            return;
        }
		else
		{
			if (_myFriends!=null && _myFriends.Length>0)
			{
				// This sorts myFriends itself. Later lookups into it match by id, so the new order
				// does not affect them.
				Array.Sort<CustomFriend>
				(           
					_myFriends,                
					delegate(CustomFriend friend1, CustomFriend friend2)
					{    
						return friend2.points.CompareTo(friend1.points);
					}
				);

                if (FriendsAvailale != null)
                    FriendsAvailale(_myFriends, me);
            }            
		}
	}

	void loginFailedEvent( P31Error error )
	{
    }

    /// <summary>
    /// Reads the "data" list, where each entry has a boxed long "score" and a "user" dictionary
    /// with "name" and "id". The rebuild-or-update rule is the same as for the Google Play Games
    /// scores.
    /// </summary>
    void OnScoresComplete( string error, object result )
	{
		Debug.Log( "Facebook >> OnFriendsScoresCompletes >> result: " + result );
		if( error != null )
		{
			return;
		}
		IDictionary dict = result as IDictionary;
		IList data = dict["data"] as IList;
		
		if (myFBFriends==null || myFBFriends.Length<data.Count)
		{
			myFBFriends = new CustomFriend[data.Count];
			
			for( int i = 0; i < data.Count; i++ )
			{
				IDictionary scoreEntry = data[i] as IDictionary;

				long score = (long)scoreEntry["score"];
				IDictionary user = scoreEntry["user"] as IDictionary;
				string name = user["name"] as string;
				string myID = user["id"] as string;

                // The matching entry also updates meFB and starts its avatar download with index
                // -1.
                if (myID == meFB.genericID)
                {
                    meFB.genericID = myID;
                    meFB.name = name;

                    if (Convert.ToInt32(score) > GameGlobal.Instance.gameProgress.myProgress.maxPoints)
                        GameGlobal.Instance.gameProgress.myProgress.maxPoints = Convert.ToInt32(score);

                    meFB.points = Convert.ToInt32(score);
                    meFB.genericURL = "http://graph.facebook.com/" + myID + "/picture";
                    StartCoroutine(LoadFBAvatar(-1, meFB.genericURL));
                }

				myFBFriends[i].genericID = myID;
				myFBFriends[i].name = name;
				myFBFriends[i].points = Convert.ToInt32(score);
				myFBFriends[i].genericURL = "http://graph.facebook.com/"+myID+"/picture";
				// The index i lets LoadFBAvatar write the photo back into the same slot.
				StartCoroutine(LoadFBAvatar(i,myFBFriends[i].genericURL));
			}
		}
		else
		{
			for( int i = 0; i < data.Count; i++ )
			{
				IDictionary scoreEntry = data[i] as IDictionary;
				
				long score = (long)scoreEntry["score"];
				IDictionary user = scoreEntry["user"] as IDictionary;
				string name = user["name"] as string;
				string myID = user["id"] as string;

				for( int j = 0; j < myFBFriends.Length; j++ )
				{
					Debug.Log ("buscando resign "+myFBFriends[j].genericID+" "+myID);
					if (myFBFriends[j].genericID.Equals(myID,StringComparison.OrdinalIgnoreCase))
					{
						Debug.Log  ("reasign "+myFBFriends[j].name+" "+name+" "+score);
						myFBFriends[j].points = Convert.ToInt32(score);
						break;
					}
				}
				
				if (meFB.genericID.Equals(myID,StringComparison.OrdinalIgnoreCase))
				{
					meFB.points = Convert.ToInt32(score);				
				}
			}
		}
		ShowFriends();  
	}

	/// <summary>
	/// An index of -1 stores the photo on meFB; any other index selects a slot in myFBFriends.
	/// </summary>
	IEnumerator LoadFBAvatar(int friendIndex,string url)
	{		
		yield return null;
		
		WWW www = new WWW(url);
		yield return www;
		
		var elapsedTime = 0f;
		while( !www.isDone )
		{
			// Gives up waiting after 4 seconds of accumulated scaled time.
			elapsedTime += Time.deltaTime;
			if( elapsedTime >= 4f )
				break;
			
			yield return null;
		}
		
		if (friendIndex==-1) meFB.photo = www.texture;
		// FacebookLogOut may have cleared the list while the avatar was downloading.
		else if (myFBFriends != null) myFBFriends[friendIndex].photo = www.texture;

		ShowFriends();       	
	}				

}
