using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BossTests
	{
		static string Out { get { return Harness.Output.ToString(); } }

		static CharControlller Hero { get { return CharControlller.instance; } }

		static Crowd CrowdOf(string boss) { return Sector.instance.miniBosses.Concat(Sector.instance.bosses).First(c => c.name == boss); }

		/// <summary>A match whose sector starts with the named boss's crowd.</summary>
		static void BossFirst(string boss)
		{
			Harness.BootMatch();
			Sector.instance.crowdsEASY = new[] { CrowdOf(boss) };
			Harness.StartMatch();
		}

		/// <summary>A match with no crowds, and the named boss let in at a place of the test's choosing.</summary>
		static Enemy Spawn(string boss, Vector3 at)
		{
			Harness.BootMatch();
			Sector.instance.DEBUG_NoCrowds = true;
			Harness.StartMatch();
			Enemy enemy = PoolEnemies.instance.PoolEnemy(boss).GetComponent<Enemy>();
			enemy.transform.position = at;
			Sector.instance.CreatedManualEnemy(enemy);
			enemy.gameObject.SetActive(true);
			return enemy;
		}

		static int Count(string text) { return Out.Split('\n').Count(l => l.StartsWith(text)); }

		static bool On(Enemy boss, string attack) { return boss.transform.Find(attack).gameObject.activeSelf; }

		[Fact]
		public void ABossCrowdWaitsForTheArenaToClearThenItsBossDropsInAndItsAttacksCycle()
		{
			BossFirst("Boss_03");
			Hero.isTuto = true;
			Enemy left = PoolEnemies.instance.PoolEnemy("Enemy_zombie").GetComponent<Enemy>();
			Sector.instance.CreatedManualEnemy(left);
			left.gameObject.SetActive(true);
			left.currentLife = 1000f;
			EngineHost.Run(8f);
			Assert.Equal(new[] { left }, Sector.currentEnemies);
			Assert.DoesNotContain("bossdrop", Out);

			left.Damage(2000f);
			EngineHost.Run(1.9f);
			Assert.Empty(Sector.currentEnemies);
			EngineHost.Run(0.5f);
			Enemy boss = Sector.currentEnemies.Single();
			Assert.Equal("Boss_03(Clone)", boss.name);
			Assert.True(boss.transform.Find("HighLight(Clone)").gameObject.activeSelf);
			Assert.Equal((1, 1), (Count("[MasterAudio] event bossdrop"), Count("[MasterAudio] event bossmusic")));
			EngineHost.Run(2f);
			Assert.InRange(boss.transform.position.y, 1f, 1.5f);

			// Interval guns all round, then the curtain with a gap of seven silent guns, then a call for mosquitoes.
			EngineHost.Run(3f);
			Assert.True(On(boss, "Ring") && !On(boss, "Curtain") && !On(boss, "Ataque03"));
			Assert.Contains(Object.FindObjectsOfType<Bullet>(), b => b.gameObject.layer == 1 && b.running);
			EngineHost.Run(6f);
			Assert.True(!On(boss, "Ring") && On(boss, "Curtain") && !On(boss, "Ataque03"));
			Assert.Equal(7, boss.transform.Find("Curtain").GetComponentsInChildren<Weapon>().Count(w => !w.shouldFire));
			EngineHost.Run(6f);
			Assert.True(!On(boss, "Ring") && !On(boss, "Curtain") && On(boss, "Ataque03"));
			EngineHost.Run(1f);
			Assert.Contains(Sector.currentEnemies, e => e.name == "Enemi_MosquitoA(Clone)");
			EngineHost.Run(2.1f);
			Assert.True(On(boss, "Ring") && !On(boss, "Ataque03"));
		}

		[Fact]
		public void TheLifeBarFallsWithEachHitAndTheCameraFramesTheHeroAndTheBoss()
		{
			BossFirst("Boss_02");
			Hero.isTuto = true;
			EngineHost.Run(7f);
			Enemy boss = Sector.currentEnemies.Single();
			UISlider bar = boss.GetComponentInChildren<BossLife>().mSlider;
			SmoothCam cam = Camera.main.GetComponent<SmoothCam>();
			var bars = new List<float>();
			for (int i = 0; i < 4; i++)
			{
				EngineHost.Run(1f);
				bars.Add(bar.value);
				Assert.Equal(boss.currentLife / boss._currentLifeStatic, bar.value, 2);
			}
			Assert.True(bars[0] < 1f && bars.Zip(bars.Skip(1), (a, b) => b < a).All(x => x));
			// The camera's target leaves the hero for the point half way to the boss, and zooms in while the hero is in view.
			Vector3 half = (Hero.transform.position + boss.transform.position) / 2f;
			Assert.Null(cam.target.parent);
			Assert.True(Vector2.Distance(new Vector2(half.x, half.z), new Vector2(cam.target.position.x, cam.target.position.z)) < 1f);
			Assert.Equal((27f, 13.5f), (cam.height, cam.distance));

			boss.Damage(1000f);
			EngineHost.Run(4f);
			Assert.Equal(0f, bar.value);
			Assert.Equal(Hero.transform, cam.target.parent);
		}

		[Fact]
		public void KillingTheBossesSlowsTimeDropsCoinsCountsThemAndTheNextSectorIsHarder()
		{
			Harness.BootMatch();
			Sector.instance.miniBosses = new[] { CrowdOf("BossMini_04a") };
			Sector.instance.bosses = new[] { CrowdOf("Boss_01") };
			Harness.StartMatch();
			Hero.isTuto = true;
			var seen = new HashSet<Enemy>();
			for (int i = 0; i < 60 * 120 && Sector.instance.difficult < 2; i++)
			{
				EngineHost.Step();
				seen.UnionWith(Sector.currentEnemies);
				// The hero's gun, quicker: whatever is in the arena falls, the bosses as soon as they have landed.
				if (i % 30 == 0)
					foreach (Enemy e in Sector.currentEnemies.Where(e => e.gameObject.activeInHierarchy && e.transform.position.y < 2f).ToArray())
						e.Damage(1000f);
			}
			// The boss has just died: the new sector has begun, and time runs at 5 % for 2.5 s, then the coins fall.
			Assert.Equal((2, 0.05f), (Sector.instance.difficult, Time.timeScale));
			var coins = new HashSet<MonedaTrigger>(Object.FindObjectsOfType<MonedaTrigger>());
			EngineHost.Run(3f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(11, Object.FindObjectsOfType<MonedaTrigger>().Count(c => !coins.Contains(c)));
			// One mini boss in two pieces, each in three: the nine kills the tutorial counts.
			Assert.Equal((1, 2, 6), (seen.Count(e => e.name == "BossMini_04a(Clone)"), seen.Count(e => e.name == "BossMini_04c(Clone)"), seen.Count(e => e.name == "BossMini_04d(Clone)")));
			Assert.Equal((1, 1), (Harness.Progress.myProgress.numMiniBosses, Harness.Progress.myProgress.numBosses));
			string[] events = Out.Split('\n').SkipWhile(l => !l.StartsWith("Boss died 0")).ToArray();
			Assert.Equal("[MasterAudio] event ingamemusic", events[1].Split(" (")[0]);
			Assert.Contains("[MasterAudio] event bullet_time (id -1)", events);
			EngineHost.Run(4f);
			Assert.Contains("Crowd EASY\\n\\ndifficulty: 2", Player.Program.Screen());
		}

		[Fact]
		public void Boss05CallsOnePairAtFirstAndItsDeathBringsBackTheRandomFloor()
		{
			Enemy boss = Spawn("Boss_05", new Vector3(10f, 1.5f, 10f));
			Hero.isTuto = true;
			GameObject swarm = boss.transform.Find("Swarm").gameObject;
			for (int i = 0; i < 60 * 20 && !swarm.activeSelf; i++) EngineHost.Step();
			EngineHost.Run(0.55f);
			Assert.Equal(2, Sector.currentEnemies.Count(e => e != boss));

			boss.Damage(1000f);
			bool towers = false;
			for (int i = 0; i < 60 * 12 && !towers; i++)
			{
				EngineHost.Step();
				towers = Object.FindObjectsOfType<DynamicCube_hueco>().Any(t => t.torre.activeSelf);
			}
			Assert.True(towers);
		}

		[Fact]
		public void AttacksTakeTurnsOnTheirTimes()
		{
			Enemy boss04 = Spawn("Boss_04", new Vector3(10f, 1.5f, 10f));
			Enemy boss01 = PoolEnemies.instance.PoolEnemy("Boss_01").GetComponent<Enemy>();
			boss01.gameObject.SetActive(true);
			Hero.isTuto = true;
			var seen = new List<string>();
			foreach (float t in new[] { 1f, 4f, 5f, 3f, 1.2f, 1.8f, 6f })
			{
				EngineHost.Run(t);
				seen.Add(string.Concat(new[] { On(boss04, "Ring"), On(boss04, "Ataque02"), On(boss04, "Lasers"), On(boss01, "Ring"), On(boss01, "Missiles") }.Select(on => on ? "1" : "0")));
			}
			// Boss_04 after 3 s: ring 6 s, then its call for zombies 6 s with the lasers for its last 3 s and on through the
			// next ring. Boss_01 after 2 s: ring 6 s, missiles 6 s, and a pause of 0.5 s with the last attack kept on.
			Assert.Equal(new[] { "00000", "10010", "01001", "01101", "01101", "10110", "01001" }, seen);
		}

		[Fact]
		public void ALaserWarnsThenBurnsTheHeroInItsBeamEveryFifthOfASecondAndMoreLasersComeEachSector()
		{
			Enemy boss = Spawn("BossMini_02", new Vector3(0f, 1.5f, -10f));
			LaserDifficult lasers = boss.GetComponentInChildren<LaserDifficult>();
			Assert.Equal("1000", string.Concat(new[] { lasers.laser01, lasers.laser02, lasers.laser03, lasers.laser04 }.Select(l => l.activeSelf ? "1" : "0")));
			Transform beam = lasers.laser01.transform.Find("Beam");
			// The hero keeps in the line of the first laser as it turns, 8 units out.
			System.Action<float> inBeam = seconds =>
			{
				for (int i = 0; i < seconds * 60f; i++)
				{
					Hero.transform.position = new Vector3(beam.position.x, 1f, beam.position.z) + beam.forward * 8f;
					EngineHost.Step();
				}
			};
			inBeam(3f);
			Assert.Equal(0.5f, lasers.laser01.transform.Find("Warning").localScale.x);
			Assert.Equal(0, Count("[MasterAudio] event character_pain"));
			inBeam(0.4f);
			Assert.Equal(2, Count("[MasterAudio] event character_pain"));
			Hero.transform.position += Vector3.Cross(Vector3.up, beam.forward) * 5f;
			EngineHost.Run(1f);
			Assert.Equal(2, Count("[MasterAudio] event character_pain"));

			Sector.instance.difficult = 4;
			lasers = PoolEnemies.instance.PoolEnemy("BossMini_02").GetComponentInChildren<LaserDifficult>(true);
			lasers.transform.parent.gameObject.SetActive(true);
			Assert.Equal("1111", string.Concat(new[] { lasers.laser01, lasers.laser02, lasers.laser03, lasers.laser04 }.Select(l => l.activeSelf ? "1" : "0")));
		}

		[Fact]
		public void MissilesFallOnWhereTheHeroStoodAndGoOutWithTheirBoss()
		{
			Enemy boss = Spawn("BossMini_03", new Vector3(10f, 1.5f, 10f));
			Hero.transform.position = new Vector3(3f, 1f, 0f);
			// The next missile, as it is dropped over the hero.
			System.Func<BulletBoss01> dropped = () =>
			{
				BulletBoss01 m;
				while ((m = boss.GetComponentInChildren<SpawnMisiles>().mBullets.FirstOrDefault(b => b.running && b.transform.position.y > 20f)) == null) EngineHost.Step();
				return m;
			};
			Assert.Equal(new Vector3(3f, 0f, 0f), Vector3.Scale(dropped().transform.position, new Vector3(1f, 0f, 1f)));
			EngineHost.Run(1.05f);
			Assert.Equal(1, Count("[MasterAudio] event character_pain"));

			// The next one has just been dropped over him; he steps 3 units aside, and it lands where he stood.
			Assert.Contains(boss.GetComponentInChildren<SpawnMisiles>().mBullets, m => m.running && m.transform.position.x == 3f);
			Hero.transform.position = new Vector3(6f, 1f, 0f);
			EngineHost.Run(1f);
			Assert.Equal(1, Count("[MasterAudio] event character_pain"));

			BulletBoss01 missile = dropped();
			boss.Damage(1000f);
			EngineHost.Run(1.5f);
			Assert.False(missile.gameObject.activeInHierarchy);
			Assert.Equal(1, Count("[MasterAudio] event character_pain"));
		}
	}
}
