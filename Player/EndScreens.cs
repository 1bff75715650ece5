// The continue, game-over and pause screens of the GUI scene, and the start of Unity's Ads service.
using UnityEngine;
using UnityEngine.Advertisements;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Unity's built-in Ads service starts the SDK at launch with the project's game id; the game never calls it.</summary>
		static partial void RegisterDeath()
		{
			Advertisement.Initialize("1234567");
			// The heroes' models: a body whose colour the damage flash tints.
			for (int i = 1; i <= 15; i++)
			{
				string name = "pj" + i.ToString("00");
				EngineHost.RegisterPrefab("BathedPJ/" + name, () => { var go = new GameObject(name); go.AddComponent<MeshRenderer>(); return go; });
			}
		}
	}

	public static partial class GuiScene
	{
		static partial void DeathAndPause(ViewPresenterManageScreens presenter, GameGUIManager gui)
		{
			// Continue: pay ten coins a weapon level (the button greyed when short), watch a video, or give up.
			Label(gui.endGame, "Title", "continue").AddComponent<localizeUIText>();
			CoinsColor tint = Tapped(gui.coinsCointuedButton, gui, "ContinueCoins").AddComponent<CoinsColor>();
			tint.enabledColor = Color.white;
			tint.disabledColor = Color.grey;
			Label(gui.coinsCointuedButton, "Price", string.Empty).AddComponent<ShowContinuePrice>().onlyPrice = false;
			Caption(Tapped(gui.videoCointuedButton, gui, "ContinueVideo"), "continue_video");
			Caption(Tapped(Prefabs.Child(gui.endGame, "NoContinue"), gui, "NoContinue"), "no_thanks");

			// Game over: the best score, play again, and one offer of six.
			Label(gui.endGame02, "Title", "game_over").AddComponent<localizeUIText>();
			Label(gui.endGame02, "HighScore", string.Empty).AddComponent<ShowHighScore>();
			Caption(Tapped(Prefabs.Child(gui.endGame02, "PlayAgain"), gui, "ResetGame"), "play_again");
			GameObject[] offers = gui.endGame02_opt;
			Caption(Prefabs.Child(offers[0], "TryWeapons"), "try_weapons").AddComponent<ShowArmasMenu>();
			gui.tryCharLabel = Caption(Tapped(Prefabs.Child(offers[1], "TryCharacter"), gui, "TryCharacter"), "try_character").GetComponentInChildren<UILabel>();
			gui.tryCharTexture = Prefabs.Child(offers[1], "Character").AddComponent<UITexture>();
			gui.charTextures = new Texture2D[15];
			for (int i = 0; i < 15; i++) gui.charTextures[i] = new Texture2D(256, 256) { name = "pj" + (i + 1).ToString("00") };
			Caption(Tapped(Prefabs.Child(offers[2], "FreeCoins"), gui, "FreeCoins"), "free_coins");
			WinACharacter win = offers[3].AddComponent<WinACharacter>();
			win.winACharButton = Caption(Tapped(Prefabs.Child(offers[3], "WinACharButton"), win, "WinACharButtonClick"), "win_a_character");
			Caption(Prefabs.Child(offers[4], "TryCharacters"), "try_characters").AddComponent<ShowPJMenu>();
			Caption(Tapped(Prefabs.Child(offers[5], "Gift"), gui, "RegaloButton"), "gift");
			foreach (GameObject offer in offers) offer.SetActive(false);
			gui.endGame.SetActive(false);
			gui.endGame02.SetActive(false);

			// The pause button on the match HUD; the pause screen shown over it, with the resume button.
			Caption(Prefabs.Child(gui.inGame, "PauseButton"), "pause").AddComponent<PauseButton>();
			GameObject pause = presenter.screens[5];
			Label(pause, "Title", "paused").AddComponent<localizeUIText>();
			Caption(Prefabs.Child(pause, "Resume"), "resume").AddComponent<ResumePause>();
		}

		/// <summary>A tapped sprite whose button calls the method on the target script.</summary>
		static GameObject Tapped(GameObject go, MonoBehaviour target, string method)
		{
			go.AddComponent<UISprite>();
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
			return go;
		}

		/// <summary>The button's caption: a label whose text is a translation key.</summary>
		static GameObject Caption(GameObject button, string key)
		{
			Label(button, "Label", key).AddComponent<localizeUIText>();
			return button;
		}
	}
}
