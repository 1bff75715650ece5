/*
 * Drives a booted match through the hero's death and what follows it, and checks the results three
 * ways: the text of the rendered screen, the log in Harness.Output, and the save read back from
 * PlayerPrefs. Each test boots a fresh save with Harness.BootMatch, sometimes seeding coins,
 * scores or characters, and then starts a match. Die then kills the hero and runs past the delay
 * to the continue screen. From there the tests click continue, gift, trial and replay buttons and
 * advance simulated time in steps. Each run length is picked to fall just before or just after a
 * timer in the game. DeathRulesTests reuses Gui, Screen and Die to check prices, trial choice and
 * gift timers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
	public class DeathTests
	{
		/// <summary>
		/// Reads the singleton on every access, so each test sees the GUI manager of its own boot
		/// and not one captured by an earlier test.
		/// </summary>
		internal static GameGUIManager Gui { get { return GameGUIManager.instance; } }

		/// <summary>
		/// The screen text is made of lines such as "EndGame/Title: Continue?", so the tests match
		/// it with Contains and DoesNotContain.
		/// </summary>
		internal static string Screen() { return Player.Program.Screen(); }

		/// <summary>Hits the hero until he dies, then waits the 2 s to the continue screen (or the game over).</summary>
		internal static void Die()
		{
			// The loop stops on the death animation and not on a damage total, so it ends whatever
			// amount each hit adds at the current difficulty.
			CharControlller hero = CharControlller.instance;
			while (hero.animGlobal != CharControlller.CharAnimGlobal.Died) hero.Damage(1f);
			// The continue or game-over screen appears 2 s after death; the first test brackets
			// this with runs of 1.9 s and 0.2 s.
			EngineHost.Run(2.1f);
		}

		/// <summary>
		/// Parses the "progress" string as JSON, so asserts check what was written to storage
		/// rather than the in-memory progress.
		/// </summary>
		internal static DTOGameProgress Saved() { return JsonUtility.FromJson<DTOGameProgress>(PlayerPrefs.GetString("progress")); }

		[Fact]
		public void HitsFlashTheHeroFillTheDamageBarAndDropTheXpAndTheThirdKillsHim()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			// At five XP a level, six XP make weapon level 2 with 1 XP left over; the hit below
			// clears that XP but keeps the level, giving (2, 0).
			for (int i = 0; i < 6; i++) GameManager.instance.AddWeaponXP();
			CharControlller hero = CharControlller.instance;
			// Steps until an enemy first hurts the hero, giving up after 3600 steps.
			for (int i = 0; i < 3600 && hero.damage == 0f; i++) EngineHost.Step();
			EngineHost.Run(0.1f);
			Assert.Equal((2, 0), (GameManager.instance.weaponLevel, GameManager.instance.weaponXP));
			// The hit flash tints the material, so its green channel drops below 0.5.
			Assert.True(hero.mRenders.Single().material.GetColor("_Color").g < 0.5f);
			Transform bar = Gui.inGame.transform.Find("Landscape/CharLife");
			Assert.True(bar.Find("Hurt").gameObject.activeSelf);
			// The bar shows the life that is left out of 3, so one point of damage gives 1 - 1/3 =
			// 0.667, compared to 3 decimals.
			Assert.Equal(1f - hero.damage / 3f, bar.GetComponent<UISlider>().value, 3);

			while (hero.animGlobal != CharControlller.CharAnimGlobal.Died) hero.Damage(1f);
			EngineHost.Run(1.9f);
			Assert.DoesNotContain("EndGame/", Screen());
			EngineHost.Run(0.2f);
			string screen = Screen();
			Assert.Contains("EndGame/Title: Continue?", screen);
			// The price is ten coins per weapon level, so level 2 costs 20.
			Assert.Contains("EndGame/ContinueCoins/Price: Continue for 20 coins", screen);
			Assert.Contains("EndGame/ContinueVideo/Label: Continue: watch a video", screen);
			Assert.Contains("[AdMob] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: loading", Harness.Output.ToString());
		}

		[Fact]
		public void ContinueByCoinsRevivesTheHeroWithABlastAndAShieldAndTakesTheCoins()
		{
			// 25 coins cover the 10-coin price at weapon level 1 and leave 15, the figure checked
			// on screen and in the save.
			Harness.BootMatch(p => p._totalCoins = 25);
			Harness.StartMatch();
			Enemy enemy = MatchTests.FirstActiveEnemy();
			Die();
			// It stands on the hero, so the blast throws it up over the shots.
			enemy.transform.position = CharControlller.instance.transform.position + new Vector3(0f, 0.5f, 0f);
			// White marks an affordable continue; DeathRulesTests sees grey when coins are short.
			Assert.Equal(Color.white, Gui.coinsCointuedButton.GetComponent<UISprite>().color);
			EngineHost.Click("ContinueCoins");
			// The revive blast flags nearby enemies within 0.85 s of the click.
			EngineHost.Run(0.85f);
			Assert.True(enemy.reLifeExplossion);
			EngineHost.Run(0.5f);
			Assert.True(enemy.transform.position.y > 4f);
			Assert.Equal(GameManager.GameState.InGame, GameManager.instance.gameState);
			Assert.Contains("InGame/Landscape/Coins: 15", Screen());
			Assert.Equal(15, Saved()._totalCoins);
			// Right after reviving, the shield absorbs a hit, so damage stays at 0; after 5 s more
			// the same hit counts 1.
			CharControlller.instance.Damage(1f);
			Assert.Equal(0f, CharControlller.instance.damage);
			EngineHost.Run(5f);
			CharControlller.instance.Damage(1f);
			Assert.Equal(1f, CharControlller.instance.damage);

			// It falls back to the floor, comes back to the hero and is shot, and the next wave comes.
			CharControlller.instance.isTuto = true;
			int crowds = 0;
			// Counts new crowds so the loop below can wait for the next wave as well as for this
			// enemy to leave the current list.
			Sector.instance.NewCrowd += c => crowds++;
			// Gives up after 60 * 30 steps if either condition never happens.
			for (int i = 0; i < 60 * 30 && (crowds == 0 || Sector.currentEnemies.Contains(enemy)); i++) EngineHost.Step();
			Assert.DoesNotContain(enemy, Sector.currentEnemies);
			Assert.Equal(1, crowds);
		}

		[Fact]
		public void ContinueByVideoRevivesTheHeroOnlyWhenTheAdIsWatchedToTheEnd()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			Die();
			// Both a skipped ad and a failed ad leave the game in PreEndGame; SetNextResultForTest
			// sets only the outcome of the next show.
			foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
			{
				Advertisement.SetNextResultForTest(result);
				EngineHost.Click("ContinueVideo");
				EngineHost.Run(6f);
				Assert.Contains("[UnityAds] continue: " + result, Harness.Output.ToString());
				Assert.Equal(GameManager.GameState.PreEndGame, GameManager.instance.gameState);
			}
			// With no result set, this show ends with the revive: the state is still PreEndGame at
			// 4.9 s and InGame by 6.4 s.
			EngineHost.Click("ContinueVideo");
			EngineHost.Run(4.9f);
			Assert.Equal(GameManager.GameState.PreEndGame, GameManager.instance.gameState);
			EngineHost.Run(1.5f);
			Assert.Equal(GameManager.GameState.InGame, GameManager.instance.gameState);
			// The watched video is also counted in analytics, with a total of 1.
			Assert.Contains("[Analytics] Video {total=1", Harness.Output.ToString());
			// A held axis takes the revived hero, shielded here, up to the arena's wall (its inner face at x 20), and no further.
			CharControlller.instance.isTuto = true;
			EngineHost.SetAxis("Horizontal", 1f);
			EngineHost.Run(12f);
			EngineHost.SetAxis("Horizontal", 0f);
			Assert.InRange(CharControlller.instance.transform.position.x, 19f, 20f);

			// The video was the app's trip to the background: the next one, mid-match, comes back on the pause screen.
			EngineHost.Pause(true);
			EngineHost.Pause(false);
			EngineHost.Run(1.5f);
			Assert.Contains("Pause/Title: Paused", Screen());
		}

		[Fact]
		public void EachContinueServesOnceARunAndThenDeathEndsTheGame()
		{
			// 100 coins are enough for the coin continue, so the first death can use it.
			Harness.BootMatch(p => p._totalCoins = 100);
			Harness.StartMatch();
			Die();
			EngineHost.Click("ContinueCoins");
			// 7 s is enough for the revive and its shield to pass before the next death.
			EngineHost.Run(7f);
			Die();
			string screen = Screen();
			// After one use, the coin option is gone from the continue screen and only the video
			// option is left.
			Assert.DoesNotContain("ContinueCoins", screen);
			Assert.Contains("EndGame/ContinueVideo", screen);
			EngineHost.Click("ContinueVideo");
			EngineHost.Run(12f);
			Die();
			// With both continues used, the third death goes straight to EndGame and the game-over
			// title.
			Assert.Equal(GameManager.GameState.EndGame, GameManager.instance.gameState);
			Assert.Contains("EndGame02/Title: Game over", Screen());
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void GameOverSavesAndShowsTheBestScoreAndTheInterstitialUnlessThePlayerEverPaid(bool paid)
		{
			// The save holds a best of 100, and the paid flag decides whether the interstitial is
			// shown.
			Harness.BootMatch(p => { p.maxPoints = 100; p.userMadeINAPP = paid; });
			Harness.StartMatch();
			// The board's best (other runs of this process) may have raised the saved best.
			int best = Harness.Progress.myProgress.maxPoints;
			// An unpaid run beats the best by one point, so it shows "New high score"; a paid run
			// adds nothing and the old best stands.
			if (!paid) GameManager.instance.AddPoints(best + 1);
			Die();
			EngineHost.Click("NoContinue");
			EngineHost.Run(0.1f);
			int points = GameManager.instance.currentPoints;
			Assert.Contains("EndGame02/HighScore: " + (paid ? "High score: " + best : "New high score: " + points), Screen());
			Assert.Equal(paid ? best : points, Saved().maxPoints);
			// The interstitial is shown only when the player never paid.
			Assert.Equal(!paid, Harness.Output.ToString().Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: shown"));
		}

		[Fact]
		public void TheGiftShowsWhenItsTimerIsOutAndGivesCoinsAndReArmsTheTimer()
		{
			// The first gift adds 500 coins to the seeded 25, giving 525, and re-arms the timer at
			// 600 s, shown as 0H 10M 0S.
			Harness.BootMatch(p => p._totalCoins = 25);
			Harness.StartMatch();
			Die();
			EngineHost.Click("NoContinue");
			EngineHost.Click("Gift");
			EngineHost.Run(2f);
			Assert.Equal(525, Harness.Progress.myProgress.totalCoins);
			Assert.Equal(600f, Saved().premioNotifTime);
			Assert.Contains("'premioNotif' in 600 s", Harness.Output.ToString());
			string screen = Screen();
			Assert.Contains("EndGame02/FreeCoinsReward/Label: +500c", screen);
			Assert.Contains("EndGame02/NextGift: Next gift in 0H 10M 0S", screen);
			Assert.Contains("EndGame02/Option3/WinACharButton/Label: Win a character", screen);
		}

		[Fact]
		public void FreeCoinsByVideoGiveThreeHundredCoinsOnlyForAWatchedAd()
		{
			// A gift timer of 3000 s keeps the gift from being offered, so the game-over options
			// are what the random seed picks.
			Harness.BootMatch(p => p.premioNotifTime = 3000);
			Harness.StartMatch();
			Die();
			// Seeding before NoContinue fixes which game-over option is offered; the second
			// attempt seeds again so it gets the same choice.
			Random.InitState(1);
			EngineHost.Click("NoContinue");
			Advertisement.SetNextResultForTest(ShowResult.Skipped);
			EngineHost.Click("FreeCoins");
			EngineHost.Run(6f);
			// A skipped ad hides every option and pays nothing.
			Assert.All(Gui.endGame02_opt, o => Assert.False(o.activeSelf));
			Assert.Equal(0, Harness.Progress.myProgress.totalCoins);
			Random.InitState(1);
			// Closing the leaderboards brings back the screen where FreeCoins can be clicked
			// again.
			Gui.CloseLeaderBoards();
			EngineHost.Click("FreeCoins");
			EngineHost.Run(6f);
			Assert.Equal(300, Harness.Progress.myProgress.totalCoins);
			Assert.Contains("EndGame02/FreeCoinsReward/Label: +300c", Screen());
			// After a watched ad, option 3 is shown along with the +300c reward.
			Assert.True(Gui.endGame02_opt[3].activeSelf);
		}

		[Fact]
		public void ALockedCharacterAndOnlyALockedOneIsOfferedForATenMinuteTrial()
		{
			Harness.BootMatch(p =>
			{
				p.premioNotifTime = 3000;
				// Every character gets the value 100000 except two: number 3 gets 300 and number 9
				// gets 0, which makes 9 the only locked one.
				for (int i = 0; i < 15; i++) p.charaters[i] = 100000;
				p.charaters[3] = 300;
				p.charaters[9] = 0;
			});
			Harness.StartMatch();
			Die();
			Random.InitState(5);
			EngineHost.Click("NoContinue");
			// Index 9 appears as texture "pj10" and as character number 10.
			Assert.Equal("pj10", Gui.tryCharTexture.mainTexture.name);
			EngineHost.Click("TryCharacter");
			EngineHost.Run(0.5f);
			// The trial selects character 10 and sets its entry to 600, which is ten minutes in
			// seconds.
			Assert.Equal((10, 600), (Saved().currentPJ, Saved().charaters[9]));
			// Clicking the trial opens screen 2 with character 10 centred in the picker.
			Assert.Equal(2, ViewPresenterManageScreens.instance.currentScreen);
			Assert.Equal(10, PJGUIManager.instance.mCenterChild.lastSelected.GetComponent<PJSelect>().numPJ);
		}

		[Fact]
		public void PlayAgainReloadsTheMatch()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			GameManager first = GameManager.instance;
			Die();
			EngineHost.Click("NoContinue");
			EngineHost.Click("PlayAgain");
			EngineHost.Run(1f);
			// A different GameManager instance shows that the match scene was loaded again, and
			// the empty error list shows it loaded without errors.
			Assert.NotEqual(first, GameManager.instance);
			Assert.Equal(GameManager.GameState.Start, GameManager.instance.gameState);
			Assert.Contains("StartGame/TapToPlay: Tap to play", Screen());
			Assert.Empty(EngineHost.Errors);
		}

		[Fact]
		public void PauseNearlyStopsTimeUntilResumeCountsDownAndTheBackgroundComesBackPaused()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			EngineHost.Click("PauseButton");
			Assert.Contains("Pause/Title: Paused", Screen());
			// Pause sets the time scale to 0.0001 rather than 0.
			Assert.Equal(0.0001f, Time.timeScale);
			EngineHost.Click("Resume");
			Assert.DoesNotContain("Pause/Title", Screen());
			// Resume starts a countdown from 3 that drops by one about each second, with time
			// still slowed until it ends.
			Assert.Contains("MainMenu/UnPause: 3", Screen());
			EngineHost.Run(1.1f);
			Assert.Contains("MainMenu/UnPause: 2", Screen());
			EngineHost.Run(1f);
			Assert.Contains("MainMenu/UnPause: 1", Screen());
			Assert.Equal(0.0001f, Time.timeScale);
			EngineHost.Run(1f);
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("UnPause", Screen());

			// Sending the app to the background and back during a match brings up the pause screen
			// after 1.5 s.
			EngineHost.Pause(true);
			EngineHost.Step();
			EngineHost.Pause(false);
			EngineHost.Run(1.5f);
			Assert.Contains("Pause/Title: Paused", Screen());
			Assert.Equal(0.0001f, Time.timeScale);
		}
	}

	/// <summary>
	/// Rules of death and its rewards, built on the DeathTests helpers.
	/// </summary>
	public class DeathRulesTests
	{
		[Fact]
		public void TheContinueCostsTenCoinsAWeaponLevelAndIsGreyAndRefusedWhenCoinsAreShort()
		{
			Harness.BootMatch(p => p._totalCoins = 29);
			Harness.StartMatch();
			// Ten XP raise the weapon from level 1 to level 3, so the continue costs 30; with 29
			// coins the button is grey and the click is refused.
			for (int i = 0; i < 10; i++) GameManager.instance.AddWeaponXP();
			DeathTests.Die();
			Assert.Contains("EndGame/ContinueCoins/Price: Continue for 30 coins", DeathTests.Screen());
			Assert.Equal(Color.grey, DeathTests.Gui.coinsCointuedButton.GetComponent<UISprite>().color);
			EngineHost.Click("ContinueCoins");
			EngineHost.Run(2f);
			Assert.Equal((GameManager.GameState.PreEndGame, 29), (GameManager.instance.gameState, Harness.Progress.myProgress.totalCoins));

			// One more coin makes exactly 30, so the continue succeeds and leaves 0.
			GameManager.instance.AddCoins();
			EngineHost.Click("ContinueCoins");
			EngineHost.Run(2f);
			Assert.Equal((GameManager.GameState.InGame, 0), (GameManager.instance.gameState, Harness.Progress.myProgress.totalCoins));
		}

		[Fact]
		public void NoTrialIsOfferedWhenEveryCharacterIsOwnedOrRented()
		{
			// With every character set to 300 there is nothing locked to offer, so with the same
			// seed option 0 shows instead of the trial.
			Harness.BootMatch(p => { p.premioNotifTime = 3000; for (int i = 0; i < 15; i++) p.charaters[i] = 300; });
			Harness.StartMatch();
			DeathTests.Die();
			Random.InitState(5);
			EngineHost.Click("NoContinue");
			Assert.True(DeathTests.Gui.endGame02_opt[0].activeSelf);
		}

		[Theory]
		[InlineData(1, 1800, 300)]
		[InlineData(2, 7200, 200)]
		[InlineData(5, 14400, 100)]
		public void EachGiftWaitsLongerForTheNextAndGivesFewerCoins(int claimed, int seconds, int coins)
		{
			// Gift number 2 gives 300 coins and a 1800 s wait, number 3 gives 200 and 7200 s, and
			// number 6 gives 100 and 14400 s; the save starts with no coins, so the total equals
			// the gift.
			Harness.BootMatch(p => p.numRegalos = claimed);
			DeathTests.Gui.RegaloButton();
			EngineHost.Run(1.1f);
			Assert.Equal((seconds, coins), ((int)Harness.Progress.myProgress.premioNotifTime, Harness.Progress.myProgress.totalCoins));
		}
	}
}
