// The Tutorial scene as the scene file holds it: the match's managers on a still floor, the sector the tutorial starts,
// TutorialManager with its hints, triggers, enemies, weapon XP and power-up, StartTutorial, the hero and the camera. The HUD
// is the GUI scene's, which the tutorial loads once the hero has learnt to move and fight (state 17).
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterTutorial()
		{
			EngineHost.RegisterScene("Tutorial", TutorialScene.Build);
		}
	}

	public static class TutorialScene
	{
		/// <summary>The hints' translation keys, in the order of the states that show them.</summary>
		static readonly string[] Hints =
		{
			"tuto_move", "tuto_flick", "tuto_marks", "tuto_stop", "tuto_fire", "tuto_enemies", "tuto_wave",
			"tuto_xp", "tuto_level", "tuto_hits", "tuto_miniboss", "tuto_powerup", "tuto_done",
		};

		public static void Build()
		{
			MatchScene.Managers();
			Sector();
			new GameObject("PoolEnemies").AddComponent<PoolEnemies>();
			// The floor stays flat: no tiles, and one empty pattern for the timer that picks one now and then.
			new GameObject("DynamicScene").AddComponent<DynamicScene>().mPatters = new[] { new Pattern() };
			MatchScene.Floor();
			new GameObject("StartTutorial").AddComponent<StartTutorial>();

			// The tutorial's hero cannot be hurt, and runs fast enough for the hints that ask for a speed over 22.4.
			GameObject hero = MatchScene.Hero();
			CharControlller control = hero.GetComponent<CharControlller>();
			control.isTuto = true;
			control.speed = 20f;
			MatchScene.MainCamera(hero.transform.Find("CameraTarget"));

			var root = new GameObject("TutorialRoot");
			root.AddComponent<UIPanel>();
			GameObject hints = Prefabs.Child(root, "Hints");

			var go = new GameObject("TutorialManager");
			TutorialManager tutorial = go.AddComponent<TutorialManager>();
			tutorial.objects = new GameObject[Hints.Length];
			for (int i = 0; i < Hints.Length; i++)
			{
				tutorial.objects[i] = Prefabs.Child(hints, "Hint" + (i + 1).ToString("00"));
				tutorial.objects[i].AddComponent<UILabel>().text = Hints[i];
				tutorial.objects[i].AddComponent<localizeUIText>();
				tutorial.objects[i].SetActive(false);
			}
			tutorial.triggers = new GameObject[4];
			tutorial.enemies = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = new Vector3(i % 2 == 0 ? -10f : 10f, 1f, i < 2 ? 10f : -10f);
				tutorial.triggers[i] = Prefabs.Child(go, "Mark" + (i + 1));
				tutorial.triggers[i].transform.position = corner;
				var box = tutorial.triggers[i].AddComponent<BoxCollider>();
				box.size = new Vector3(3f, 4f, 3f);
				box.isTrigger = true;
				tutorial.triggers[i].AddComponent<TutoTrigger01>();
				tutorial.enemies[i] = Prefabs.Zombie("Enemy_zombie", 4f, 4f);
				tutorial.enemies[i].transform.position = corner * 0.8f;
				tutorial.enemies[i].SetActive(false);
			}
			tutorial.xpObjects = Row(Loot<WeaponXPTrigger>("WeaponXP", 5), -6f);
			tutorial.xpObjects2 = Row(Loot<WeaponXPTrigger>("WeaponXP", 5), 6f);
			// The tutorial's power-up always gives the turrets.
			tutorial.powerUp = Loot<PowerUp01Trigger>("PowerUp01", 1)[0];
			tutorial.powerUp.GetComponentInChildren<PowerUp01Trigger>().forceRand = 0.1f;
			tutorial.powerUp.transform.position = new Vector3(0f, 1.3f, 10f);
		}

		/// <summary>The tutorial's sector skips its easy crowd (the tutorial's own four enemies take its place) and sends one crowd
		/// of nine zombies; the other groups hold a crowd with no waves, where the sector stays while the later steps run.</summary>
		static void Sector()
		{
			var go = new GameObject("Sector");
			go.AddComponent<Sector>().avoidCrowdindex = 0;
			foreach (string group in new[] { "CrowdsEASY", "CrowdsB", "CrowdsC", "MiniBosses", "CrowdsP", "Bosses" })
				Prefabs.Child(Prefabs.Child(go, group), group + "01").AddComponent<Crowd>();
			Crowd crowd = Prefabs.Child(Prefabs.Child(go, "CrowdsA"), "CrowdsA01").AddComponent<Crowd>();
			crowd.miniCrowds = new[] { Wave(), Wave(), Wave() };
		}

		static MiniCrowd Wave()
		{
			var wave = new MiniCrowd { minEnemiesToDie = 3, infoEnemies = new InfoEnemy[3] };
			for (int i = 0; i < 3; i++) wave.infoEnemies[i] = new InfoEnemy { enemyKind = ENEMIES.Enemy_zombie, enemyPrefabName = string.Empty };
			return wave;
		}

		/// <summary>Pick-ups laid in the scene: they never time out.</summary>
		static GameObject[] Loot<T>(string name, int count) where T : Component
		{
			var loot = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				loot[i] = Prefabs.Loot<T>(name);
				loot[i].GetComponent<PickUpRemove>().isTuto = true;
			}
			return loot;
		}

		static GameObject[] Row(GameObject[] loot, float z)
		{
			for (int i = 0; i < loot.Length; i++) loot[i].transform.position = new Vector3(i * 4f - 8f, 1.3f, z);
			return loot;
		}
	}
}
