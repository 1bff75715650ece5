// The dynamic_scene as the scene file holds it: the match's managers, Sector with its crowds, the floor tiles, the room,
// the hero and the main camera.
using UnityEngine;

namespace Player
{
	public static class MatchScene
	{
		public static void Build()
		{
			Managers();
			Sector sector = Sector();
			new GameObject("PoolEnemies").AddComponent<PoolEnemies>();
			DynamicScene();
			Walls();
			var grid = new GameObject("ShowPathGrid");
			grid.transform.position = new Vector3(-17.5f, 1f, -17.5f);
			ShowPathGrid points = grid.AddComponent<ShowPathGrid>();
			points._filas = 8;
			points._columnas = 8;
			points._distance = 5f;
			new GameObject("LoadEnvironment").AddComponent<LoadEnvironment>();
			new GameObject("AutoLoadGUI").AddComponent<AutoLoadGUI>().GUI_name = "GUI";

			// The room starts the match on a tap anywhere; the play button is the GUI's.
			new GameObject("ShowRoom").AddComponent<ShowRoom>().sector = sector;

			MainCamera(Hero().transform.Find("CameraTarget"));
		}

		/// <summary>The match's managers, which the tutorial has too: the game state with its sound id, the statistics and the tools.</summary>
		public static void Managers()
		{
			var manager = new GameObject("GameManager");
			manager.AddComponent<MasterAudioID>();
			manager.AddComponent<GameManager>();
			new GameObject("EndGameStatistics").AddComponent<EndGameStatistics>();
			new GameObject("StaticTools").AddComponent<StaticTools>();
		}

		/// <summary>The seven crowd groups, each with its crowds of waves; a wave ends once its quota of kills is reached.</summary>
		static Sector Sector()
		{
			var go = new GameObject("Sector");
			Sector sector = go.AddComponent<Sector>();
			Crowd(go, "CrowdsEASY", global::Crowd.CrowdKind.EASY, Wave(2, ENEMIES.Enemy_zombie, ENEMIES.Enemy_zombie, ENEMIES.Enemy_zombie));
			Crowd(go, "CrowdsA", global::Crowd.CrowdKind.A, Wave(2, ENEMIES.Enemi_MosquitoA, ENEMIES.Enemi_MosquitoA, ENEMIES.Enemy_zombieA));
			Crowd(go, "CrowdsB", global::Crowd.CrowdKind.B, Wave(2, ENEMIES.Enemi_shoot, ENEMIES.Enemi_shoot));
			Crowd(go, "CrowdsC", global::Crowd.CrowdKind.C, Wave(2, ENEMIES.Enemy_misil, ENEMIES.Enemi_shoot), Wave(1, ENEMIES.Enemi_MosquitoB));
			Bosses.Crowds(go, "MiniBosses", global::Crowd.CrowdKind.MiniBoss, ENEMIES.BossMini_01, ENEMIES.BossMini_02, ENEMIES.BossMini_03,
				ENEMIES.BossMini_04a, ENEMIES.BossMini_04b, ENEMIES.BossMini_05a, ENEMIES.Enemy_MiniBoss01, ENEMIES.Enemi_Mosquito_Boss);
			Crowd(go, "CrowdsP", global::Crowd.CrowdKind.P, Wave(2, ENEMIES.Enemi_shoot_granada, ENEMIES.Enemy_zombieAA, ENEMIES.Enemy_zombieAA));
			Bosses.Crowds(go, "Bosses", global::Crowd.CrowdKind.Boss, ENEMIES.Boss_01, ENEMIES.Boss_02, ENEMIES.Boss_03, ENEMIES.Boss_04, ENEMIES.Boss_05,
				ENEMIES.Boss_06);
			return sector;
		}

		static void Crowd(GameObject sector, string group, Crowd.CrowdKind kind, params MiniCrowd[] waves)
		{
			GameObject go = Prefabs.Child(Prefabs.Child(sector, group), group + "01");
			Crowd crowd = go.AddComponent<Crowd>();
			crowd.kind = kind;
			crowd.miniCrowds = waves;
		}

		/// <summary>Enemies with no spawn point appear 15 units around the hero.</summary>
		static MiniCrowd Wave(int quota, params ENEMIES[] kinds)
		{
			var wave = new MiniCrowd { minEnemiesToDie = quota, infoEnemies = new InfoEnemy[kinds.Length] };
			for (int i = 0; i < kinds.Length; i++)
				wave.infoEnemies[i] = new InfoEnemy { enemyKind = kinds[i], enemyPrefabName = string.Empty };
			return wave;
		}

		/// <summary>A 4x4 floor of tiles that turn into towers and holes, two walls that rise, and the patterns over them.</summary>
		static void DynamicScene()
		{
			var go = new GameObject("DynamicScene");
			DynamicScene scene = go.AddComponent<DynamicScene>();
			var tiles = new Transform[18];
			for (int i = 0; i < 16; i++)
				tiles[i] = Tile(go, "Tile" + i, new Vector3(i % 4 * 5f - 7.5f, 0f, i / 4 * 5f - 7.5f), true);
			tiles[16] = Tile(go, "WallLeft", new Vector3(-15f, -5f, 0f), false);
			tiles[17] = Tile(go, "WallRight", new Vector3(15f, -5f, 0f), false);
			PatternKind tower = PatternKind.Torre, hole = PatternKind.Hueco;
			scene.mPatters = new[]
			{
				Pattern("Corners", tiles, new[] { 0, 3, 12, 15 }, tower, tower, hole, hole),
				Pattern("Middle", tiles, new[] { 1, 2, 13, 14 }, hole, hole, tower, tower),
				Pattern("Walls", tiles, new[] { 4, 7, 8, 11, 16, 17 }, tower, hole, PatternKind.Random, PatternKind.Random, tower, tower),
			};
			scene.mSpecialPatters = new[] { Pattern("Ring", tiles, new[] { 0, 3, 12, 15 }, hole, hole, hole, hole) };
		}

		/// <summary>The arena's walls, on layer 0 just past the play area: a charge ends on them, a laser beam stops at them and bodies stop against them.</summary>
		static void Walls()
		{
			var go = new GameObject("Walls");
			for (int i = 0; i < 4; i++)
			{
				GameObject wall = Prefabs.Child(go, "Wall");
				wall.transform.position = new Vector3(i < 2 ? 0f : i * 42f - 105f, 2f, i < 2 ? i * 42f - 21f : 0f);
				wall.AddComponent<BoxCollider>().size = i < 2 ? new Vector3(44f, 8f, 2f) : new Vector3(2f, 8f, 44f);
			}
			Floor();
		}

		/// <summary>The ground under the tiles, on layer 0: its top is at the hero's feet, 2 below his middle.</summary>
		public static void Floor()
		{
			var floor = new GameObject("Floor");
			floor.transform.position = new Vector3(0f, -6f, 0f);
			floor.AddComponent<BoxCollider>().size = new Vector3(44f, 10f, 44f);
		}

		static Pattern Pattern(string name, Transform[] tiles, int[] pieces, params PatternKind[] kinds)
		{
			var pattern = new Pattern { debug_name = name, pieces = new Transform[pieces.Length], kind = kinds };
			for (int i = 0; i < pieces.Length; i++) pattern.pieces[i] = tiles[pieces[i]];
			return pattern;
		}

		static Transform Tile(GameObject parent, string name, Vector3 position, bool hueco)
		{
			GameObject go = Prefabs.Child(parent, name);
			go.layer = 28;
			go.transform.localPosition = position;
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(5f, 6f, 5f);
			box.isTrigger = true;
			if (hueco) go.AddComponent<DynamicCube_hueco>();
			else
			{
				go.AddComponent<MeshRenderer>();
				go.AddComponent<DynamicCube>();
			}
			return go.transform;
		}

		/// <summary>The hero on layer 10 with his input, guns, turrets, model and the camera's target; and the virtual joystick.</summary>
		public static GameObject Hero()
		{
			var hero = new GameObject("Hero");
			hero.layer = 10;
			hero.transform.position = new Vector3(0f, 1f, 0f);
			hero.AddComponent<Rigidbody>().useGravity = false;
			// Tall enough to meet the shots, which fly at height 2.5.
			hero.AddComponent<CapsuleCollider>().height = 4f;
			hero.AddComponent<MasterAudioID>();
			CharControlller control = hero.AddComponent<CharControlller>();
			control.speed = 5f;
			hero.AddComponent<CharInput>();
			GameObject mesh = Prefabs.Child(hero, "Mesh");
			GameObject pjs = Prefabs.Child(mesh, "PJs");
			control.mesh = mesh.transform;
			control.PJs = pjs.transform;
			control.Invencibility = Prefabs.Child(hero, "Invencibility");
			control.Invencibility.SetActive(false);

			var animation = pjs.AddComponent<Animation>();
			CharAnimation anim = hero.AddComponent<CharAnimation>();
			anim.runRight_clip = Clip(animation, "run_right");
			anim.runLeft_clip = Clip(animation, "run_left");
			anim.runUp_clip = Clip(animation, "run_up");
			anim.runDown_clip = Clip(animation, "run_down");
			anim.runNone_clip = Clip(animation, "run_none");

			UpdatePJ pj = hero.AddComponent<UpdatePJ>();
			pj.parentPJ = pjs.transform;
			pj.localScale = Vector3.one;
			pj.charPrefabNames = new string[15];
			for (int i = 0; i < 15; i++) pj.charPrefabNames[i] = "pj" + (i + 1).ToString("00");

			UpdateWeapons weapons = hero.AddComponent<UpdateWeapons>();
			Weapon_Char w1 = Prefabs.Gun<Weapon_Char>(mesh, "Weapon01", 0.15f, 40f, 11);
			w1.weapon01_amplio = Side(w1, -1f);
			w1.weapon02_amplio = Side(w1, 1f);
			Weapon_Char02 w2 = Prefabs.Gun<Weapon_Char02>(mesh, "Weapon02", 0.12f, 45f, 11);
			w2.weapon01_amplio = Side(w2, -1f);
			w2.weapon02_amplio = Side(w2, 1f);
			Weapon_Char03 w3 = Prefabs.Gun<Weapon_Char03>(mesh, "Weapon03", 0.1f, 45f, 11);
			w3.weapon01_amplio = Side(w3, -1f);
			w3.weapon02_amplio = Side(w3, 1f);
			Weapon_Char04 w4 = Prefabs.Gun<Weapon_Char04>(mesh, "Weapon04", 0.2f, 35f, 11);
			w4.weapon01_amplio = Side(w4, -1f);
			w4.weapon02_amplio = Side(w4, 1f);
			Weapon_Char05 w5 = Prefabs.Gun<Weapon_Char05>(mesh, "Weapon05", 0.08f, 50f, 11);
			w5.weapon01_amplio = Side(w5, -1f);
			w5.weapon02_amplio = Side(w5, 1f);
			Weapon_Char w6 = Prefabs.Gun<Weapon_Char>(mesh, "Weapon06", 0.15f, 40f, 11);
			w6.weapon01_amplio = Side(w6, -1f);
			w6.weapon02_amplio = Side(w6, 1f);
			weapons.Weapon01 = w1.gameObject;
			weapons.Weapon02 = w2.gameObject;
			weapons.Weapon03 = w3.gameObject;
			weapons.Weapon04 = w4.gameObject;
			weapons.Weapon05 = w5.gameObject;
			weapons.Weapon06 = w6.gameObject;

			CharaterPowerUps powerUps = hero.AddComponent<CharaterPowerUps>();
			powerUps.powerUp01 = Turrets(hero, "Turrets01", new Vector3(-1.5f, 0f, 0f), new Vector3(1.5f, 0f, 0f));
			powerUps.powerUp02 = Turrets(hero, "Turrets02", new Vector3(0f, 0f, 1.5f), new Vector3(0f, 0f, -1.5f));
			powerUps.bulletLocalScale = w1.transform.Find("Bullet");

			var cinematic = Prefabs.Child(hero, "CinematicCamera").AddComponent<Camera>();
			cinematic.enabled = false;
			hero.AddComponent<ShowCinematicCamera>().cinematicCamera = cinematic;

			GameObject target = Prefabs.Child(hero, "CameraTarget");
			target.transform.localPosition = new Vector3(0f, 2f, 0f);
			target.AddComponent<TargetCamera>().charCollider = hero.GetComponent<CapsuleCollider>();

			Joystick();
			return hero;
		}

		static AnimationClip Clip(Animation animation, string name)
		{
			var clip = new AnimationClip();
			clip.name = name;
			animation.AddClip(clip, name);
			return clip;
		}

		/// <summary>A side gun, off until weapon level 3.</summary>
		static Weapon Side(Weapon gun, float x)
		{
			Weapon_amplio side = Prefabs.Gun<Weapon_amplio>(gun.gameObject, x < 0f ? "SideGunLeft" : "SideGunRight", 0.5f, 40f, 11);
			side.transform.localPosition = new Vector3(x, 0f, 0f);
			side.gameObject.SetActive(false);
			return side;
		}

		/// <summary>A power-up: turrets that aim at the nearest enemy, off until picked up.</summary>
		static GameObject Turrets(GameObject hero, string name, params Vector3[] places)
		{
			GameObject go = Prefabs.Child(hero, name);
			foreach (Vector3 place in places)
			{
				Weapon_01 turret = Prefabs.Gun<Weapon_01>(go, "Turret", 0.08f, 40f, 11);
				turret.transform.localPosition = place;
				turret.gameObject.AddComponent<LookToEnemyPowerUp>();
			}
			go.SetActive(false);
			return go;
		}

		/// <summary>The joystick pad, in pixels under its own orthographic camera; it faces away so the pad's x reads mirrored, as the script expects.</summary>
		static void Joystick()
		{
			// Away from the arena, so the pad's collider is never in the hero's way.
			var root = new GameObject("VirtualJoyRoot");
			root.transform.position = new Vector3(0f, 0f, -1000f);
			var cam = Prefabs.Child(root, "JoyCamera").AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = Screen.height / 2f;
			cam.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
			GameObject pad = Prefabs.Child(root, "VirtualJoy");
			pad.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			pad.AddComponent<BoxCollider>();
			pad.AddComponent<MeshRenderer>();
			VirtualJoy joy = pad.AddComponent<VirtualJoy>();
			joy.cam2d = cam;
			GameObject knob = Prefabs.Child(pad, "Knob");
			knob.AddComponent<MeshRenderer>();
			joy.movableTrans = knob.transform;
		}

		/// <summary>Camera.main: fits its view to the screen and follows the target from above and behind.</summary>
		public static Camera MainCamera(Transform target)
		{
			var go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.transform.position = target.position + Vector3.up * 32f - Vector3.forward * 16f;
			Camera cam = go.AddComponent<Camera>();
			AdjustFOV fov = go.AddComponent<AdjustFOV>();
			fov.mainCamera = cam;
			fov.quadFOV = 30f;
			go.AddComponent<SmoothCam>().target = target;
			return cam;
		}
	}
}
