// Stand-in for Unity's SceneManager: loads take effect at the end of the frame and call the Player's builder for that name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return name != null && SceneManager.loaded.Contains(name); } }
	}

	public static class SceneManager
	{
		internal const string DontDestroyScene = "DontDestroyOnLoad";
		internal static readonly List<string> loaded = new List<string>();
		internal static string active;
		internal static string building;

		internal static string SceneForNewObjects { get { return building ?? active; } }

		internal static Scene Named(string name) { return new Scene { name = name, buildIndex = EngineHost.SceneIndex(name) }; }

		public static int sceneCount { get { return loaded.Count; } }

		public static Scene GetSceneAt(int index) { return Named(loaded[index]); }

		public static Scene GetActiveScene() { return Named(active); }

		[System.Obsolete] public static Scene[] GetAllScenes() { return loaded.Select(Named).ToArray(); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.pendingLoads.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode)); }
	}
}
