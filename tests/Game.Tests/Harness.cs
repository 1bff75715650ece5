using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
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
			// A new process starts the joystick's shared axes at rest.
			VirtualJoy.x = VirtualJoy.y = 0f;
			EngineHost.SetPersistentDataPath(save);
			Output = new StringWriter();
			Console.SetOut(Output);
			EngineHost.Start(Player.Scenes.Boot);
		}

		public static GameProgress Progress { get { return GameGlobal.Instance.gameProgress; } }

		/// <summary>Boots a save with the tutorial done (and what the test sets), then runs until dynamic_scene and GUI are loaded
		/// and the logo has ended, so the play button starts a match.</summary>
		public static void BootMatch(Action<DTOGameProgress> setup = null)
		{
			Boot(NewSave());
			Progress.myProgress.tutorialDone = 1;
			if (setup != null) setup(Progress.myProgress);
			for (int i = 0; i < 900 && (SceneManager.sceneCount < 2 || GameGlobal.Instance.global.can_play == 0); i++) EngineHost.Step();
		}

		/// <summary>How many scripts of type T listen to the owner's event (or delegate field) of that name.</summary>
		public static int Listeners<T>(object owner, string name)
		{
			var handlers = (Delegate)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
			return handlers == null ? 0 : handlers.GetInvocationList().Count(h => h.Target is T);
		}

		/// <summary>The play button: the match goes InGame and the first crowd comes a second later.</summary>
		public static void StartMatch()
		{
			EngineHost.Click("ButtonPlayGame");
			EngineHost.Step();
		}
	}
}
