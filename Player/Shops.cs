// The shops of the GUI scene as the scene file holds them: the main menu's buttons and exit popup, the character and weapon
// carousels, win a character, the store the boot scene makes with its product ids, and the store console's catalogue.
using System.Collections.Generic;
using Prime31;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The store console: the products on sale and their prices.</summary>
		static partial void RegisterShops()
		{
			var products = new List<IAPProduct>();
			foreach (string id in ShopScreens.ProductIds())
				products.Add(new IAPProduct { productId = id, price = id.EndsWith("weapon") ? "1.99" : "0.99", currencyCode = "EUR" });
			IAP.SetCatalogue(products);
		}
	}

	public static partial class GuiScene
	{
		/// <summary>The UI camera that takes the taps, the menus; the shop screens are active in the scene, so their
		/// managers wake when GUI loads (UpdatePJ and UpdateWeapons subscribe to them), and the presenter hides them.</summary>
		static partial void Shops(ViewPresenterManageScreens presenter, GameGUIManager gui)
		{
			GameObject camera = Prefabs.Child(presenter.gameObject, "GUICamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			ShopScreens.MainMenu(presenter.screens[0], gui.startGame);
			ShopScreens.WeaponShop(presenter.screens[1]);
			ShopScreens.CharacterShop(presenter.screens[2]);
			ShopScreens.WinScreen(presenter.screens[3]);
			for (int i = 1; i <= 3; i++) presenter.screens[i].SetActive(true);
		}
	}

	public static class ShopScreens
	{
		static readonly string[] names = { "Rookie", "Ranger", "Medic", "Chef", "Pilot", "Miner", "Pirate", "Ninja", "Robot", "Viking", "Cowboy", "Diver", "Clown", "Mummy", "Alien" };

		/// <summary>Characters 1 to 15, then the double-coin weapon.</summary>
		public static string[] ProductIds()
		{
			var ids = new List<string>();
			for (int i = 1; i <= 15; i++) ids.Add("com.melvifen.franticshooter.pj" + i.ToString("00"));
			ids.Add("com.melvifen.franticshooter.doublecoinweapon");
			return ids.ToArray();
		}

		public static void Store()
		{
			InAppsManager store = new GameObject("InAppsManager").AddComponent<InAppsManager>();
			store.iosProducts = ProductIds();
			store.androidProducts = ProductIds();
		}

		/// <summary>The start panel's shop buttons, win a character and gamepad label; the exit popup Escape opens on the main screen.</summary>
		public static void MainMenu(GameObject main, GameObject startGame)
		{
			Text(Button(startGame, "ShowPJs"), "characters").AddComponent<ShowPJMenu>();
			Text(Button(startGame, "ShowWeapons"), "weapons").AddComponent<ShowArmasMenu>();
			Text(Button(startGame, "Tutorial"), "tutorial").AddComponent<LoadTutorialClick>();
			Text(Button(startGame, "RestorePurchases"), "restore_purchases").AddComponent<RestorePurchases>();
			Label(startGame, "GamePad", string.Empty).AddComponent<CheckGamePad>();
			WinACharacter win = startGame.AddComponent<WinACharacter>();
			win.winACharButton = Text(Call(Button(startGame, "WinAChar"), win, "WinACharButtonClick", JoyButtonNGUIButton.JoyButtons.ButtonY), "win_a_character");

			GameObject popUp = Prefabs.Child(main, "ExitPopUp");
			Label(popUp, "Question", "exit_question").AddComponent<localizeUIText>();
			popUp.SetActive(false);
			main.AddComponent<OpenExitPopUp>().exitPopUp = popUp;
		}

		/// <summary>The character screen: the carousel of fifteen, its camera, the buttons and the labels PJGUIManager fills.</summary>
		public static void CharacterShop(GameObject screen)
		{
			PJGUIManager shop = screen.AddComponent<PJGUIManager>();
			screen.AddComponent<PJVideoReward>();
			shop.title = Label(screen, "Title", string.Empty).GetComponent<UILabel>();
			shop.timeLabel = Label(screen, "Time", string.Empty).GetComponent<UILabel>();
			shop.buyButton = Call(Button(screen, "PJBuy"), shop, "BuyPJButton", JoyButtonNGUIButton.JoyButtons.ButtonA);
			shop.buyButtonText = Label(shop.buyButton, "Label", string.Empty).GetComponent<UILabel>();
			shop.videoButton = Call(Button(screen, "PJVideo"), shop, "VideoBuyPJButton", JoyButtonNGUIButton.JoyButtons.ButtonX);
			shop.videoButtonText = Label(shop.videoButton, "Label", string.Empty).GetComponent<UILabel>();
			shop.inviteButton = Text(Button(screen, "PJInvite"), "invite_friends");
			shop.inviteButton.AddComponent<InvitarAmigosPjGratis>();
			Arrows(screen, shop, "PJ");

			UIScrollView scroll = Scroll(screen, "PJScroll");
			GameObject grid = Grid(scroll, "PJGrid");
			shop.mCenterChild = grid.GetComponent<UIGetCenterElement>();
			for (int i = 1; i <= 15; i++)
			{
				GameObject item = Item(grid, "PJ" + i.ToString("00"));
				PJSelect pj = item.AddComponent<PJSelect>();
				pj.numPJ = i;
				pj.pjName = names[i - 1];
				item.AddComponent<PJSelectedCenterOnEnabled>();
			}

			GameObject camera = Prefabs.Child(screen, "PJCamera");
			camera.AddComponent<ScrollCamera>().mScrollView = scroll;
			shop.mCamera = camera.transform;
			Prefabs.Child(screen, "HeadMarker").AddComponent<BonePosition>().boneName = "Head";
		}

		/// <summary>The weapon screen: six weapons in carousel order (1, 6, 2, 3, 4, 5, as the camera heights and previews go), buttons.</summary>
		public static void WeaponShop(GameObject screen)
		{
			ArmasGUIManager shop = screen.AddComponent<ArmasGUIManager>();
			screen.AddComponent<WeaponsVideoReward>();
			shop.title = Label(screen, "Title", string.Empty).GetComponent<UILabel>();
			shop.description = Label(screen, "Description", string.Empty).GetComponent<UILabel>();
			shop.timeLabel = Label(screen, "Time", string.Empty).GetComponent<UILabel>();
			GameObject buy = Call(Button(screen, "ArmaBuy"), shop, "BuyArmaButton", JoyButtonNGUIButton.JoyButtons.ButtonA);
			shop.buyButtonText = Label(buy, "Label", string.Empty).GetComponent<UILabel>();
			shop.coinsSprite = Prefabs.Child(buy, "Coins");
			shop.coinsSprite.AddComponent<UISprite>();
			shop.BuyButtonVideo = Call(Button(screen, "ArmaVideo"), shop, "VideoBuyArmaButton", JoyButtonNGUIButton.JoyButtons.ButtonX);
			shop.buyButtonTextVideo = Label(shop.BuyButtonVideo, "Label", string.Empty).GetComponent<UILabel>();
			Arrows(screen, shop, "Arma");

			shop.armaSprites = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				shop.armaSprites[i] = Prefabs.Child(screen, "ArmaSprite" + i);
				shop.armaSprites[i].AddComponent<UISprite>();
			}
			shop.mCamera = Prefabs.Child(screen, "ArmaCamera").transform;

			GameObject grid = Grid(Scroll(screen, "ArmaScroll"), "ArmaGrid");
			shop.mCenterChild = grid.GetComponent<UIGetCenterElement>();
			Weapon(grid, 1, 50, "Bullets grow with the weapon level.");
			Weapon(grid, 6, 0, "Every coin you pick up counts twice.");
			Weapon(grid, 2, 250, "Heavy shots with auto fire.");
			Weapon(grid, 3, 400, "Rapid auto fire.");
			Weapon(grid, 4, 600, "Homing bullets.");
			Weapon(grid, 5, 800, "The fastest auto fire.");
		}

		/// <summary>Win a character: the draw for charPrice coins (the button greyed when short) and the way back.</summary>
		public static void WinScreen(GameObject screen)
		{
			WinACharacterManager win = screen.AddComponent<WinACharacterManager>();
			Label(screen, "Title", "win_a_character").AddComponent<localizeUIText>();
			GameObject buy = Text(Call(Button(screen, "WinBuy"), win, "PurcahseRandomCharacter", JoyButtonNGUIButton.JoyButtons.ButtonA), "win_char_price");
			win.purchaseButton = buy.GetComponent<UIButton>();
			Call(Button(screen, "WinBack"), win, "BackButton", JoyButtonNGUIButton.JoyButtons.ButtonB).GetComponent<JoyButtonNGUIButton>().isBackButton = true;
		}

		static void Weapon(GameObject grid, int number, int price, string description)
		{
			GameObject item = Item(grid, "Arma" + number);
			ArmaSelect arma = item.AddComponent<ArmaSelect>();
			item.AddComponent<ArmaSelectedCenterOnEnabled>();
			arma.numShotgun = number;
			arma.shotgunName = "shotgun0" + number;
			arma.description = description;
			arma.price = price;
		}

		/// <summary>Next and previous (D-pad and stick) and back (B and Escape) on a shop screen.</summary>
		static void Arrows(GameObject screen, MonoBehaviour shop, string prefix)
		{
			Call(Button(screen, prefix + "Next"), shop, "NextItem", JoyButtonNGUIButton.JoyButtons.DPAD_DOWN).AddComponent<JoyAxisNGUIButton>().axis = JoyAxisNGUIButton.JoyAxis.Down;
			Call(Button(screen, prefix + "Previous"), shop, "PreviousItem", JoyButtonNGUIButton.JoyButtons.DPAD_UP).AddComponent<JoyAxisNGUIButton>().axis = JoyAxisNGUIButton.JoyAxis.Up;
			Text(Call(Button(screen, prefix + "Back"), shop, "BackButton", JoyButtonNGUIButton.JoyButtons.ButtonB), "back").GetComponent<JoyButtonNGUIButton>().isBackButton = true;
		}

		/// <summary>A clipped panel that scrolls up and down.</summary>
		static UIScrollView Scroll(GameObject screen, string name)
		{
			GameObject go = Prefabs.Child(screen, name);
			UIPanel panel = go.AddComponent<UIPanel>();
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.baseClipRegion = new Vector4(0f, 0f, 200f, 300f);
			go.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			return go.GetComponent<UIScrollView>();
		}

		static GameObject Grid(UIScrollView scroll, string name)
		{
			GameObject go = Prefabs.Child(scroll.gameObject, name);
			UIGrid grid = go.AddComponent<UIGrid>();
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 100f;
			go.AddComponent<UIGetCenterElement>();
			return go;
		}

		/// <summary>A carousel item: centred when tapped, grown while centred.</summary>
		static GameObject Item(GameObject grid, string name)
		{
			GameObject go = Prefabs.Child(grid, name);
			go.AddComponent<UISprite>();
			go.AddComponent<UIGetCenterElementCenterOnClick>();
			TweenScale tween = go.AddComponent<TweenScale>();
			tween.to = new Vector3(1.2f, 1.2f, 1f);
			tween.duration = 0.3f;
			tween.enabled = false;
			return go;
		}

		/// <summary>The button's taps, and the gamepad button mapped to it, call the method on the script.</summary>
		static GameObject Call(GameObject button, MonoBehaviour target, string method, JoyButtonNGUIButton.JoyButtons joy)
		{
			button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
			button.AddComponent<JoyButtonNGUIButton>().button = joy;
			return button;
		}

		static GameObject Button(GameObject parent, string name)
		{
			GameObject go = Prefabs.Child(parent, name);
			go.AddComponent<UISprite>();
			go.AddComponent<UIButton>();
			return go;
		}

		/// <summary>The button's caption: a label whose text is a translation key.</summary>
		static GameObject Text(GameObject button, string key)
		{
			Label(button, "Label", key).AddComponent<localizeUIText>();
			return button;
		}

		static GameObject Label(GameObject parent, string name, string text)
		{
			GameObject go = Prefabs.Child(parent, name);
			go.AddComponent<UILabel>().text = text;
			return go;
		}
	}
}
