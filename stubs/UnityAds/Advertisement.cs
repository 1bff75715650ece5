// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; Show plays a video from the next frame, the app in the background meanwhile, and reports its result after its length.
using System;
using System.Collections;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// Seconds of real time a video plays.
		public const float videoLength = 5f;

		static bool initialized;
		static ShowResult nextResult = ShowResult.Finished;
		static VideoPlayer player;

		// Host: the engine's Ads service starts the SDK at launch with the project's game id.
		public static void Initialize(string gameId, bool testMode = false) {
			initialized = true;
			Console.WriteLine("[UnityAds] initialized " + gameId);
		}

		// Test only: the next video ends Skipped or Failed instead of Finished.
		public static void SetNextResultForTest(ShowResult result) {
			nextResult = result;
		}

		public static bool IsReady(string placementId) {
			return initialized && (player == null || !player.playing);
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			if (!IsReady(placementId)) {
				Console.WriteLine("[UnityAds] show " + placementId + ": not ready");
				if (showOptions != null && showOptions.resultCallback != null)
					showOptions.resultCallback(ShowResult.Failed);
				return;
			}
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			Console.WriteLine("[UnityAds] show " + placementId);
			if (player == null) {
				GameObject go = new GameObject("UnityAdsVideo");
				Object.DontDestroyOnLoad(go);
				player = go.AddComponent<VideoPlayer>();
			}
			player.playing = true;
			player.StartCoroutine(Play(placementId, result, showOptions));
		}

		static IEnumerator Play(string placementId, ShowResult result, ShowOptions showOptions) {
			// The full-screen video opens after the caller's frame and keeps the app in the background until it ends.
			yield return null;
			EngineHost.Pause(true);
			yield return new WaitForSecondsRealtime(result == ShowResult.Finished ? videoLength : videoLength / 2);
			player.playing = false;
			EngineHost.Pause(false);
			Console.WriteLine("[UnityAds] " + placementId + ": " + result);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(result);
		}

		internal class VideoPlayer : MonoBehaviour {
			public bool playing;
		}
	}
}
