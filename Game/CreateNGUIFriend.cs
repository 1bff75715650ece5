/*
 * Fills an NGUI grid with leaderboard rows. OnEnable subscribes to the friends callback and the
 * Facebook session event, then requests scores. FriendsAvailable clears the grid and adds a row
 * for each friend with points, using a separate prefab for the player's own row. It then adds
 * Facebook login or logout buttons according to permissions. Layout is redone over later frames
 * because destroyed children are only removed at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateNGUIFriend : MonoBehaviour 
{

	public UIGrid mGrid;
	public UIScrollView mScrollView;
	public string mResource = "leader/SomeFriend";
	
	bool itsMe; 
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnEnable()
	{
		mGrid.Reposition();
		mScrollView.UpdatePosition();
		mScrollView.ResetPosition();
		StartCoroutine(UpdateScroll());
		
		GetLeaderboardsFriends.instance.FriendsAvailale += FriendsAvailable;
		GetLeaderboardsFriends.instance.GetScores();
		GetLeaderboardsFriends.instance.GetFBScores();
		GetLeaderboardsFriends.instance.ShowFriends();
		
		Prime31.FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
        
	}

	void OnDisable()
	{
		GetLeaderboardsFriends.instance.FriendsAvailale -= FriendsAvailable;
		Prime31.FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
	}

	void FriendsAvailable(GetLeaderboardsFriends.CustomFriend[] myFriends, GetLeaderboardsFriends.CustomFriend me )
	{
		
		
		//Destroy others
		foreach (Transform mChild in mGrid.transform)
		{
			Destroy(mChild.gameObject);
		}
		mGrid.Reposition();
		mScrollView.ResetPosition();
		
		
		//Instantiate new friends
		itsMe = false;
		foreach (GetLeaderboardsFriends.CustomFriend mFriend in myFriends)
		{

			// Rows with zero or negative points are skipped, so they get no login check.
			if (mFriend.points > 0)
			{
				GameObject mClone;
				// The player's row loads the resource path with "Me" appended, for example
				// leader/SomeFriendMe.
				if (mFriend.genericID.Equals( me.genericID ))
				{
					mClone = Instantiate(Resources.Load(mResource+"Me", typeof(GameObject))) as GameObject;	
					itsMe = true;
				}
				else
				{
					mClone = Instantiate(Resources.Load(mResource, typeof(GameObject))) as GameObject;		
				}
				
				// An id of "-1" also triggers the login check below, whichever prefab was used.
				if (mFriend.genericID.Equals("-1"))
				{
					itsMe = true;
				}


				FillFriend mFill = mClone.GetComponent<FillFriend>();
				
				mFill.name.text = mFriend.name;
				mFill.points.text = mFriend.points+string.Empty;
				
				if (mFill.photo)
				{
					mFill.photo.mainTexture = mFriend.photo;
				}
				
				mGrid.AddChild(mClone.transform, true);
				mClone.transform.localScale = Vector3.one;				
				
				if (itsMe)
				{
					itsMe = false;
					bool rd = GetLeaderboardsFriends.instance.fbRead;
					bool wr = GetLeaderboardsFriends.instance.fbWrite;
					
					// A login button is placed after the player's row when either the read or the
					// write permission is missing.
					if (!rd || !wr)
					{
						AddFacebookLoginButton();	
						itsMe =false;
					}
				}
			}
		}
		
		
		//Log Out Button
		if ( (GetLeaderboardsFriends.instance.fbRead || GetLeaderboardsFriends.instance.fbWrite) )
		{
			AddFacebookLogOutButton();
		}

		
		mGrid.Reposition();
		mScrollView.UpdatePosition();
		mScrollView.ResetPosition();
		StartCoroutine(UpdateScroll());
	}	
	
	
	public void AddFacebookLoginButton()
	{
		GameObject mClone = Instantiate(Resources.Load("leader/FacebookConnect", typeof(GameObject))) as GameObject;	
		mGrid.AddChild(mClone.transform, true);
		mClone.transform.localScale = Vector3.one;
	}
	
	public void AddFacebookLogOutButton()
	{
		GameObject mClone = Instantiate(Resources.Load("leader/FacebookLogOut", typeof(GameObject))) as GameObject;	
		mGrid.AddChild(mClone.transform, true);
		mClone.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Alternates grid and scroll updates over four frames, so the layout only counts children that
	/// still exist.
	/// </summary>
	IEnumerator UpdateScroll()
	{
		yield return null;
		mGrid.Reposition();
		yield return null;
		mScrollView.UpdatePosition();
		yield return null;
		mGrid.Reposition();
		yield return null;
		mScrollView.ResetPosition();
	}
	
	void sessionOpenedEvent()
	{
		mGrid.Reposition();
		mScrollView.UpdatePosition();
		mScrollView.ResetPosition();	
	}
}
