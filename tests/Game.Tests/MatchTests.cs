/*
 * Plays a match step by step and checks starting, movement and aiming, crowd and sector order,
 * loot, saved equipment, screen layout and audio log lines. FirstActiveEnemy steps until an enemy
 * is active, and Pick moves a loot object onto the hero to collect it. Long loops advance the
 * engine one step at a time with a cap, so a game that never reaches the awaited state fails an
 * assert instead of hanging. MatchRulesTests calls GameManager, Sector and hero methods directly
 * after boot to pin the rules for drops, weapon XP, difficulty and damage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class MatchTests
	{
		static Transform Hero { get { return CharControlller.instance.transform; } }

		internal static Enemy FirstActiveEnemy()
		{
			// Gives up after 600 steps, after which First throws if no enemy is active.
			for (int i = 0; i < 600 && !Sector.currentEnemies.Any(e => e.gameObject.activeInHierarchy); i++) EngineHost.Step();
			return Sector.currentEnemies.First(e => e.gameObject.activeInHierarchy);
		}

		static void Pick(GameObject loot)
		{
			loot.transform.position = Hero.position;
			EngineHost.Run(0.1f);
		}

		[Fact]
		public void ThePlayButtonStartsTheMatchWithItsMusicAndHud()
		{
			// A key while the logo plays starts nothing, and leaves the play button there.
			Harness.BootMatch(p =>
			{
				while (SceneManager.sceneCount < 2 || Time.timeSinceLevelLoad < 1.5f) EngineHost.Step();
				// BootMatch runs setup before its own wait, so this key press lands while can_play
				// is still 0.
				Assert.Equal(0, GameGlobal.Instance.global.can_play);
				EngineHost.Key("Space");
			});
			Assert.Equal(GameManager.GameState.Start, GameManager.instance.gameState);
			Assert.Contains("[MasterAudio] event ingamemusic", Harness.Output.ToString());
			Assert.Contains("StartGame/TapToPlay: Tap to play", Player.Program.Screen());

			Harness.StartMatch();
			Assert.Equal(GameManager.GameState.InGame, GameManager.instance.gameState);
			string screen = Player.Program.Screen();
			Assert.Contains("InGame/Landscape/Points: 0 P", screen);
			Assert.Contains("InGame/Landscape/Coins: 0", screen);
			Assert.Contains("InGame/Landscape/WeaponLevel: 1", screen);
			Assert.DoesNotContain("TapToPlay", screen);
		}

		[Fact]
		public void TheHeroMovesWithTheAxesOrTheJoystickAndFiresAtTheNearestEnemy()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			Weapon gun = Hero.GetComponentInChildren<Weapon>();
			Assert.False(gun.shouldFire);
			EngineHost.SetAxis("Horizontal", 1f);
			EngineHost.Run(0.5f);
			EngineHost.SetAxis("Horizontal", 0f);
			// Half a second on the horizontal axis moves the hero to an x between 2 and 3.5.
			Assert.InRange(Hero.position.x, 2f, 3.5f);

			// Switching to the joystick makes a touch 60 px above the pad's centre move the hero
			// along z; the empty SetTouches call releases it.
			Harness.Progress.useJoystick = 1;
			Vector3 pad = VirtualJoy.instance.transform.position;
			EngineHost.SetTouches(new Touch { fingerId = 0, position = new Vector2(pad.x, pad.y + 60f), phase = TouchPhase.Moved });
			EngineHost.Run(0.5f);
			EngineHost.SetTouches();
			Assert.InRange(Hero.position.z, 2f, 3.5f);

			Enemy enemy = FirstActiveEnemy();
			EngineHost.Run(0.5f);
			// The hero should face the nearest active enemy on the ground plane, within 15°.
			Vector3 nearest = Sector.currentEnemies.Where(e => e.gameObject.activeInHierarchy).OrderBy(e => (e.transform.position - Hero.position).sqrMagnitude).First().transform.position;
			Vector3 toEnemy = nearest - Hero.position;
			toEnemy.y = 0f;
			Assert.True(Vector3.Angle(CharControlller.instance.mesh.forward, toEnemy) < 15f);
			Assert.True(gun.shouldFire);
			Assert.Contains(Object.FindObjectsOfType<Bullet>(), b => b.gameObject.layer == 11 && b.running);
		}

		[Fact]
		public void CrowdsComeInSectorOrderAndTheNextSectorIsHarder()
		{
			Harness.BootMatch();
			var crowds = new List<int>();
			int zombiesLeftAtA = -1;
			Sector.instance.NewCrowd += c =>
			{
				crowds.Add(c);
				// Records how many zombies are still in the list when crowd 1 arrives.
				if (c == 1) zombiesLeftAtA = Sector.currentEnemies.Count(e => e.name == "Enemy_zombie(Clone)");
			};
			Harness.StartMatch();
			// Once it has started, neither a key nor the play button starts it again.
			EngineHost.Key("Space");
			// Click returns false when the play button can no longer be clicked.
			Assert.False(EngineHost.Click("ButtonPlayGame"));
			EngineHost.Run(1.5f);
			// The label text holds a literal backslash-n sequence, so the search string escapes
			// the backslash.
			Assert.Contains("Crowd EASY\\n\\ndifficulty: 1", Player.Program.Screen());
			for (int i = 0; i < 60 * 240 && CharControlller.instance.damage == 0f; i++) EngineHost.Step();
			Assert.True(CharControlller.instance.damage > 0f);

			// From here the hero is shielded, as after a pick-up, so that he lives through the whole sector.
			CharControlller.instance.isTuto = true;
			bool towers = false, holes = false, back = false, shot = false;
			var changed = new HashSet<DynamicCube_hueco>();
			// Runs until the sector's difficulty reaches 2 and a tile that showed a tower or hole
			// has returned to floor, giving up after 60 * 400 steps.
			for (int i = 0; i < 60 * 400 && (Sector.instance.difficult < 2 || !back); i++)
			{
				EngineHost.Step();
				shot |= Object.FindObjectsOfType<Bullet>().Any(b => b.gameObject.layer == 1 && b.running);
				foreach (DynamicCube_hueco tile in Object.FindObjectsOfType<DynamicCube_hueco>())
				{
					towers |= tile.torre.activeSelf;
					holes |= tile.hueco.activeSelf;
					if (tile.torre.activeSelf || tile.hueco.activeSelf) changed.Add(tile);
					else back |= changed.Contains(tile) && tile.suelo.activeSelf;
				}
			}
			// The boss's slow motion stretches the new sector's 4 s wait.
			EngineHost.Run(7f);
			// Crowds come as 0, 1, 3, 4, 5 and 6, then 0 again in the harder sector, so crowd 2
			// does not appear.
			Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 0 }, crowds.Take(7));
			Assert.InRange(zombiesLeftAtA, 0, 1);
			Assert.Equal((true, true, true, true), (shot, towers, holes, back));
			Assert.Contains("difficulty: 2", Player.Program.Screen());
			Assert.Contains("Extra enemy difficult", Harness.Output.ToString());
			// A zombie instance remains in the pool, including inactive ones.
			Assert.Contains(PoolEnemies.instance.GetComponentsInChildren<Enemy>(true), e => e.name == "Enemy_zombie(Clone)");
		}

		[Fact]
		public void KillsScoreAndLootIsPickedUpOnContactOrVanishes()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			// Picked up before the first crowd comes near.
			Pick(PoolEnemies.instance.PoolCoin());
			Assert.Contains("InGame/Landscape/Coins: 1", Player.Program.Screen());
			Assert.Equal(1, Harness.Progress.myProgress.totalCoins);
			// Ten XP at five a level raise the weapon from 1 to 3, which also turns on both side
			// guns.
			for (int i = 0; i < 10; i++) Pick(PoolEnemies.instance.PoolXP());
			Assert.Equal(3, GameManager.instance.weaponLevel);
			Assert.Contains("InGame/Landscape/WeaponLevel: 3", Player.Program.Screen());
			Assert.Contains("InGame/Landscape/WeaponLevelUp: Level up!", Player.Program.Screen());
			Assert.True(Hero.Find("Mesh/Weapon01/SideGunLeft").gameObject.activeSelf);
			Assert.True(Hero.Find("Mesh/Weapon01/SideGunRight").gameObject.activeSelf);
			GameObject powerUp = PoolEnemies.instance.PoolPowerUp();
			// forceRand fixes the power-up's roll: 0.1 gives the turrets and 0.9 the
			// invincibility.
			powerUp.GetComponentInChildren<PowerUp01Trigger>().forceRand = 0.1f;
			Pick(powerUp);
			Assert.True(Hero.Find("Turrets01").gameObject.activeSelf);
			powerUp = PoolEnemies.instance.PoolPowerUp();
			powerUp.GetComponentInChildren<PowerUp01Trigger>().forceRand = 0.9f;
			Pick(powerUp);
			EngineHost.Run(0.5f);
			Assert.True(CharControlller.instance.Invencibility.activeSelf);

			// Waits for the first kill, which gives +4 points.
			for (int i = 0; i < 1200 && GameManager.instance.currentPoints == 0; i++) EngineHost.Step();
			string screen = Player.Program.Screen();
			Assert.Contains("PointsLabel(Clone): +4P", screen);
			Assert.Contains("InGame/Landscape/Points: 4 P", screen);

			GameObject coin = PoolEnemies.instance.PoolCoin();
			// Loot left out of reach is still there at 9.5 s and gone by 10.1 s.
			coin.transform.position = Hero.position + new Vector3(10f, 0f, 10f);
			EngineHost.Run(9.5f);
			Assert.True(coin.activeSelf);
			EngineHost.Run(0.6f);
			Assert.False(coin.activeSelf);
		}

		[Fact]
		public void TheSavedGunAndCharacterAreUsedAndGunSixDropsTwoCoins()
		{
			// Character 3 lives in index 2, which is why that entry is raised and the hero wears
			// pj03.
			Harness.BootMatch(p => { p.currentShotgun = 6; p.currentPJ = 3; p.charaters[2] = 100000; });
			Assert.True(Hero.Find("Mesh/Weapon06").gameObject.activeSelf);
			Assert.False(Hero.Find("Mesh/Weapon01").gameObject.activeSelf);
			Assert.NotNull(Hero.Find("Mesh/PJs/pj03(Clone)"));

			Harness.StartMatch();
			Enemy enemy = FirstActiveEnemy();
			// With this seed, a kill with gun 6 drops two coins placed 2 units apart on x.
			Random.InitState(1);
			enemy.Damage(1000f);
			MonedaTrigger[] coins = Object.FindObjectsOfType<MonedaTrigger>();
			Assert.Equal(2, coins.Length);
			Assert.Equal(2f, Mathf.Abs(coins[0].transform.position.x - coins[1].transform.position.x), 3);
		}

		[Fact]
		public void AnotherScreenRefitsTheCameraAndSwitchesTheHudLayout()
		{
			Harness.BootMatch();
			Harness.StartMatch();
			Camera cam = Camera.main;
			Assert.Equal(30f, cam.fieldOfView);
			try
			{
				EngineHost.SetScreen(1080, 1920);
				EngineHost.Run(0.5f);
				// A 1080x1920 portrait screen widens the 30° field of view by 1920/1080, giving
				// about 53.33°.
				Assert.Equal(30f * 1920f / 1080f, cam.fieldOfView, 3);
				string screen = Player.Program.Screen();
				Assert.Contains("InGame/Portrait/Points", screen);
				Assert.DoesNotContain("InGame/Landscape/Points", screen);
				EngineHost.SetOrientation(DeviceOrientation.LandscapeRight);
				EngineHost.Run(0.5f);
				Assert.Contains("InGame/Landscape/Points", Player.Program.Screen());
				// Only the shown layout's scripts listen, however often the layout has switched; the sector labels of both
				// listen once each, so the hidden one is up to date when shown.
				GameManager game = GameManager.instance;
				Assert.Equal(new[] { 1, 1, 1, 1, 1, 2 }, new[]
				{
					Harness.Listeners<ShowCoins>(game, "CoinsChanged"), Harness.Listeners<ShowPoints>(game, "PointsChanged"),
					Harness.Listeners<ShowWeaponLevel>(game, "OnWeaponLevelChanged"), Harness.Listeners<ShowWeaponLevelUp>(game, "OnWeaponLevelChanged"),
					Harness.Listeners<ShowWeaponXP>(game, "OnWeaponXPChanged"), Harness.Listeners<ShowSector>(Sector.instance, "NewCrowd"),
				});
				EngineHost.Run(1f);
				EngineHost.SetOrientation(DeviceOrientation.Portrait);
				EngineHost.Run(0.5f);
				Assert.Contains("InGame/Portrait/Sector: Crowd EASY", Player.Program.Screen());
			}
			finally { EngineHost.SetScreen(1920, 1080); }
		}

		[Fact]
		public void SoundsReachMasterAudioWithTheIdOfTheirObject()
		{
			Harness.BootMatch();
			// Each log line carries the audio id of the object that played the sound: the manager,
			// the enemy, the hero or the boss.
			int manager = GameManager.instance.GetComponent<MasterAudioID>().ma_ID;
			Assert.Contains("[MasterAudio] event ingamemusic (id " + manager + ")", Harness.Output.ToString());
			Harness.StartMatch();
			Enemy enemy = FirstActiveEnemy();
			enemy.Damage(1f);
			Assert.Contains("[MasterAudio] event enemyimpact (id " + enemy.GetComponent<MasterAudioID>().ma_ID + ")", Harness.Output.ToString());
			Pick(PoolEnemies.instance.PoolCoin());
			Assert.Contains("[MasterAudio] event coinpick (id " + Hero.GetComponent<MasterAudioID>().ma_ID + ")", Harness.Output.ToString());
			// A boss's music, the first time it comes in.
			GameObject boss = PoolEnemies.instance.PoolEnemy("BossMini_02");
			boss.SetActive(true);
			Assert.Contains("[MasterAudio] event minibossmusic (id " + boss.GetComponent<MasterAudioID>().ma_ID + ")", Harness.Output.ToString());
		}
	}

	public class MatchRulesTests
	{
		/// <summary>
		/// FindObjectsOfType returns only active objects, so this counts the loot currently in
		/// play.
		/// </summary>
		static int Active<T>() where T : Object { return Object.FindObjectsOfType<T>().Length; }

		[Fact]
		public void EverySeventhKillDropsAPowerUpInsteadOfACoinOrXpAndTheNextComesAfter20Seconds()
		{
			Harness.BootMatch();
			Enemy enemy = PoolEnemies.instance.PoolEnemy("Enemy_zombie").GetComponent<Enemy>();
			enemy.transform.position = new Vector3(10f, 1f, 10f);
			for (int kill = 1; kill <= 7; kill++)
			{
				// Alternating the seed gets both coin and XP drops, so seven kills leave 3 coins,
				// 3 XP and the one power-up from the seventh.
				Random.InitState(kill % 2);
				GameManager.instance.EnemyIsDead(enemy);
			}
			Assert.Equal((3, 3, 1), (Active<MonedaTrigger>(), Active<WeaponXPTrigger>(), Active<PowerUp01Trigger>()));
			// Kills 8 to 14 add no second power-up, because the next one waits 20 s.
			for (int kill = 8; kill <= 14; kill++) GameManager.instance.EnemyIsDead(enemy);
			Assert.Equal(1, Active<PowerUp01Trigger>());
			EngineHost.Run(20.1f);
			Assert.Equal(7, GameManager.instance.enemyCount);
		}

		[Fact]
		public void FiveXpRaiseTheWeaponLevelUpTo20AndAHitLosesTheXpOnly()
		{
			Harness.BootMatch();
			var levels = new List<int>();
			GameManager.instance.OnWeaponLevelChanged += levels.Add;
			// Four XP and then a hit leave level 1 with 0 XP, so the hit costs XP and no level.
			for (int i = 0; i < 4; i++) GameManager.instance.AddWeaponXP();
			CharControlller.instance.Damage(1f);
			Assert.Equal((1, 0), (GameManager.instance.weaponLevel, GameManager.instance.weaponXP));
			for (int i = 0; i < 100; i++) GameManager.instance.AddWeaponXP();
			Assert.Equal((20, 0), (GameManager.instance.weaponLevel, GameManager.instance.weaponXP));
			// 100 XP pass levels 2 to 20 and stop at 20; the 5 XP beyond what level 20 needs fire
			// the event once more with 20.
			Assert.Equal(Enumerable.Range(2, 19).Append(20), levels);
		}

		[Fact]
		public void EachDifficultyStepAddsTwoExtraEnemiesToAWaveAndLifeToEachEnemy()
		{
			Harness.BootMatch();
			// Setting difficulty 2 before the start makes the first crowd show difficulty 3, with
			// four extra enemies (two per step) for a total of 7, and zombies at 18 life.
			Sector.instance.difficult = 2;
			Harness.StartMatch();
			EngineHost.Run(4.5f);
			Assert.Equal(4, Harness.Output.ToString().Split('\n').Count(l => l == "Extra enemy difficult"));
			Assert.Equal(7, Sector.currentEnemies.Count);
			Assert.All(Sector.currentEnemies.Where(e => e.name == "Enemy_zombie(Clone)"), e => Assert.Equal(18f, e.currentLife));
			Assert.Contains("Crowd EASY\\n\\ndifficulty: 3", Player.Program.Screen());
		}

		[Fact]
		public void HitsAddDamageByDifficultyUpToDeathAt3()
		{
			Harness.BootMatch();
			CharControlller hero = CharControlller.instance;
			hero.Damage(1f);
			Assert.Equal(1f, hero.damage);
			Sector.instance.difficult = 2;
			hero.Damage(1f);
			// At difficulty 2 a hit adds 1.5, giving 2.5; the next hit stops at the cap of 3,
			// which kills the hero and reaches PreEndGame after 2 s.
			Assert.Equal(2.5f, hero.damage);
			hero.Damage(1f);
			Assert.Equal(3f, hero.damage);
			Assert.Contains("[MasterAudio] event character_death", Harness.Output.ToString());
			EngineHost.Run(2.1f);
			Assert.Equal(GameManager.GameState.PreEndGame, GameManager.instance.gameState);
		}
	}
}
