using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts the best score to Play Game Services and Facebook when a run ends.
/// </summary>
public class Leaderboards : MonoBehaviour
{
	private int maxScore;

	private string ios_leaderboard_global = "YOUR_IOS_LEADERBOARD_ID";

	private string andoid_leaderboard_global = "YOUR_LEADERBOARD_ID_GLOBAL";

	private void OnEnable()
	{
		// Paired with the removal in OnDisable so a disabled board gets no end-of-game events.
		GameManager.instance.gameStateChanged += new Action<GameManager.GameState>(this.EndGame);
		this.maxScore = GameGlobal.Instance.gameProgress.myProgress.maxPoints;
	}

	private void OnDisable()
	{
		GameManager.instance.gameStateChanged -= new Action<GameManager.GameState>(this.EndGame);
	}

	public void EndGame(GameManager.GameState mState)
	{
		if (mState == GameManager.GameState.EndGame)
		{
			if (PlayGameServices.isSignedIn())
			{
				UnityEngine.Debug.Log("send android Score 2 ");
				// The stored best points are sent, not the score of the run just ended.
				PlayGameServices.submitScore(this.andoid_leaderboard_global, (long)GameGlobal.Instance.gameProgress.myProgress.maxPoints, string.Empty);
			}
			if (GetLeaderboardsFriends.instance && GetLeaderboardsFriends.instance.fbWrite)
			{
				string path = "me/scores";
				Facebook.instance.graphRequest(path, HTTPVerb.GET, new Action<string, object>(this.OnGetScoreComplete));
			}
		}
	}

	private void OnGetScoreComplete(string error, object result)
	{
		// Stays 0 on error or when Facebook has no score yet, so the local best is posted then.
		int num = 0;
		if (error == null)
		{
			IDictionary dictionary = result as IDictionary;
			IList collection = dictionary["data"] as IList;
			if (collection.Count >= 1)
			{
				IDictionary dictionary2 = collection[0] as IDictionary;
				long num2 = (long)dictionary2["score"];
				IDictionary dictionary3 = dictionary2["user"] as IDictionary;
				string text = dictionary3["name"] as string;
				string text2 = dictionary3["id"] as string;
				num = Convert.ToInt32(num2);
			}
		}
		else
		{
			UnityEngine.Debug.Log(error);
		}
		int score;
		// Posts the larger score, for example 1200 online and 900 local posts 1200.
		if (num > GameGlobal.Instance.gameProgress.myProgress.maxPoints)
		{
			score = num;
		}
		else
		{
			score = GameGlobal.Instance.gameProgress.myProgress.maxPoints;
		}
		string path = "me/scores";
		Dictionary<string, object> dictionary4 = null;
		Dictionary<string, object> dictionary5 = new Dictionary<string, object>();
		dictionary5.Add("score", score.ToString());
		dictionary4 = dictionary5;
		Facebook.instance.graphRequest(path, HTTPVerb.POST, dictionary4, new Action<string, object>(this.OnPostGraphComplete));
	}

	private void OnPostGraphComplete(string error, object result)
	{
	}
}
