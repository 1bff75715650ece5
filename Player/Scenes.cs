// The engine's part: which scene and prefab builders answer which names.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The boot scene's name, registered to BootScene.Build below and passed to
		/// EngineHost.Start by Program, so the two always match.
		/// </summary>
		public const string Boot = "boot";

		public static void Register()
		{
			EngineHost.RegisterScene(Boot, BootScene.Build);
			// The match and GUI scenes answer the names dynamic_scene and GUI.
			EngineHost.RegisterScene("dynamic_scene", MatchScene.Build);
			EngineHost.RegisterScene("GUI", GuiScene.Build);
			EngineHost.RegisterPrefab("00GameGlobal", () => BootScene.Global("00GameGlobal"));

			// Zombie arguments are life, then speed: Enemy_zombie has 4 life and speed 4,
			// Enemy_zombieAAA 6 life and speed 7.
			EngineHost.RegisterPrefab("Enemy_zombie", () => Prefabs.Zombie("Enemy_zombie", 4f, 4f));
			EngineHost.RegisterPrefab("Enemy_zombieA", () => Prefabs.Zombie("Enemy_zombieA", 5f, 5f));
			EngineHost.RegisterPrefab("Enemy_zombieAA", () => Prefabs.Zombie("Enemy_zombieAA", 6f, 6f));
			EngineHost.RegisterPrefab("Enemy_zombieAAA", () => Prefabs.Zombie("Enemy_zombieAAA", 6f, 7f));
			// A shooter is a zombie given a gun: this one walks at speed 2, with cadencia 2 and
			// bullet speed 15.
			EngineHost.RegisterPrefab("Enemi_shoot", () => Prefabs.Shooter<Weapon_01>(Prefabs.Zombie("Enemi_shoot", 5f, 2f), 2f, 15f));
			EngineHost.RegisterPrefab("Enemi_shoot_granada", () => Prefabs.Shooter<Weapon_Three>(Prefabs.Zombie("Enemi_shoot_granada", 6f, 2f), 3f, 12f));
			EngineHost.RegisterPrefab("Enemy_misil", () => Prefabs.Misil("Enemy_misil", 5f, 4f));
			EngineHost.RegisterPrefab("Enemy_misil_quick", () => Prefabs.Misil("Enemy_misil_quick", 4f, 6f));
			// Mosquito arguments are life, then circular speed; the path speed is fixed inside
			// Prefabs.Mosquito.
			EngineHost.RegisterPrefab("Enemi_MosquitoA", () => Prefabs.Mosquito("Enemi_MosquitoA", 3f, 6f));
			EngineHost.RegisterPrefab("Enemi_MosquitoB", () => Prefabs.Mosquito("Enemi_MosquitoB", 4f, 8f));
			EngineHost.RegisterPrefab("Enemi_MosquitoD", () => Prefabs.Shooter<Weapon_teledirigido>(Prefabs.Mosquito("Enemi_MosquitoD", 4f, 6f), 3f, 10f));
			EngineHost.RegisterPrefab("Enemi_MosquitoF", () => Prefabs.Mosquito("Enemi_MosquitoF", 3f, 10f));
			EngineHost.RegisterPrefab("PBossLife", Prefabs.BossLife);

			EngineHost.RegisterPrefab("Coin", () => Prefabs.Loot<MonedaTrigger>("Coin"));
			EngineHost.RegisterPrefab("WeaponXP", () => Prefabs.Loot<WeaponXPTrigger>("WeaponXP"));
			EngineHost.RegisterPrefab("PowerUp01", () => Prefabs.Loot<PowerUp01Trigger>("PowerUp01"));
			EngineHost.RegisterPrefab("PointsLabel", Prefabs.PointsLabel);
			// Both floor environments share one layout; only the root object's name differs.
			EngineHost.RegisterPrefab("DynamicScene/Enviro01", () => Prefabs.Enviro("Enviro01"));
			EngineHost.RegisterPrefab("DynamicScene/Enviro02", () => Prefabs.Enviro("Enviro02"));
			// These partial methods are filled in other files; by C# rules, one with no body
			// anywhere is removed along with its call.
			RegisterBosses();
			RegisterDeath();
			RegisterShops();
			RegisterBoards();
			RegisterTutorial();
		}

		// Filled by the files of the bosses, the end screens, the shops, the leaderboards and the tutorial.
		static partial void RegisterBosses();
		static partial void RegisterDeath();
		static partial void RegisterShops();
		static partial void RegisterBoards();
		static partial void RegisterTutorial();
	}
}
