// The bosses and mini bosses the MiniBosses and Bosses crowds name, with their attacks and the pieces they split into.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterBosses()
		{
			EngineHost.RegisterPrefab("Boss_01", Bosses.Boss01);
			EngineHost.RegisterPrefab("Boss_02", Bosses.Boss02);
			EngineHost.RegisterPrefab("Boss_03", Bosses.Boss03);
			EngineHost.RegisterPrefab("Boss_04", Bosses.Boss04);
			EngineHost.RegisterPrefab("Boss_05", Bosses.Boss05);
			EngineHost.RegisterPrefab("Boss_06", Bosses.Boss06);
			EngineHost.RegisterPrefab("Enemy_MiniBoss01", Bosses.MiniBoss01);
			EngineHost.RegisterPrefab("Enemi_Mosquito_Boss", Bosses.MosquitoBoss);
			EngineHost.RegisterPrefab("BossMini_01", () => Bosses.Gunner("BossMini_01", false));
			EngineHost.RegisterPrefab("BossMini_02", Bosses.BossMini02);
			EngineHost.RegisterPrefab("BossMini_03", Bosses.BossMini03);
			// The tutorial counts nine kills for each of these: the mini boss, its two pieces and their three pieces each.
			EngineHost.RegisterPrefab("BossMini_04a", () => Bosses.Split(Bosses.Chase(Bosses.Boss("BossMini_04a", 60f, true), 3f), "BossMini_04c", 2));
			EngineHost.RegisterPrefab("BossMini_04b", () => Bosses.Gunner("BossMini_04b", true));
			EngineHost.RegisterPrefab("BossMini_04c", () => Bosses.Split(Bosses.Chase(Prefabs.Enemy("BossMini_04c", 8f), 4f), "BossMini_04d", 3));
			EngineHost.RegisterPrefab("BossMini_04d", () => Bosses.Chase(Prefabs.Enemy("BossMini_04d", 3f), 5f));
			EngineHost.RegisterPrefab("BossMini_05a", Bosses.BossMini05a);
			EngineHost.RegisterPrefab("BossMini_05b", () => Prefabs.Zombie("BossMini_05b", 6f, 5f));
		}
	}

	/// <summary>The bosses and mini bosses. A boss prefab is kept switched off, so it wakes (music, drop) only once its crowd lets it in.</summary>
	public static class Bosses
	{
		/// <summary>A crowd group of one-boss crowds, each named after its boss; the sector picks one of them at random.</summary>
		public static void Crowds(GameObject sector, string group, Crowd.CrowdKind kind, params ENEMIES[] bosses)
		{
			GameObject go = Prefabs.Child(sector, group);
			foreach (ENEMIES boss in bosses)
			{
				Crowd crowd = Prefabs.Child(go, boss.ToString()).AddComponent<Crowd>();
				crowd.kind = kind;
				var wave = new MiniCrowd { minEnemiesToDie = 1, infoEnemies = new[] { new InfoEnemy { enemyKind = boss, enemyPrefabName = string.Empty } } };
				crowd.miniCrowds = new[] { wave };
			}
		}

		/// <summary>Ring guns and falling missiles in turn.</summary>
		public static GameObject Boss01()
		{
			GameObject go = Chase(Boss("Boss_01", 150f, false), 2f);
			go.AddComponent<SwitchAttacks>().mAttacks = new[] { Attack(Off(Ring(go, 8)), 6f), Attack(Missiles(go), 6f) };
			return go;
		}

		/// <summary>Stands and sweeps its lasers (more of them each sector), calling zombies in now and then.</summary>
		public static GameObject Boss02()
		{
			GameObject go = Boss("Boss_02", 150f, false);
			Lasers(go);
			go.AddComponent<InstantateEnemySeconds>().mEnemyName = "Enemy_zombie";
			return go;
		}

		/// <summary>Interval guns, a curtain of shots with a gap, then mosquitoes called in.</summary>
		public static GameObject Boss03()
		{
			GameObject go = Chase(Boss("Boss_03", 180f, false), 1.5f);
			SwitchAtaqueBoss03 attacks = go.AddComponent<SwitchAtaqueBoss03>();
			attacks.ataque01 = Off(Ring(go, 8));
			ConfigureWeaponsBoss03Ataque01 timing = attacks.ataque01.AddComponent<ConfigureWeaponsBoss03Ataque01>();
			timing.base_init_time = 1f;
			timing.onTime = 2f;
			timing.offTime = 1f;
			attacks.ataque02 = Curtain(go);
			attacks.ataque03 = Off(Prefabs.Child(go, "Ataque03"));
			attacks.ataque03.AddComponent<Boss03Ataque03>().mEnemyName = "Enemi_MosquitoA";
			attacks.mTime01 = 6f;
			attacks.mTime02 = 6f;
			attacks.mTime03 = 3f;
			return go;
		}

		/// <summary>Ring guns, then zombies called in, with lasers from the end of that to the next call.</summary>
		public static GameObject Boss04()
		{
			GameObject go = Chase(Boss("Boss_04", 180f, false), 2f);
			SwitchAtaqueBoss04 attacks = go.AddComponent<SwitchAtaqueBoss04>();
			attacks.ataque01 = Off(Ring(go, 6));
			attacks.ataque02 = Off(Prefabs.Child(go, "Ataque02"));
			attacks.ataque02.AddComponent<Boss04Ataque03>().mEnemyName = "Enemy_zombieA";
			attacks.ataque02_final = Off(Lasers(go));
			attacks.mTime01 = 6f;
			attacks.mTime02 = 6f;
			attacks.mTime02_negativo = 3f;
			return go;
		}

		/// <summary>Missiles, a swarm of two kinds that grows each time and the curtain, on its own floor pattern.</summary>
		public static GameObject Boss05()
		{
			GameObject go = Chase(Boss("Boss_05", 200f, false), 2f);
			go.AddComponent<DynamicScenePattern>().specialPatternIndex = 0;
			GameObject swarm = Off(Prefabs.Child(go, "Swarm"));
			NewEnemiesOnEnable calls = swarm.AddComponent<NewEnemiesOnEnable>();
			calls.mEnemyName = "Enemi_MosquitoB";
			calls.mEnemyName2 = "Enemi_MosquitoA";
			calls.pairEnemies = new[] { 1, 2, 3 };
			go.AddComponent<SwitchAttacks>().mAttacks = new[] { Attack(Missiles(go), 5f), Attack(swarm, 3f), Attack(Curtain(go), 6f) };
			return go;
		}

		/// <summary>Ring guns and lasers; from the second sector on it brings a mini boss, and it splits in two on death.</summary>
		public static GameObject Boss06()
		{
			GameObject go = Split(Chase(Boss("Boss_06", 200f, false), 2.5f), "BossMini_04c", 2);
			go.AddComponent<SwitchAttacks>().mAttacks = new[] { Attack(Off(Ring(go, 8)), 6f), Attack(Off(Lasers(go)), 8f) };
			Prefabs.Child(go, "Escort").AddComponent<InstantiateBossDifficult>().prefabNames = new[] { "BossMini_01" };
			return go;
		}

		/// <summary>Stops, fires its fan of guns, spins and charges at the hero.</summary>
		public static GameObject MiniBoss01()
		{
			GameObject go = Boss("Enemy_MiniBoss01", 60f, true);
			GameObject mesh = Prefabs.Child(go, "Mesh");
			MoveToCharMisil_Boss move = go.AddComponent<MoveToCharMisil_Boss>();
			move.speed = 3f;
			move.mesh = mesh.transform;
			for (int i = -1; i <= 1; i++)
			{
				Weapon_01 gun = Prefabs.Gun<Weapon_01>(mesh, "Gun", 1f, 15f, 1);
				gun.transform.localRotation = Quaternion.Euler(0f, i * 20f, 0f);
				gun._shouldFire = false;
			}
			return go;
		}

		/// <summary>A big mosquito with interval guns all round.</summary>
		public static GameObject MosquitoBoss()
		{
			GameObject go = Boss(Prefabs.Mosquito("Enemi_Mosquito_Boss", 50f, 10f), true);
			Ring(go, 4);
			return go;
		}

		/// <summary>A chaser with interval guns all round; the split one leaves two pieces, which leave three each.</summary>
		public static GameObject Gunner(string name, bool split)
		{
			GameObject go = Chase(Boss(name, 60f, true), 3f);
			Ring(go, 4);
			return split ? Split(go, "BossMini_04c", 2) : go;
		}

		/// <summary>Stands and sweeps its lasers.</summary>
		public static GameObject BossMini02()
		{
			GameObject go = Boss("BossMini_02", 60f, true);
			Lasers(go);
			return go;
		}

		/// <summary>Flies a loop round the arena, side on, dropping missiles.</summary>
		public static GameObject BossMini03()
		{
			GameObject go = Boss("BossMini_03", 60f, true);
			GameObject path = Prefabs.Child(go, "Path");
			// Set in the arena once the mini boss is in: its corners at x -12.5 to 12.5, z -12.5 to 12.5.
			path.AddComponent<UnParentPath>().yPos = 1.5f;
			SetPathWithChildren points = path.AddComponent<SetPathWithChildren>();
			points.loop = true;
			Prefabs.Child(path, "P0").transform.localPosition = new Vector3(5f, 0f, -10f);
			Prefabs.Child(path, "P1").transform.localPosition = new Vector3(30f, 0f, -10f);
			Prefabs.Child(path, "P2").transform.localPosition = new Vector3(30f, 0f, 15f);
			Prefabs.Child(path, "P3").transform.localPosition = new Vector3(5f, 0f, 15f);
			MovePath move = go.AddComponent<MovePath>();
			move.speed = 6f;
			move.mPath = points;
			go.AddComponent<LookBossMini_03>();
			Missiles(go).SetActive(true);
			return go;
		}

		/// <summary>Leaves three of the small ones round the place where it came in.</summary>
		public static GameObject BossMini05a()
		{
			GameObject go = Chase(Boss("BossMini_05a", 60f, true), 3f);
			NewEnemyOnDied split = go.AddComponent<NewEnemyOnDied>();
			split.enemyToClone = (GameObject)Resources.Load("BossMini_05b", typeof(GameObject));
			split.Points = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				split.Points[i] = Prefabs.Child(go, "Point").transform;
				split.Points[i].localPosition = Quaternion.Euler(0f, i * 120f, 0f) * Vector3.forward * 3f;
			}
			return go;
		}

		/// <summary>A boss: it drops from the sky onto a marker with the boss drop sound and its music, carries its life bar,
		/// pulls the camera to frame it with the hero, fades out on death and counts in the statistics; a big boss dies in slow
		/// motion.</summary>
		public static GameObject Boss(string name, float life, bool mini)
		{
			return Boss(Prefabs.Enemy(name, life), mini);
		}

		static GameObject Boss(GameObject go, bool mini)
		{
			go.SetActive(false);
			go.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
			Enemy enemy = go.GetComponent<Enemy>();
			enemy.isBoss = true;
			enemy.alphaBlend = Shader.Find("Particles/Alpha Blended");
			RepositionY drop = go.AddComponent<RepositionY>();
			drop.mCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			drop.fallSound = "bossdrop";
			if (mini) go.AddComponent<MiniBossMusic>(); else go.AddComponent<BossMusic>();
			StatisticsOnDie stats = go.AddComponent<StatisticsOnDie>();
			stats.boss = !mini;
			stats.miniBoss = mini;
			go.AddComponent<UnCenterCamera>();
			if (!mini) go.AddComponent<CinematicOnDie>();
			go.AddComponent<ParticleOnDie>();
			go.AddComponent<SoundOnDie>();
			return go;
		}

		/// <summary>Chases the hero and hurts him within 3 units.</summary>
		public static GameObject Chase(GameObject go, float speed)
		{
			MoveToChar move = go.AddComponent<MoveToChar>();
			move.speed = speed;
			move.distanceDamage = 3f;
			return go;
		}

		/// <summary>On death it leaves pieces of another kind where it fell.</summary>
		public static GameObject Split(GameObject go, string prefabName, int pieces)
		{
			NewEnemyOnDiedPrefab split = go.AddComponent<NewEnemyOnDiedPrefab>();
			split.prefabName = prefabName;
			split.numEnemis = pieces;
			return go;
		}

		static Attacks Attack(GameObject attack, float time) { return new Attacks { mObject = attack, mTime = time }; }

		/// <summary>Interval guns spread all round, on a child "Ring".</summary>
		static GameObject Ring(GameObject owner, int guns)
		{
			GameObject go = Prefabs.Child(owner, "Ring");
			for (int i = 0; i < guns; i++)
				Prefabs.Gun<Weapon_intervalo>(go, "Gun", 0.3f, 12f, 1).transform.localRotation = Quaternion.Euler(0f, i * 360f / guns, 0f);
			return go;
		}

		/// <summary>Twelve guns side by side firing ahead; the attack silences seven of them at a time, leaving a gap.</summary>
		static GameObject Curtain(GameObject owner)
		{
			GameObject go = Off(Prefabs.Child(owner, "Curtain"));
			go.AddComponent<ConfigureWeaponBoss03Ataque02>();
			for (int i = 0; i < 12; i++)
				Prefabs.Gun<Weapon_01>(go, "Gun", 0.4f, 12f, 1).transform.localPosition = new Vector3(i * 1.5f - 8.25f, 0f, 0f);
			return go;
		}

		/// <summary>Missiles dropped from 20 units over the hero, one a second.</summary>
		static GameObject Missiles(GameObject owner)
		{
			GameObject go = Off(Prefabs.Child(owner, "Missiles"));
			go.AddComponent<SpawnMisiles>().cadencia = 1f;
			GameObject missile = Prefabs.Child(go, "Missile");
			missile.AddComponent<MeshRenderer>();
			missile.AddComponent<BulletBoss01>();
			return go;
		}

		/// <summary>Four lasers at right angles, turning slowly; LaserDifficult lights more of them as the difficulty rises.</summary>
		static GameObject Lasers(GameObject owner)
		{
			GameObject go = Prefabs.Child(owner, "Lasers");
			go.AddComponent<LookAround>().speed = 20f;
			LaserDifficult lasers = go.AddComponent<LaserDifficult>();
			lasers.laser01 = Laser(go, 0f);
			lasers.laser02 = Laser(go, 90f);
			lasers.laser03 = Laser(go, 180f);
			lasers.laser04 = Laser(go, 270f);
			return go;
		}

		/// <summary>A laser: its warning line shows first, then the beam burns whatever it reaches.</summary>
		static GameObject Laser(GameObject owner, float angle)
		{
			GameObject go = Prefabs.Child(owner, "Laser");
			go.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
			go.AddComponent<Weapon_laser>();
			GameObject beam = Prefabs.Child(go, "Beam");
			beam.AddComponent<MeshRenderer>();
			beam.AddComponent<BulletLaser>();
			GameObject warning = Prefabs.Child(go, "Warning");
			warning.AddComponent<MeshRenderer>();
			warning.AddComponent<BulletLaserWarning>();
			return go;
		}

		/// <summary>An attack waits switched off in the prefab until its boss's switch turns it on.</summary>
		static GameObject Off(GameObject go)
		{
			go.SetActive(false);
			return go;
		}
	}
}
