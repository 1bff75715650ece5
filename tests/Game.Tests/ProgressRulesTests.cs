/*
 * Checks how a loaded save is brought up to the current rules. BootOn writes an older-format
 * progress record to PlayerPrefs under "progress" as JSON, boots the game on a fresh save and
 * returns the progress it loaded. Its character array has only 10 slots and slot 0 holds 100000,
 * the owned value these tests use. The pref is written after the host is reset and pointed at the
 * new save, and before Boot reads it.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProgressRulesTests
	{
		/// <summary>Boots on a save written by an earlier version of the game, with the given fields.</summary>
		static DTOGameProgress BootOn(Action<DTOGameProgress> older)
		{
			string save = Harness.NewSave();
			EngineHost.Reset();
			EngineHost.SetPersistentDataPath(save);
			var dto = new DTOGameProgress { charaters = new int[10], currentPJ = 1, currentShotgun = 1, lastTime = string.Empty };
			dto.charaters[0] = 100000;
			older(dto);
			PlayerPrefs.SetString("progress", JsonUtility.ToJson(dto));
			Harness.Boot(save);
			return Harness.Progress.myProgress;
		}

		[Fact]
		public void AnOlderSaveIsPaddedWithLockedCharacters()
		{
			// Ten slots become 15: slot 9 keeps 100000, slots 10 to 14 come in at 0, videoSession
			// is cleared and videoLifetime is kept.
			DTOGameProgress p = BootOn(d => { d.charaters[9] = 100000; d.videoSession = 3; d.videoLifetime = 7; });
			Assert.Equal(15, p.charaters.Length);
			Assert.Equal(100000, p.charaters[9]);
			Assert.All(p.charaters[10..], c => Assert.Equal(0, c));
			Assert.Equal(0, p.videoSession);
			Assert.Equal(7, p.videoLifetime);
		}

		[Fact]
		public void TimeAwayIsClampedAndExpiresWhatRanOut()
		{
			// lastTime is one hour back, so about 3600 seconds are taken from every timed item.
			DTOGameProgress p = BootOn(d =>
			{
				d.lastTime = DateTime.Now.AddHours(-1).ToString("R");
				d.shotgun02 = 20000;
				d.shotgun03 = 3602;
				d.currentShotgun = 3;
				d.charaters[4] = 3700;
				d.currentPJ = 5;
				d.premioNotifTime = 100;
			});
			// 20000 seconds is more than the two-hour rental, so it ends at 7199.
			Assert.Equal(7199, p.shotgun02);
			// 3602 minus 3600 leaves 0 to 2, and the selected gun falls back to gun 1.
			Assert.InRange(p.shotgun03, 0, 2);
			Assert.Equal(1, p.currentShotgun);
			// 3700 leaves 97 to 99, so character 5 stays selected.
			Assert.InRange(p.charaters[4], 97, 99);
			Assert.Equal(5, p.currentPJ);
			Assert.Equal(100000, p.charaters[0]);
			Assert.Equal(-1f, p.premioNotifTime);
		}

		[Fact]
		public void ProgressIsSavedAndLoadedWithNoGameManagerInTheScene()
		{
			// Progress is set to 75 coins, saved to the pref and read back, with no errors logged.
			Harness.Boot(Harness.NewSave());
			EngineHost.Run(0.5f);
			Assert.True(GameManager.instance == null);
			Harness.Progress.myProgress._totalCoins = 75;
			Harness.Progress.SetData();
			string saved = PlayerPrefs.GetString("progress");
			Assert.Contains("\"_totalCoins\":75", saved);
			Harness.Progress.GetData();
			Assert.Equal(75, Harness.Progress.myProgress._totalCoins);
			Assert.Empty(EngineHost.Errors);
		}
	}
}
