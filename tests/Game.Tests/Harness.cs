using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts the program as the Player does, in a save folder of the test's own.</summary>
	static class Harness
	{
		public static StringWriter Output;

		public static string NewSave() { return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")); }

		public static void Boot(string save)
		{
			Player.Scenes.Register();
			EngineHost.Reset();
			ELANManager.userInfo.Clear();
			EngineHost.SetPersistentDataPath(save);
			Output = new StringWriter();
			Console.SetOut(Output);
			EngineHost.Start(Player.Scenes.Boot);
		}

		public static GameProgress Progress { get { return GameGlobal.Instance.gameProgress; } }
	}
}
