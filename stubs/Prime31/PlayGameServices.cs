// Stand-in for Prime31's Play Game Services: a local player signs in; scores are kept per board and achievements recorded.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31 {
	public enum GPGLeaderboardTimeScope {
		AllTime
	}

	public class GPGPlayerInfo {
		public string playerId;
		public string name;
	}

	public class GPGScore {
		public string playerId;
		public string displayName;
		public string avatarUrl;
		public long value;
	}

	public class GPGManager {
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;

		internal static void authenticationSucceeded(string param) {
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(param);
		}

		internal static void submitScoreFailed(string leaderboardId, string error) {
			if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error);
		}

		internal static void submitScoreSucceeded(string leaderboardId, Dictionary<string, object> report) {
			if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(leaderboardId, report);
		}

		internal static void loadScoresFailed(string leaderboardId, string error) {
			if (loadScoresFailedEvent != null) loadScoresFailedEvent(leaderboardId, error);
		}

		internal static void loadScoresSucceeded(List<GPGScore> scores) {
			if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores);
		}

		internal static void profileImageLoadedAtPath(string path) {
			if (profileImageLoadedAtPathEvent != null) profileImageLoadedAtPathEvent(path);
		}
	}

	public static class PlayGameServices {
		static GPGPlayerInfo localPlayer;
		static Dictionary<string, List<GPGScore>> boards = new Dictionary<string, List<GPGScore>>();
		static HashSet<string> achievements = new HashSet<string>();

		public static void enableDebugLog(bool shouldEnable) {
		}

		/// <summary>
		/// Signs in at once as a fixed local player, with no dialog; unlike the real service, it
		/// never raises authenticationFailedEvent.
		/// </summary>
		public static void authenticate() {
			localPlayer = new GPGPlayerInfo { playerId = "local", name = "Player" };
			Console.WriteLine("[PlayGames] signed in as " + localPlayer.name);
			GPGManager.authenticationSucceeded(localPlayer.name);
		}

		public static bool isSignedIn() {
			return localPlayer != null;
		}

		public static GPGPlayerInfo getLocalPlayerInfo() {
			return localPlayer;
		}

		// Play Games keeps each player's best score on a board.
		public static void submitScore(string leaderboardId, long score, string scoreTag = "") {
			if (localPlayer == null) {
				Console.WriteLine("[PlayGames] submit " + score + " to " + leaderboardId + ": not signed in");
				GPGManager.submitScoreFailed(leaderboardId, "not signed in");
				return;
			}
			if (!boards.ContainsKey(leaderboardId))
				boards[leaderboardId] = new List<GPGScore>();
			GPGScore entry = boards[leaderboardId].Find(s => s.playerId == localPlayer.playerId);
			if (entry == null) {
				entry = new GPGScore { playerId = localPlayer.playerId, displayName = localPlayer.name, avatarUrl = string.Empty, value = long.MinValue };
				boards[leaderboardId].Add(entry);
			}
			bool newBest = score > entry.value;
			if (newBest)
				entry.value = score;
			Console.WriteLine("[PlayGames] submit " + score + " to " + leaderboardId + (newBest ? ": new best" : ": best stays " + entry.value));
			Dictionary<string, object> report = new Dictionary<string, object>();
			report["leaderboardId"] = leaderboardId;
			report["playerId"] = localPlayer.playerId;
			report["score"] = score;
			report["newBest"] = newBest;
			GPGManager.submitScoreSucceeded(leaderboardId, report);
		}

		// Only the all-time board is kept, the one the game asks for.
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
			if (localPlayer == null) {
				Console.WriteLine("[PlayGames] load scores " + leaderboardId + ": not signed in");
				GPGManager.loadScoresFailed(leaderboardId, "not signed in");
				return;
			}
			List<GPGScore> scores = boards.ContainsKey(leaderboardId) ? new List<GPGScore>(boards[leaderboardId]) : new List<GPGScore>();
			scores.Sort((a, b) => b.value.CompareTo(a.value));
			Console.WriteLine("[PlayGames] load scores " + leaderboardId + ": " + scores.Count + " entries");
			GPGManager.loadScoresSucceeded(scores);
		}

		// The plug-in saves the image to a file and reports its path; there are no pictures here, so the file is blank.
		public static void loadProfileImageForUri(string uri) {
			string path = Path.Combine(Application.persistentDataPath, "profileImage.png");
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllBytes(path, new byte[0]);
			Console.WriteLine("[PlayGames] profile image '" + uri + "' saved to " + path);
			GPGManager.profileImageLoadedAtPath(path);
		}

		/// <summary>
		/// Only logs; the real call opens the Play Games leaderboard screen.
		/// </summary>
		public static void showLeaderboards() {
			Console.WriteLine("[PlayGames] show leaderboards");
		}

		/// <summary>
		/// Only records the id; no notification is shown, whatever showsCompletionNotification
		/// says, and no event is raised.
		/// </summary>
		public static void unlockAchievement(string achId, bool showsCompletionNotification) {
			if (localPlayer == null)
				Console.WriteLine("[PlayGames] unlock " + achId + ": not signed in");
			else if (achievements.Add(achId))
				Console.WriteLine("[PlayGames] unlock " + achId);
			else
				Console.WriteLine("[PlayGames] unlock " + achId + ": already unlocked");
		}
	}
}
