using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests
	{
		static TutorialManager Tuto { get { return UnityEngine.Object.FindObjectOfType<TutorialManager>(); } }
		static Transform Hero { get { return CharControlller.instance.transform; } }

		/// <summary>Runs frames until done, at most the given seconds, noting each hint as it shows.</summary>
		static void Until(Func<bool> done, float seconds, List<string> shown = null)
		{
			for (int i = 0; i < seconds * 60 && !done(); i++)
			{
				EngineHost.Step();
				if (shown != null && Tuto != null)
					foreach (GameObject hint in Tuto.objects)
						if (hint.activeSelf && !shown.Contains(hint.name)) shown.Add(hint.name);
			}
			Assert.True(done());
		}

		static void Axes(float h, float v)
		{
			EngineHost.SetAxis("Horizontal", h);
			EngineHost.SetAxis("Vertical", v);
		}

		/// <summary>Steers the hero with the axes until he stands on the point.</summary>
		static void WalkTo(Vector3 target)
		{
			for (int i = 0; i < 600; i++)
			{
				Vector3 d = target - Hero.position;
				if (new Vector2(d.x, d.z).magnitude < 0.8f) break;
				Axes(Mathf.Clamp(d.x / 3f, -1f, 1f), Mathf.Clamp(d.z / 3f, -1f, 1f));
				EngineHost.Step();
			}
			Axes(0f, 0f);
			EngineHost.Run(0.1f);
		}

		/// <summary>A first start: the first hint asks for a run, the hero runs, and the flick hint shows.</summary>
		static List<string> StartToFlick()
		{
			Harness.Boot(Harness.NewSave());
			var shown = new List<string>();
			Until(() => Tuto != null && Tuto.objects[0].activeSelf, 10f, shown);
			Assert.Contains("Hints/Hint01: Swipe to move your hero", Player.Program.Screen());
			Axes(0f, 1f);
			Until(() => Tuto.state >= 2, 3f, shown);
			Axes(0f, 0f);
			Until(() => Tuto.state == 3, 5f, shown);
			EngineHost.Run(1f);
			return shown;
		}

		static void ToMarks(List<string> shown = null)
		{
			Until(() => Tuto.state == 6 && Tuto.triggers[3].activeSelf, 6f, shown);
		}

		[Fact]
		public void AFirstStartWalksTheTutorialToTheMatch()
		{
			List<string> shown = StartToFlick();
			Axes(0f, -1f);
			Until(() => Tuto.state >= 5, 3f, shown);
			Axes(0f, 0f);
			ToMarks(shown);
			foreach (GameObject mark in Tuto.triggers) WalkTo(mark.transform.position);
			Until(() => Tuto.state == 8, 5f, shown);
			Axes(0f, 1f);
			Until(() => Tuto.state4a, 3f, shown);
			Axes(0f, 0f);
			Until(() => Tuto.state == 10, 5f, shown);
			EngineHost.Run(5f);
			EngineHost.Key("Space");
			// The four enemies, then the sector's crowd of nine.
			Until(() => Tuto.state == 19, 120f, shown);
			Assert.Contains("[Analytics] TutorialFinished", Harness.Output.ToString());
			Assert.Contains("\"tutorialDone\":1", PlayerPrefs.GetString("progress"));
			Assert.Equal("GUI", SceneManager.GetSceneAt(1).name);

			Until(() => Tuto.state == 20, 3f, shown);
			int level = GameManager.instance.weaponLevel;
			foreach (GameObject xp in Tuto.xpObjects) WalkTo(xp.transform.position);
			Until(() => Tuto.state == 22, 2f, shown);
			Assert.Contains("InGame/Landscape/WeaponLevel: " + (level + 1), Player.Program.Screen());

			// The mini-boss, its two halves and their six pieces; then the power-up brings the second one.
			Until(() => Tuto.state == 32, 120f, shown);
			WalkTo(Tuto.powerUp.transform.position);
			Assert.True(Hero.Find("Turrets01").gameObject.activeSelf);
			Until(() => Tuto.state == 37, 120f, shown);
			Assert.Matches(@"\[PlayGames\] unlock YOUR_ACHIEVEMENT_ID(: already unlocked)?\r?\n", Harness.Output.ToString());
			Until(() => SceneManager.GetActiveScene().name == "dynamic_scene", 8f, shown);
			Assert.Equal(Enumerable.Range(1, 13).Select(i => "Hint" + i.ToString("00")), shown);
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void TheMovingStepsWaitForAFlickLetGoForEachMarkOnceAndForAStop()
		{
			StartToFlick();
			var middle = new Vector3(960f, 540f, 0f);
			EngineHost.SetMouse(middle, true);
			Axes(0f, -1f);
			EngineHost.Run(0.3f);
			Assert.Equal(3, Tuto.state);
			EngineHost.SetMouse(middle, false);
			Until(() => Tuto.state >= 5, 1f);
			Axes(0f, 0f);

			ToMarks();
			WalkTo(Tuto.triggers[0].transform.position);
			WalkTo(Vector3.zero);
			WalkTo(Tuto.triggers[0].transform.position);
			Assert.Equal(1, Tuto.numTriggers);
			foreach (GameObject mark in Tuto.triggers.Skip(1)) WalkTo(mark.transform.position);
			Until(() => Tuto.state == 8, 5f);
			EngineHost.Run(1.1f);

			// A run along the full horizontal axis does not count; a vertical one does, but only the stop after it ends the step.
			Axes(1f, 0f);
			EngineHost.Run(0.3f);
			Assert.False(Tuto.state4a);
			Axes(0f, 1f);
			Until(() => Tuto.state4a, 1f);
			EngineHost.Run(0.2f);
			Assert.Equal(8, Tuto.state);
			Axes(0f, 0f);
			Until(() => Tuto.state == 9, 1f);
		}

		[Fact]
		public void TheMenuButtonReplaysTheTutorialWithoutReportingItFinishedAgain()
		{
			Harness.BootMatch();
			EngineHost.Click("Tutorial");
			EngineHost.Step();
			Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
			Until(() => Tuto.objects[0].activeSelf, 3f);
			// Straight on to the step after the first enemies.
			Tuto.state = 16;
			Until(() => Tuto.state == 17, 3f);
			EngineHost.Step();
			Assert.Equal(1, Harness.Progress.myProgress.tutorialDone);
			Assert.DoesNotContain("TutorialFinished", Harness.Output.ToString());
			Assert.Equal("GUI", SceneManager.GetSceneAt(1).name);
			Assert.Equal(GameManager.GameState.InGame, GameManager.instance.gameState);
		}
	}
}
