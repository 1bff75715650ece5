// The start: registers the scenes and prefabs, loads the boot scene and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			EngineHost.Start(Scenes.Boot);
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Command(line.Trim())) break;
		}

		/// <summary>Carries out one typed command; false on quit.</summary>
		public static bool Command(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string arg = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "click": if (!EngineHost.Click(arg)) Console.WriteLine("[Player] nothing active named " + arg); EngineHost.Step(); break;
				case "key": EngineHost.Key(arg); break;
				case "axis": EngineHost.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "pause": EngineHost.Pause(true); EngineHost.Step(); break;
				case "resume": EngineHost.Pause(false); EngineHost.Step(); break;
				case "screen": Console.Write(Screen()); break;
				case "quit": return false;
				default: Console.WriteLine("[Player] unknown command: " + words[0]); break;
			}
			return true;
		}

		/// <summary>The active scenes and the text of every visible label, by object path.</summary>
		public static string Screen()
		{
			var text = new System.Text.StringBuilder();
			text.AppendLine("[Screen] scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				if (label.isVisible) text.AppendLine("[Screen] " + Path(label.transform) + ": " + label.text.Replace("\n", "\\n"));
			return text.ToString();
		}

		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
	}
}
