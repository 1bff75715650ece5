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
			// Scenes.Register has already run, so the boot name passed here, and any scene or
			// prefab name loaded later, has its builder.
			EngineHost.Start(Scenes.Boot);
			string line;
			// Reads until input ends, when ReadLine gives null, or until a command returns false,
			// which only quit does.
			while ((line = Console.ReadLine()) != null)
				if (!Command(line.Trim())) break;
		}

		/// <summary>Carries out one typed command; false on quit.</summary>
		public static bool Command(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Empty entries are dropped, so a blank or all-space line yields no words and is
			// ignored.
			if (words.Length == 0) return true;
			// The argument is the rest of the line with inner spaces kept: for "click GUI/Start
			// Button", arg is "GUI/Start Button".
			string arg = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				// Numbers are read with the invariant culture, so "0.5" parses the same on any
				// machine locale.
				case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				// If the click reaches nothing, GameObject.Find, which sees only active objects,
				// picks which of the two messages is printed; a frame is stepped either way.
				case "click": if (!EngineHost.Click(arg)) Console.WriteLine(GameObject.Find(arg) ? "[Player] the UI takes no touch or mouse now: the tap on " + arg + " reached nothing" : "[Player] nothing active named " + arg); EngineHost.Step(); break;
				case "key": EngineHost.Key(arg); break;
				case "axis": EngineHost.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				// Both set a held mouse and one touch at the point; only the phase differs, Began
				// for touch and Moved for move.
				case "touch": case "move": EngineHost.SetMouse(Point(words), true); EngineHost.SetTouches(new Touch { position = Point(words), phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved }); EngineHost.Step(); break;
				// Leaves the mouse where it was with its button up, and clears all touches.
				case "release": EngineHost.SetMouse(Input.mousePosition, false); EngineHost.SetTouches(); EngineHost.Step(); break;
				case "gamepad": EngineHost.SetJoysticks(words.Skip(1).ToArray()); break;
				case "screensize": EngineHost.SetScreen(int.Parse(words[1]), int.Parse(words[2])); break;
				case "orientation": EngineHost.SetOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), arg, true)); break;
				case "pause": EngineHost.Pause(true); EngineHost.Step(); break;
				case "resume": EngineHost.Pause(false); EngineHost.Step(); break;
				case "screen": Console.Write(Screen()); break;
				case "quit": return false;
				default: Console.WriteLine("[Player] unknown command: " + words[0]); break;
			}
			return true;
		}

		static Vector2 Point(string[] words) { return new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); }

		/// <summary>The active scenes, the text of every visible label and the value of every visible slider, by object path, and the main camera: where it is, its field of view and what it follows.</summary>
		public static string Screen()
		{
			var text = new System.Text.StringBuilder();
			text.AppendLine("[Screen] scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
			// Only visible labels are listed; newlines are escaped so each label stays on one
			// output line.
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				if (label.isVisible) text.AppendLine("[Screen] " + Path(label.transform) + ": " + label.text.Replace("\n", "\\n"));
			// Sliders are listed with no visibility check, each value rounded to two decimals.
			foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType<UISlider>())
				text.AppendLine("[Screen] " + Path(slider.transform) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			// The camera line is written only when a main camera with a SmoothCam and a target
			// exists.
			SmoothCam cam = Camera.main ? Camera.main.GetComponent<SmoothCam>() : null;
			if (cam && cam.target) text.AppendLine("[Screen] camera at " + cam.transform.position + ", field of view " + Camera.main.fieldOfView.ToString("0.0", CultureInfo.InvariantCulture) + ", follows " + Path(cam.target) + " at " + cam.target.position);
			return text.ToString();
		}

		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
	}
}
