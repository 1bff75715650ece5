// The engine's part: which scene and prefab builders answer which names.
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public const string Boot = "boot";

		public static void Register()
		{
			EngineHost.RegisterScene(Boot, BootScene.Build);
			EngineHost.RegisterScene("Tutorial", () => { });
			EngineHost.RegisterScene("dynamic_scene", () => { });
			EngineHost.RegisterPrefab("00GameGlobal", () => BootScene.Global("00GameGlobal"));
		}
	}
}
