using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

namespace Game.Tests
{
	public class LeaderboardsTests : IDisposable
	{
		static string Out { get { return Harness.Output.ToString(); } }

		static DTOGameProgress P { get { return Harness.Progress.myProgress; } }

		/// <summary>A Facebook user of this test's own: the graph's score store outlives each test.</summary>
		static string Login(string name, params string[] permissions)
		{
			string id = Guid.NewGuid().ToString("N");
			FacebookCombo.OpenSessionForTest(id, name, permissions);
			return id;
		}

		/// <summary>A run scoring these points, ended by the game's own call; the game-over screen and its table follow.</summary>
		static void Run(int points)
		{
			Harness.StartMatch();
			GameManager.instance.AddPoints(points);
			GameManager.instance.EndGame();
			EngineHost.Run(0.5f);
		}

		/// <summary>The table's rows, top to bottom: prefab, name and points.</summary>
		static List<string> Rows()
		{
			var rows = new List<string>();
			foreach (Transform row in UnityEngine.Object.FindObjectOfType<CreateNGUIFriend>().mGrid.transform)
			{
				FillFriend fill = row.GetComponent<FillFriend>();
				rows.Add(fill ? row.name + " " + fill.name.text + " " + fill.points.text : row.name);
			}
			return rows;
		}

		/// <summary>Closes the test's Facebook session (a session of no user), so later tests start without one.</summary>
		public void Dispose()
		{
			FacebookCombo.OpenSessionForTest(null, null);
		}

		[Fact]
		public void SignsInAtStartAndSendsTheBestScoreAtGameOver()
		{
			Harness.BootMatch();
			Assert.Contains("[PlayGames] signed in as Player", Out);
			Login("Ann", "email", "publish_actions");
			Run(120);
			// The best: this run's, or a higher one the board already held (the board outlives each test).
			Assert.True(P.maxPoints >= 120);
			Assert.Contains("[PlayGames] submit " + P.maxPoints + " to YOUR_LEADERBOARD_ID_GLOBAL", Out);
			Assert.Contains("[Facebook] graph POST me/scores " + P.maxPoints, Out);
		}

		[Fact]
		public void TheFriendsTableShowsThePlayersRowAndTheButtonOpensTheBoard()
		{
			Harness.BootMatch();
			Run(90);
			List<string> rows = Rows();
			// With only the player on the board, the table keeps its first row: "Me" with the local best.
			Assert.Equal(new[] { "SomeFriend(Clone) Me " + P.maxPoints, "FacebookConnect(Clone)" }, rows);
			Assert.Contains("LeaderBoard/Friends/Grid/FacebookConnect(Clone)/Label: Connect with Facebook", Player.Program.Screen());
			EngineHost.Click("LeaderboardsButton");
			Assert.Contains("[PlayGames] show leaderboards", Out);
		}

		[Fact]
		public void AchievementsUnlockOnTheFirstKillAt20KillsOnTheFirstWonCharacterAndTheFirstMiniBoss()
		{
			Harness.BootMatch(p => p._totalCoins = 1000);
			EngineHost.Click("WinAChar");
			EngineHost.Run(1f);
			EngineHost.Click("WinBuy");
			EngineHost.Run(1f);
			Assert.Equal(1, P.numWinAChar);
			Assert.Contains("[PlayGames] unlock ACHIEVEMENT_ID_WIN_CHARACTER", Out);

			EngineHost.Click("PJBack");
			Harness.StartMatch();
			MatchTests.FirstActiveEnemy().Damage(1000f);
			EngineHost.Run(0.1f);
			Assert.Contains("[PlayGames] unlock YOUR_ACHIEVEMENT_ID_FIRST_ENEMY", Out);
			P.numEnemies = 19;
			Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_20_ENEMIES", Out);
			MatchTests.FirstActiveEnemy().Damage(1000f);
			EngineHost.Run(0.1f);
			Assert.Contains("[PlayGames] unlock YOUR_ACHIEVEMENT_ID_20_ENEMIES", Out);
			Assert.Equal(21, P.numEnemies);

			// A mini-boss dropped in as the tutorial does it.
			Enemy boss = PoolEnemies.instance.PoolEnemy("BossMini_01").GetComponent<Enemy>();
			boss.gameObject.SetActive(false);
			StaticTools.WaitAndActiveEnemy(boss.gameObject, 0.01f, true);
			Sector.instance.CreatedManualEnemy(boss);
			EngineHost.Run(3f);
			boss.Damage(1000f);
			EngineHost.Run(0.1f);
			Assert.Equal(1, P.numMiniBosses);
			Assert.Contains("[PlayGames] unlock ACHIEVEMENT_ID_MINI_BOSS", Out);
			Assert.DoesNotContain(": not signed in", Out);
		}

		[Fact]
		public void StatisticsAreSentAndTheirCountersKeptInTheSave()
		{
			Analytics.RecordedForTest.Clear();
			Harness.BootMatch();
			EngineHost.Click("ShowPJs");
			EngineHost.Run(0.5f);
			// The store reports a purchase while the character screen is up (the product the shop's restore test marks paid,
			// so the store answers the same in either order).
			IAP.MarkPaidForTest(ShopsTests.Product(6));
			InAppsManager.instance.RestorePurchases();
			EngineHost.Run(0.5f);
			EngineHost.Click("PJBack");
			EngineHost.Run(0.5f);
			Harness.StartMatch();
			GameManager.instance.AddPoints(60);
			for (int i = 0; i < 3; i++) CharControlller.instance.Damage(1f);
			EngineHost.Run(2.1f);
			EngineHost.Click("ContinueVideo");
			EngineHost.Run(6f);
			GameManager.instance.EndGame();
			EngineHost.Run(0.5f);
			EngineHost.Click("Gift");
			EngineHost.Run(1f);

			Assert.Equal(new[] { "Buttons", "Transaction", "InApp", "GameStarted", "Video", "gameOverI", "gameOverL", "Regalo" }, Analytics.RecordedForTest.Select(e => e.Key));
			Assert.Equal("inappinapp7 lifetime1", Sent("InApp", "inApp", "lifetime"));
			Assert.Equal("ShowPJs", Sent("Buttons", "button"));
			Assert.Equal("VideoContinue lifetime1 sesion1", Sent("Video", "tipo", "lifetime", "sesion"));
			Assert.Equal("60 " + P.maxPoints + " 1 1", Sent("gameOverI", "GOcurrentPointsI", "GOhighScoreI", "GOdifficultI", "GOweaponLevelI"));
			Assert.Equal("AB_50-100 _Continue_video", Sent("gameOverL", "GOcurrentPointsL", "GOcontinueI"));
			Assert.Equal("regalo1", Sent("Regalo", "lifetime"));
			Assert.Equal(new[] { 1, 1, 1 }, new[] { P.inAppLifetime, P.videoLifetime, P.videoSession });
		}

		[Fact]
		public void TheHigherOfTheOnlineAndTheLocalBestIsKept()
		{
			Harness.BootMatch();
			string ann = Login("Ann", "email", "publish_actions");
			Run(500);
			int online = P.maxPoints;
			// Another device: its save starts at 0 and its run scores 1.
			Harness.BootMatch();
			FacebookCombo.OpenSessionForTest(ann, "Ann", "email", "publish_actions");
			Run(1);
			Assert.Equal(online, P.maxPoints);
			Assert.Contains("[PlayGames] submit " + online + " to YOUR_LEADERBOARD_ID_GLOBAL: best stays", Out);
			Assert.Contains("[Facebook] graph POST me/scores " + online, Out);
		}

		[Fact]
		public void TheFriendsListIsSortedByScoreWithThePlayerMarked()
		{
			Harness.BootMatch();
			Login("Bea", "email", "publish_actions");
			Run(100);
			Harness.BootMatch();
			Login("Cid", "email", "publish_actions");
			Run(700);
			List<string> rows = Rows();
			Assert.Equal("FacebookLogOut(Clone)", rows.Last());
			rows.RemoveAt(rows.Count - 1);
			// A row a Facebook score, none left out, and the board's "Me" row.
			string loaded = Out.Split('\n').Last(l => l.StartsWith("[Facebook] graph GET YOUR_FACEBOOK_APP_ID/scores"));
			Assert.Equal(int.Parse(loaded.Split(' ')[4]) + 1, rows.Count);
			List<int> points = rows.Select(r => int.Parse(r.Split(' ').Last())).ToList();
			Assert.Equal(points.OrderByDescending(p => p), points);
			Assert.Equal(new[] { "SomeFriendMe(Clone) Cid " + P.maxPoints }, rows.Where(r => r.StartsWith("SomeFriendMe")));
			Assert.Contains("SomeFriend(Clone) Me " + P.maxPoints, rows);
		}

		static string Sent(string name, params string[] keys)
		{
			IDictionary<string, object> data = Analytics.RecordedForTest.First(e => e.Key == name).Value;
			return string.Join(" ", keys.Select(k => data[k].ToString()));
		}
	}
}
