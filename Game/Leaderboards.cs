/*
 * When the game reaches EndGame, the best score goes to a Google Play Games leaderboard if the
 * player is signed in. If GetLeaderboardsFriends reports fbWrite, the player's Facebook score is
 * read and the higher of it and the local best is posted back. The handler is subscribed on enable
 * and removed on disable.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leaderboards : MonoBehaviour
{
	private int maxScore;

	private string ios_leaderboard_global = "YOUR_IOS_LEADERBOARD_ID";

	private string andoid_leaderboard_global = "YOUR_LEADERBOARD_ID_GLOBAL";

	private void OnEnable()
	{
		GameManager.instance.gameStateChanged += EndGame;
		maxScore = GameGlobal.Instance.gameProgress.myProgress.maxPoints;
	}

	private void OnDisable()
	{
		GameManager.instance.gameStateChanged -= EndGame;
	}

	public void EndGame(GameManager.GameState mState)
	{
		if (mState == GameManager.GameState.EndGame)
		{
			if (PlayGameServices.isSignedIn())
			{
				Debug.Log("send android Score 2 ");
				// maxPoints is read fresh at the moment of submission.
				PlayGameServices.submitScore(andoid_leaderboard_global, (long)GameGlobal.Instance.gameProgress.myProgress.maxPoints, string.Empty);
			}
			if (GetLeaderboardsFriends.instance && GetLeaderboardsFriends.instance.fbWrite)
			{
				string path = "me/scores";
				Facebook.instance.graphRequest(path, HTTPVerb.GET, OnGetScoreComplete);
			}
		}
	}

	private void OnGetScoreComplete(string error, object result)
	{
		// onlineScore stays 0 on an error or when there are no entries, so in those cases the
		// local best is posted.
		int onlineScore = 0;
		if (error == null)
		{
			IDictionary dict = result as IDictionary;
			IList data = dict["data"] as IList;
			// The first entry of "data" is taken as the player's score.
			if (data.Count >= 1)
			{
				IDictionary scoreEntry = data[0] as IDictionary;
				long entryScore = (long)scoreEntry["score"];
				IDictionary user = scoreEntry["user"] as IDictionary;
				string userName = user["name"] as string;
				string userID = user["id"] as string;
				onlineScore = Convert.ToInt32(entryScore);
			}
		}
		else
		{
			Debug.Log(error);
		}
		int score;
		// For example, an online 1200 against a local 900 posts 1200, and an online 0 posts the
		// local best.
		if (onlineScore > GameGlobal.Instance.gameProgress.myProgress.maxPoints)
		{
			score = onlineScore;
		}
		else
		{
			score = GameGlobal.Instance.gameProgress.myProgress.maxPoints;
		}
		string path = "me/scores";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The score is sent as a string.
		parameters.Add("score", score.ToString());
		Facebook.instance.graphRequest(path, HTTPVerb.POST, parameters, OnPostGraphComplete);
	}

	private void OnPostGraphComplete(string error, object result)
	{
	}
}
