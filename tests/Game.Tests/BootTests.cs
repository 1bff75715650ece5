/*
 * Boots the game from a save string through Harness, advances simulated time with EngineHost.Run,
 * Step and Pause, then checks the progress record, the active scene, the logo panel, the scheduled
 * notifications and the logged output. Run times within a test add up, so each check sees the
 * state after every earlier run. The resume test rewrites lastTime in the stored JSON between
 * pausing and resuming, to fake a minute away.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void FirstStartCreatesProgressAndGoesToTheTutorial()
		{
			Harness.Boot(Harness.NewSave());
			EngineHost.Run(1f);
			DTOGameProgress p = Harness.Progress.myProgress;
			Assert.True(Harness.Progress.dataLoaded);
			// Fifteen entries: 100000 first, then fourteen zeros.
			Assert.Equal(new[] { 100000 }.Concat(new int[14]), p.charaters);
			Assert.Equal(1, p.currentShotgun);
			Assert.Equal(1, p.currentPJ);
			Assert.Equal(0, p.tutorialDone);
			Assert.True(GameGlobal.Instance.mTranslate.isInit);
			Assert.Equal(0, GameGlobal.Instance.global.can_play);
			// Times add up: the scene is checked 3 s after boot, and can_play and the logo panel
			// at 9 s.
			EngineHost.Run(2f);
			Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
			EngineHost.Run(6f);
			Assert.Equal(1, GameGlobal.Instance.global.can_play);
			Assert.False(UnityEngine.Object.FindObjectOfType<LogoTransition>().mPanel.enabled);
		}

		[Fact]
		public void SecondStartReadsTheSavedProgressAndSkipsTheTutorial()
		{
			string save = Harness.NewSave();
			Harness.Boot(save);
			EngineHost.Run(1f);
			Harness.Progress.myProgress.tutorialDone = 1;
			Harness.Progress.myProgress._totalCoins = 250;
			Harness.Progress.SetData();

			// This boot uses the same save string, so it reads what SetData has just stored.
			Harness.Boot(save);
			EngineHost.Run(3f);
			Assert.Equal(250, Harness.Progress.myProgress._totalCoins);
			Assert.Equal("dynamic_scene", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ResumeTakesTheTimeAwayOffRentalsAndTheGiftTimer()
		{
			Harness.Boot(Harness.NewSave());
			EngineHost.Run(1f);
			DTOGameProgress p = Harness.Progress.myProgress;
			p.shotgun02 = 100;
			p.currentShotgun = 2;
			p.charaters[3] = 5000;
			p.premioNotifTime = 500;
			EngineHost.Pause(true);
			string saved = PlayerPrefs.GetString("progress");
			// The first 16 characters of the "R" pattern are weekday, day, month and year, so this
			// check holds unless the date changes in between.
			Assert.Contains("\"lastTime\":\"" + DateTime.Now.ToString("R").Substring(0, 16), saved);
			// A minute away takes shotgun02 from 100 to 40, charaters[3] from 5000 to 4940 (40 +
			// 4900), and premioNotifTime from 500 to 440 (40 + 400).
			PlayerPrefs.SetString("progress", saved.Replace(JsonLastTime(saved), DateTime.Now.AddSeconds(-60).ToString("R")));

			EngineHost.Pause(false);
			p = Harness.Progress.myProgress;
			// The saved time keeps whole seconds, so a second more may have gone.
			Assert.InRange(p.shotgun02, 39, 40);
			Assert.Equal(2, p.currentShotgun);
			Assert.Equal(p.shotgun02 + 4900, p.charaters[3]);
			Assert.Equal(p.shotgun02 + 400, p.premioNotifTime);
			string gift = "'premioNotif' in " + (p.shotgun02 + 400) + " s";
			EngineHost.Run(1.1f);
			Assert.Contains(gift, Harness.Output.ToString());
		}

		static string JsonLastTime(string json)
		{
			// The key and its opening quote take 12 characters, so start lands on the value's
			// first character, and the next quote ends the value.
			int start = json.IndexOf("\"lastTime\":\"") + 12;
			return json.Substring(start, json.IndexOf('"', start) - start);
		}

		[Fact]
		public void ThreeQuickTripsToTheBackgroundEachShowTheLogoThenTheMenuPlaysOn()
		{
			Harness.BootMatch();
			LogoTransition logo = UnityEngine.Object.FindObjectOfType<LogoTransition>();
			// Each round shows the logo on pausing, then resumes for only 0.1 s before the next
			// pause.
			for (int i = 0; i < 3; i++)
			{
				EngineHost.Pause(true);
				EngineHost.Step();
				Assert.True(logo.mPanel.enabled);
				EngineHost.Pause(false);
				EngineHost.Run(0.1f);
			}
			EngineHost.Run(3f);
			Assert.False(logo.mPanel.enabled);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void RentalsCountDownEachSecondAndExpiredOnesFallBackToTheFirst()
		{
			Harness.Boot(Harness.NewSave());
			EngineHost.Run(0.5f);
			DTOGameProgress p = Harness.Progress.myProgress;
			p.shotgun03 = 4;
			p.currentShotgun = 3;
			// The test pairs charaters[2] with currentPJ 3.
			p.charaters[2] = 4;
			p.currentPJ = 3;
			EngineHost.Run(1f);
			Assert.Equal(3, p.shotgun03);
			Assert.Equal(3, p.currentShotgun);
			EngineHost.Run(1f);
			Assert.Equal(2, p.shotgun03);
			// Both rentals are expected to fall back to 1 while shotgun03 still reads 2.
			Assert.Equal(1, p.currentShotgun);
			Assert.Equal(1, p.currentPJ);
		}

		[Fact]
		public void ComeBackNotificationsAreScheduledAndRefreshed()
		{
			Harness.Boot(Harness.NewSave());
			EngineHost.Run(16f);
			// Ordinal order puts "30min_id" before "3days_id", because '0' sorts before 'd'.
			Assert.Equal(new[] { "20days_id", "30min_id", "3days_id", "7days_id" }, ELANManager.userInfo.Values.OrderBy(v => v, StringComparer.Ordinal));
			EngineHost.Run(60f);
			// At 76 s there are still four notifications, after a cancellation has been logged.
			Assert.Equal(4, ELANManager.userInfo.Count);
			Assert.Contains("[ELAN] cancelled #", Harness.Output.ToString());
		}

		[Fact]
		public void TextsComeFromTheColumnOfTheSystemLanguage()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			// CurrentUICulture is set per thread, so the finally block puts it back for later
			// tests.
			try
			{
				Harness.Boot(Harness.NewSave());
				EngineHost.Run(0.5f);
				string[] row = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "languages_tsv.txt"))
					.Select(l => l.Split('\t')).First(r => r[0] == "back02");
				Translate translate = GameGlobal.Instance.mTranslate;
				foreach (var (name, column) in new[] { ("es-ES", 2), ("de-DE", 7), ("ja-JP", 9) })
				{
					CultureInfo.CurrentUICulture = new CultureInfo(name);
					Assert.Equal(row[column], translate.Localize("back02"));
					// The default column and the neighbouring columns must differ, so a lookup one
					// column off fails.
					Assert.DoesNotContain(row[column], new[] { row[1], row[column - 1], row[column + 1] });
				}
				CultureInfo.CurrentUICulture = new CultureInfo("sv-SE");
				// A culture outside the three tested ones falls back to column 1.
				Assert.Equal(row[1], translate.Localize("back02"));
				Assert.Equal("no_such_key", translate.Localize("no_such_key"));
			}
			finally { CultureInfo.CurrentUICulture = culture; }
		}
	}
}
