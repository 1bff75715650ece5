// The GUI scene as the scene file holds it: the screens' presenter, the main menu root with GameGUIManager's panels and the
// match HUD; the shops, win-a-character and pause roots are left empty for their own screens.
using UnityEngine;

namespace Player
{
	public static partial class GuiScene
	{
		public static void Build()
		{
			var root = new GameObject("UI Root");
			root.AddComponent<UIPanel>();
			ViewPresenterManageScreens presenter = root.AddComponent<ViewPresenterManageScreens>();
			GameObject main = Prefabs.Child(root, "MainMenu");
			// The order of this array is relied on: DeathAndPause takes screens[5] as the pause
			// screen, so inserting or reordering entries moves the pause contents. Every entry but
			// the main menu is built switched off.
			presenter.screens = new[] { main, Screen(root, "WeaponShop"), Screen(root, "CharacterShop"), Screen(root, "WinACharacter"), Screen(root, "Unused"), Screen(root, "Pause") };

			GameObject manager = Prefabs.Child(main, "GameGUIManager");
			GameGUIManager gui = manager.AddComponent<GameGUIManager>();
			// The two video-reward scripts sit on the same object as GameGUIManager.
			manager.AddComponent<ExtraLifeVideoReward>();
			manager.AddComponent<FreeCoinsVideoReward>();

			gui.startGame = Prefabs.Child(main, "StartGame");
			Label(gui.startGame, "HighScore", string.Empty).AddComponent<ShowHighScore>();
			Label(gui.startGame, "TapToPlay", "tap_to_play").AddComponent<localizeUIText>();
			Prefabs.Child(gui.startGame, "ButtonPlayGame").AddComponent<ButtonPlayGame>();

			gui.inGame = Prefabs.Child(main, "InGame");
			Hud(gui.inGame);

			// The continue and game-over screens' contents come with their own screens.
			gui.endGame = Prefabs.Child(main, "EndGame");
			// Both continue buttons are only bare children here; DeathAndPause adds their sprites,
			// UIButton click handlers and captions, so they must exist before that call.
			gui.coinsCointuedButton = Prefabs.Child(gui.endGame, "ContinueCoins");
			gui.videoCointuedButton = Prefabs.Child(gui.endGame, "ContinueVideo");
			gui.endGame02 = Prefabs.Child(main, "EndGame02");
			// DeathAndPause reads offers 0 to 5 by index and switches each off, so fewer than six
			// slots would throw there.
			gui.endGame02_opt = new GameObject[6];
			for (int i = 0; i < 6; i++) gui.endGame02_opt[i] = Prefabs.Child(gui.endGame02, "Option" + i);
			gui.freeCoinsReward = Prefabs.Child(gui.endGame02, "FreeCoinsReward");
			gui.freeCoinsRewardLabel = Label(gui.freeCoinsReward, "Label", string.Empty).GetComponent<UILabel>();
			gui.proxRegaloLabel = Label(gui.endGame02, "NextGift", string.Empty).GetComponent<UILabel>();
			gui.unPauseLabel = Label(main, "UnPause", string.Empty).GetComponent<UILabel>();
			// These run last because they read the fields set above (endGame, endGame02, the
			// option slots) and presenter.screens.
			DeathAndPause(presenter, gui);
			Shops(presenter, gui);
			Leaderboards(presenter, gui);
		}

		// Filled by the files of the end and pause screens, the shops and menus, and the leaderboards.
		static partial void DeathAndPause(ViewPresenterManageScreens presenter, GameGUIManager gui);
		static partial void Shops(ViewPresenterManageScreens presenter, GameGUIManager gui);
		static partial void Leaderboards(ViewPresenterManageScreens presenter, GameGUIManager gui);

		/// <summary>
		/// Switched off at creation, so at start only the main menu shows until the presenter turns
		/// another screen on.
		/// </summary>
		static GameObject Screen(GameObject root, string name)
		{
			GameObject go = Prefabs.Child(root, name);
			go.SetActive(false);
			return go;
		}

		/// <summary>The match HUD under the in-game panel: a landscape and a portrait layout, switched to fit the screen, and the damage overlay.</summary>
		public static void Hud(GameObject inGame)
		{
			GameObject landscape = Prefabs.Child(inGame, "Landscape");
			GameObject portrait = Prefabs.Child(inGame, "Portrait");
			// Both layouts get the same HUD elements; nguiAspectRatios then picks which one is
			// shown.
			HudLayout(landscape);
			HudLayout(portrait);
			nguiAspectRatios ratios = inGame.AddComponent<nguiAspectRatios>();
			ratios.landscapeObject = landscape;
			ratios.portaitObject = portrait;
			GameObject damage = Prefabs.Child(inGame, "CharDamage");
			damage.AddComponent<UISprite>();
			damage.AddComponent<ShowCharDamage>();
		}

		static void HudLayout(GameObject layout)
		{
			Pulse(Label(layout, "Points", string.Empty)).AddComponent<ShowPoints>();
			Pulse(Label(layout, "Coins", string.Empty)).AddComponent<ShowCoins>();
			GameObject level = Label(layout, "WeaponLevel", string.Empty);
			// Pulse returns the same object, so GetComponent finds the TweenScale it just added
			// and hands it to ShowWeaponLevel.
			level.AddComponent<ShowWeaponLevel>().mTween = Pulse(level).GetComponent<TweenScale>();
			GameObject levelUp = Label(layout, "WeaponLevelUp", "level_up");
			levelUp.AddComponent<localizeUIText>();
			// The level-up label carries both a scale pulse and an alpha tween fading it to 0.
			Pulse(levelUp).AddComponent<TweenAlpha>().to = 0f;
			levelUp.AddComponent<ShowWeaponLevelUp>();
			GameObject xp = Prefabs.Child(layout, "WeaponXP");
			xp.AddComponent<UISlider>();
			Pulse(xp).AddComponent<ShowWeaponXP>();
			GameObject life = Prefabs.Child(layout, "CharLife");
			CharLife charLife = life.AddComponent<CharLife>();
			// The slider sits on the same object as CharLife, with the Hurt sprite as a child.
			charLife.mSlider = life.AddComponent<UISlider>();
			charLife.mChild = Prefabs.Child(life, "Hurt");
			charLife.mChild.AddComponent<UISprite>();
			Label(layout, "Sector", string.Empty).AddComponent<ShowSector>();
		}

		/// <summary>
		/// Adds a scale tween to 1.3 on x and y, leaving z at 1, and returns the object for
		/// chaining.
		/// </summary>
		static GameObject Pulse(GameObject go)
		{
			go.AddComponent<TweenScale>().to = new Vector3(1.3f, 1.3f, 1f);
			return go;
		}

		/// <summary>
		/// The text is either empty, for labels a Show script fills, or a translation key when
		/// localizeUIText is added afterwards.
		/// </summary>
		static GameObject Label(GameObject parent, string name, string text)
		{
			GameObject go = Prefabs.Child(parent, name);
			go.AddComponent<UILabel>().text = text;
			return go;
		}
	}
}
