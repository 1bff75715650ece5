// Stand-in for Prime31's Facebook plug-in: no session unless a test opens one; graph calls answered from an in-memory score store.
using System;
using System.Collections.Generic;

namespace Prime31 {
	public enum HTTPVerb {
		GET,
		POST
	}

	public class P31Error {
		public string message;
	}

	public class FacebookMeResult {
		public string id;
		public string username;
	}

	public class FacebookManager {
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;

		internal static void sessionOpened() {
			if (sessionOpenedEvent != null) sessionOpenedEvent();
		}

		internal static void shareDialogSucceeded(string postId) {
			if (shareDialogSucceededEvent != null) shareDialogSucceededEvent(postId);
		}
	}

	public static class FacebookCombo {
		internal static string userId;
		internal static string userName;
		internal static List<string> permissions = new List<string>();
		static bool completeNextInvite;

		// Test only: a user logs in with these permissions (as the login dialog would); raises sessionOpenedEvent.
		public static void OpenSessionForTest(string id, string name, params string[] grantedPermissions) {
			userId = id;
			userName = name;
			permissions = new List<string>(grantedPermissions);
			Console.WriteLine("[Facebook] session opened for " + name + " (" + string.Join(", ", permissions) + ")");
			FacebookManager.sessionOpened();
		}

		// Test only: the next app invite dialog is sent instead of cancelled.
		public static void CompleteNextInviteForTest() {
			completeNextInvite = true;
		}

		/// <summary>
		/// True from OpenSessionForTest onwards; no access token is checked, and the session never
		/// closes.
		/// </summary>
		public static bool isSessionValid() {
			return userId != null;
		}

		public static List<object> getSessionPermissions() {
			return new List<object>(permissions);
		}

		/// <summary>
		/// No dialog appears: the result is decided by CompleteNextInviteForTest and reported
		/// through shareDialogSucceededEvent at once.
		/// </summary>
		public static void showAppInviteDialog(string appLinkUrl, string previewImageUrl) {
			string result = completeNextInvite ? "didComplete" : "cancel";
			completeNextInvite = false;
			Console.WriteLine("[Facebook] app invite " + appLinkUrl + ": " + result);
			FacebookManager.shareDialogSucceeded(result);
		}
	}

	public class Facebook {
		static Facebook _instance = new Facebook();
		public static Facebook instance { get { return _instance; } }

		// user id -> name and score posted to "me/scores"
		Dictionary<string, KeyValuePair<string, long>> scores = new Dictionary<string, KeyValuePair<string, long>>();

		/// <summary>
		/// Answered from the local session instead of a request to the server, and before this
		/// method returns.
		/// </summary>
		public void getSessionPermissionsOnServer(Action<string, List<string>> completionHandler) {
			if (!FacebookCombo.isSessionValid()) {
				completionHandler("no valid session", null);
				return;
			}
			completionHandler(null, new List<string>(FacebookCombo.permissions));
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler) {
			if (!FacebookCombo.isSessionValid()) {
				completionHandler("no valid session", null);
				return;
			}
			completionHandler(null, new FacebookMeResult { id = FacebookCombo.userId, username = FacebookCombo.userName });
		}

		public void graphRequest(string path, Action<string, object> completionHandler) {
			graphRequest(path, HTTPVerb.GET, null, completionHandler);
		}

		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler) {
			graphRequest(path, verb, null, completionHandler);
		}

		// Scores: POST me/scores {score}, GET me/scores, GET {app-id}/scores (everyone's, highest first).
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler) {
			// No HTTP request is made: the handler runs before this call returns, and only score
			// paths are served, so any other path gets an unknown-path error.
			string p = path.Trim('/');
			if (!FacebookCombo.isSessionValid()) {
				Console.WriteLine("[Facebook] graph " + verb + " " + p + ": no valid session");
				completionHandler("no valid session", null);
				return;
			}
			if (p == "me/scores" && verb == HTTPVerb.POST) {
				long score = long.Parse(parameters["score"].ToString());
				scores[FacebookCombo.userId] = new KeyValuePair<string, long>(FacebookCombo.userName, score);
				Console.WriteLine("[Facebook] graph POST " + p + " " + score);
				completionHandler(null, new Dictionary<string, object> { { "success", true } });
				return;
			}
			if (!p.EndsWith("/scores")) {
				Console.WriteLine("[Facebook] graph " + verb + " " + p + ": unknown path");
				completionHandler("unknown path " + p, null);
				return;
			}
			List<string> ids = new List<string>(scores.Keys);
			if (p == "me/scores")
				ids.RemoveAll(id => id != FacebookCombo.userId);
			ids.Sort((a, b) => scores[b].Value.CompareTo(scores[a].Value));
			List<object> data = new List<object>();
			foreach (string id in ids) {
				Dictionary<string, object> user = new Dictionary<string, object> { { "name", scores[id].Key }, { "id", id } };
				data.Add(new Dictionary<string, object> { { "score", scores[id].Value }, { "user", user } });
			}
			Console.WriteLine("[Facebook] graph GET " + p + ": " + data.Count + " scores");
			completionHandler(null, new Dictionary<string, object> { { "data", data } });
		}
	}
}
