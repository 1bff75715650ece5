/*
 * Drives the character, weapon and draw shops through clicks, keys and axes on the booted game.
 * The checks read the text dump from Player.Program.Screen, the progress record, the "progress"
 * pref and the harness output. Character slots hold 100000 when owned, 0 when locked, or the
 * seconds left on a rental. Store purchases through IAP are answered after IAP.answerTime and log
 * "not completed" without granting anything.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
	public class ShopsTests
	{
		static DTOGameProgress P { get { return Harness.Progress.myProgress; } }

		/// <summary>A tap on the named button, then a moment for the screen to follow.</summary>
		static void Tap(string name, float wait = 0.3f)
		{
			// The button name is the failure message, so a missing button is named in the report.
			Assert.True(EngineHost.Click(name), name);
			EngineHost.Run(wait);
		}

		static string Screen { get { return Player.Program.Screen(); } }

		/// <summary>
		/// Reads a child of the hero's Mesh node, where the character model and guns hang.
		/// </summary>
		static GameObject Hero(string child) { return CharControlller.instance.transform.Find("Mesh/" + child).gameObject; }

		/// <summary>
		/// Read on each use, so the checks see the current input flags.
		/// </summary>
		static UICamera Ui { get { return Object.FindObjectOfType<UICamera>(); } }

		/// <summary>The store console's product ids: characters 1 to 15, then the double-coin weapon.</summary>
		internal static string Product(int index) { return Player.ShopScreens.ProductIds()[index]; }

		[Fact]
		public void BrowsingCharactersShowsTheCentredOnesNamePriceAndState()
		{
			Harness.BootMatch();
			Tap("ShowPJs");
			Assert.Contains("CharacterShop/Title: Rookie", Screen);
			Assert.Contains("CharacterShop/Time: Owned", Screen);
			Assert.Contains("PJBuy/Label: Selected", Screen);
			Tap("PJNext");
			Assert.Contains("CharacterShop/Title: Ranger", Screen);
			Assert.Contains("PJBuy/Label: 0.99 EUR", Screen);
			Assert.Contains("PJVideo/Label: Try it 2 h with a video", Screen);
			Tap("PJPrevious");
			Tap("PJPrevious");
			Assert.Contains("CharacterShop/Title: Alien", Screen);
			// The carousel's own centring moves it, and its camera follows once however often the screen opens.
			UIGetCenterElement centre = PJGUIManager.instance.mCenterChild;
			Assert.Equal(centre.springStrength, centre.transform.parent.GetComponent<SpringPanel>().strength);
			Tap("PJBack");
			Tap("ShowPJs");
			// After the screen is opened a second time there is still only one ScrollCamera
			// listener on UpdateInfo.
			Assert.Equal(1, Harness.Listeners<ScrollCamera>(PJGUIManager.instance, "UpdateInfo"));
		}

		[Fact]
		public void SelectingAnOwnedCharacterSavesItAndSwapsTheHerosModel()
		{
			Harness.BootMatch(p => p.charaters[4] = 100000);
			Tap("ShowPJs");
			Tap("PJ05");
			Assert.Contains("PJBuy/Label: Select", Screen);
			Tap("PJBuy");
			Assert.Equal(5, P.currentPJ);
			Assert.Contains("\"currentPJ\":5", PlayerPrefs.GetString("progress"));
			// Only the new pj05 clone is left under PJs, so the old model has been removed. The
			// menu then goes back to screen 0.
			Assert.Equal(new[] { "pj05(Clone)" }, Hero("PJs").transform.Cast<Transform>().Select(t => t.name));
			Assert.Equal(0, ViewPresenterManageScreens.instance.currentScreen);
		}

		[Fact]
		public void BuyingACharacterWithMoneyGrantsNothingAndTheMenuTakesInputAgain()
		{
			Harness.BootMatch();
			Tap("ShowPJs");
			Tap("PJNext");
			Tap("PJBuy");
			// While the store's answer is pending a tap reaches nothing.
			Assert.False(EngineHost.Click("PJNext"));
			// After the answer, nothing is granted and all four input flags on the UI camera are
			// back on.
			EngineHost.Run(IAP.answerTime);
			Assert.Contains("[IAP] purchase " + Product(1) + ": not completed", Harness.Output.ToString());
			Assert.Equal(0, P.charaters[1]);
			Assert.Equal(1, P.currentPJ);
			Assert.True(Ui.useTouch && Ui.useMouse && Ui.useKeyboard && Ui.useController);
			Tap("PJNext");
			Assert.Contains("CharacterShop/Title: Medic", Screen);
		}

		[Fact]
		public void RentingACharacterByVideoGrantsTwoHoursSelectedAndCountingDown()
		{
			Harness.BootMatch();
			Tap("ShowPJs");
			Tap("PJNext");
			// Waits the whole video plus 0.2 s. The video counts once in videoLifetime, and
			// character 2 is selected with 7200 seconds.
			Tap("PJVideo", Advertisement.videoLength + 0.2f);
			Assert.Equal(1, P.videoLifetime);
			Assert.Equal(2, P.currentPJ);
			Assert.InRange(P.charaters[1], 7199, 7200);
			Assert.Contains("PJBuy/Label: Selected", Screen);
			EngineHost.Run(2f);
			// After 2 more seconds the label reads 1H 59M 5x and the slot holds 7197 to 7198.
			Assert.Contains("CharacterShop/Time: Available for 1H 59M 5", Screen);
			Assert.InRange(P.charaters[1], 7197, 7198);
		}

		[Fact]
		public void InvitingFriendsUnlocksCharacterNineWhenTheDialogReportsSuccess()
		{
			Harness.BootMatch();
			Tap("ShowPJs");
			Tap("PJ09");
			// Character 9 has no buy button, only the invite.
			Assert.DoesNotContain("PJBuy", Screen);
			Tap("PJInvite");
			Assert.Equal(0, P.charaters[8]);
			// The first invite grants nothing. Only the invite after this call reports success,
			// which unlocks and selects character 9.
			FacebookCombo.CompleteNextInviteForTest();
			Tap("PJInvite");
			Assert.Equal(100000, P.charaters[8]);
			Assert.Equal(9, P.currentPJ);
			Assert.Contains("PJBuy/Label: Selected", Screen);
		}

		[Fact]
		public void WinningACharacterTakesTheCoinsAndCentresTheOneWon()
		{
			// With 600 coins the draw leaves 100. Exactly two slots are then owned: the starting
			// one and the one won.
			Harness.BootMatch(p => p._totalCoins = 600);
			Tap("WinAChar");
			Tap("WinBuy", 0.5f);
			Assert.Equal(100, P.totalCoins);
			int won = P.currentPJ;
			Assert.Equal(100000, P.charaters[won - 1]);
			Assert.Equal(2, P.charaters.Count(c => c == 100000));
			Assert.Contains("CharacterShop/Title: " + PJGUIManager.instance.currentPJScroll.pjName, Screen);
			Assert.Equal(won, PJGUIManager.instance.currentPJScroll.numPJ);
		}

		[Fact]
		public void WeaponsAreBoughtWithCoinsForTwoHoursAndSelectingOneChangesTheHerosGun()
		{
			// Buying Heavy Gun for 250 of the 300 coins leaves 50 and rents it for 7200 seconds.
			// The next gun costs more than 50, so that buy leaves coins and shotgun03 unchanged.
			Harness.BootMatch(p => p._totalCoins = 300);
			Tap("ShowWeapons", 0f);
			Assert.Contains("WeaponShop/Title: Blaster", Screen);
			Assert.Contains("ArmaBuy/Label: 50", Screen);
			Tap("Arma2");
			Assert.Contains("WeaponShop/Title: Heavy Gun", Screen);
			Assert.Contains("ArmaBuy/Label: 250", Screen);
			Tap("ArmaBuy");
			Assert.Equal(50, P.totalCoins);
			Assert.Equal(7200, P.shotgun02);
			Assert.True(Hero("Weapon02").activeSelf);
			Tap("ArmaNext");
			Tap("ArmaBuy");
			Assert.Equal(50, P.totalCoins);
			Assert.Equal(0, P.shotgun03);

			Tap("Arma1");
			Tap("ArmaBuy");
			Tap("Arma2");
			// A rented gun shows Select. Choosing it sets gun 2, shows only Weapon02 and returns
			// to screen 0.
			Assert.Contains("ArmaBuy/Label: Select", Screen);
			Tap("ArmaBuy");
			Assert.Equal(2, P.currentShotgun);
			Assert.True(Hero("Weapon02").activeSelf);
			Assert.False(Hero("Weapon01").activeSelf);
			Assert.Equal(0, ViewPresenterManageScreens.instance.currentScreen);
		}

		[Fact]
		public void AGunChosenAfterAMatchHasEveryLevelTheHeroReached()
		{
			Harness.BootMatch(p => { p.premioNotifTime = 3000; p.shotgun02 = 7200; for (int i = 0; i < 15; i++) p.charaters[i] = 300; });
			Harness.StartMatch();
			// Fifteen XP pickups bring weaponLevel to 4.
			for (int i = 0; i < 15; i++) GameManager.instance.AddWeaponXP();
			DeathTests.Die();
			// Seeds Unity's random generator so the screens after NoContinue come out the same on
			// each run.
			Random.InitState(5);
			EngineHost.Click("NoContinue");
			Tap("TryWeapons");
			Tap("Arma2");
			Tap("ArmaBuy");
			// Level 4: the side guns of level 3 and the bullets of level 4.
			Weapon_Char02 gun = Hero("Weapon02").GetComponent<Weapon_Char02>();
			Assert.True(gun.weapon01_amplio.gameObject.activeSelf && gun.weapon02_amplio.gameObject.activeSelf);
			// Compares level and first-bullet damage together, 4 and 12.
			Assert.Equal((4, 12f), (GameManager.instance.weaponLevel, gun.mBullets[0].damage));
		}

		[Fact]
		public void WeaponsTwoAndThreeRentByVideoAndWeaponSixIsSoldInTheStore()
		{
			Harness.BootMatch();
			Tap("ShowWeapons");
			Tap("Arma3");
			Tap("ArmaVideo", Advertisement.videoLength + 0.2f);
			Assert.Equal(3, P.currentShotgun);
			Assert.InRange(P.shotgun03, 7199, 7200);
			Assert.True(Hero("Weapon03").activeSelf);

			// The countdown of weapon 3 must not overwrite weapon 6's text.
			Tap("Arma6", 1.5f);
			Assert.Contains("WeaponShop/Time: Double coins", Screen);
			Assert.Contains("ArmaBuy/Label: 1.99 EUR", Screen);
			Tap("ArmaBuy");
			EngineHost.Run(IAP.answerTime);
			// Index 15 is the double-coin weapon. The failed purchase grants nothing and gun 3
			// stays selected.
			Assert.Contains("[IAP] purchase " + Product(15) + ": not completed", Harness.Output.ToString());
			Assert.Equal(0, P.shotgun06);
			Assert.Equal(3, P.currentShotgun);
		}

		[Fact]
		public void RestoringGrantsOnlyWhatWasPaidAndTheMenuTakesInputAgain()
		{
			Harness.BootMatch();
			// Index 6 is character 7. Restoring sets slot 6 to 100000 and leaves two non-zero
			// slots: that one and the starting one. Weapon 6 is not paid and stays 0.
			IAP.MarkPaidForTest(Product(6));
			Tap("RestorePurchases");
			Assert.Equal(100000, P.charaters[6]);
			Assert.Equal(2, P.charaters.Count(c => c != 0));
			Assert.Equal(0, P.shotgun06);
			Assert.True(Ui.useTouch && Ui.useMouse && Ui.useKeyboard && Ui.useController);
			Tap("ShowPJs");
			Assert.Contains("CharacterShop/Title: Pirate", Screen);
		}

		[Fact]
		public void MappedKeysPressAndReleaseTheButtonsEscapeOpensTheExitPopupAndThePadIsReported()
		{
			Harness.BootMatch();
			// The finally block clears the pad even when a check fails, so the later steps run
			// without a joystick.
			try
			{
				Assert.Contains("StartGame/GamePad: Gamepad: off", Screen);
				EngineHost.SetJoysticks("Pad");
				EngineHost.Run(1f);
				Assert.Contains("StartGame/GamePad: Gamepad: on", Screen);
			}
			finally { EngineHost.SetJoysticks(); }

			Tap("ShowPJs");
			// Button 6 acts as PJNext. After the press the arrow's sprite is white again.
			EngineHost.Key("Joystick1Button6");
			EngineHost.Run(0.3f);
			Assert.Contains("CharacterShop/Title: Ranger", Screen);
			Assert.Equal(Color.white, GameObject.Find("PJNext").GetComponent<UISprite>().color);
			// Holding the vertical axis at -1 for 0.1 s and then letting go moves one character
			// on.
			EngineHost.SetAxis("Vertical", -1f);
			EngineHost.Run(0.1f);
			EngineHost.SetAxis("Vertical", 0f);
			EngineHost.Run(0.3f);
			Assert.Contains("CharacterShop/Title: Medic", Screen);
			// The first Escape only leaves the shop for screen 0. The second one opens the exit
			// popup.
			EngineHost.Key("Escape");
			Assert.Equal(0, ViewPresenterManageScreens.instance.currentScreen);
			Assert.DoesNotContain("ExitPopUp", Screen);
			EngineHost.Key("Escape");
			Assert.Contains("MainMenu/ExitPopUp/Question: Leave the game?", Screen);
		}

		[Fact]
		public void TheDrawIsGreyAndRefusedWhenCoinsAreShort()
		{
			Harness.BootMatch(p => p._totalCoins = 600);
			// A price of 601 against 600 coins greys the button. The tap keeps the coins and stays
			// on screen 3.
			GameGlobal.Instance.global.charPrice = 601;
			Tap("WinAChar");
			Assert.Equal(Color.grey, GameObject.Find("WinBuy").GetComponent<UISprite>().color);
			Tap("WinBuy");
			Assert.Equal(600, P.totalCoins);
			Assert.Equal(3, ViewPresenterManageScreens.instance.currentScreen);
		}

		[Fact]
		public void TheBuyButtonShowsAPlaceholderAndBuysNothingUntilTheProductsLoad()
		{
			Harness.Boot(Harness.NewSave());
			// An empty catalogue, with the tutorial marked done, so the menu loads without going
			// to the tutorial.
			IAP.SetCatalogue(new List<IAPProduct>());
			Harness.Progress.myProgress.tutorialDone = 1;
			EngineHost.Run(5f);
			Tap("ShowPJs");
			Tap("PJNext");
			Assert.Contains("PJBuy/Label: ----", Screen);
			Tap("PJBuy");
			Assert.DoesNotContain("[IAP] purchase", Harness.Output.ToString());
			Assert.Equal(0, P.charaters[1]);
			Assert.False(P.userMadeINAPP);
		}

		[Fact]
		public void TheDrawNeverPicksAnOwnedOrRentedCharacter()
		{
			// Only slots 3 and 8 are at 0, slot 6 has 600 seconds of rental, and there are 500
			// coins. The draw gives character 4, leaves slot 8 at 0, and lets slot 6 only count
			// down.
			Harness.BootMatch(p =>
			{
				for (int i = 0; i < 15; i++) p.charaters[i] = 100000;
				p.charaters[3] = 0;
				p.charaters[6] = 600;
				p.charaters[8] = 0;
				p._totalCoins = 500;
			});
			Tap("WinAChar");
			Tap("WinBuy", 0.5f);
			Assert.Equal(100000, P.charaters[3]);
			Assert.Equal(4, P.currentPJ);
			Assert.Equal(0, P.charaters[8]);
			Assert.InRange(P.charaters[6], 590, 600);
		}
	}
}
