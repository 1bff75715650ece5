using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Switches the GUI between its screens: 0 main menu (the match HUD), 1 weapon shop, 2 character
/// shop, 3 win a character; 5 is the pause overlay, shown additively over the current screen.
/// </summary>
public class ViewPresenterManageScreens : MonoBehaviour {

	public static ViewPresenterManageScreens instance { get; private set; }

	/// <summary>
	/// Indexed by screen number; only the current screen and the additive ones shown are active.
	/// </summary>
	public GameObject[] screens;
	public int currentScreen = 0;

	/// <summary>
	/// Raised the frame after a screen switch, then cleared, so each caller's handler runs once.
	/// </summary>
	public event EventHandler opaqueFinished;

	List<int> additiveShown = new List<int>();
	/// <summary>
	/// Additive screens hidden by a forward switch; a switch back shows them again, so the pause
	/// overlay returns after a visit to a shop.
	/// </summary>
	List<int> additiveHidden = new List<int>();

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Screens may be active in the scene so their managers wake with it (UpdatePJ and UpdateWeapons
	/// reach the shops' instances once GUI loads); all but the current one are hidden here.
	/// </summary>
	void Start () {
		for (int i = 0; i < screens.Length; i++)
			if (i != currentScreen)
				screens[i].SetActive(false);
	}

	public void ShowScreen (ScreenMainType screen, bool back = false) {
		ShowScreen((int)screen, back);
	}

	/// <summary>
	/// Hides the current screen and the additive ones, then shows screen index; with back set the
	/// additive screens hidden on the way out are shown again.
	/// </summary>
	public void ShowScreen (int index, bool back) {
		foreach (int i in additiveShown) {
			screens[i].SetActive(false);
			if (!additiveHidden.Contains(i))
				additiveHidden.Add(i);
		}
		additiveShown.Clear();

		screens[currentScreen].SetActive(false);
		currentScreen = index;
		screens[currentScreen].SetActive(true);

		if (back) {
			List<int> _restore = new List<int>(additiveHidden);
			additiveHidden.Clear();
			foreach (int i in _restore)
				ShowAdittiveSceen(i);
		}

		StartCoroutine(_OpaqueFinished());
	}

	/// <summary>
	/// Waits a frame so callers can subscribe right after ShowScreen; the handlers are taken off
	/// before they run.
	/// </summary>
	IEnumerator _OpaqueFinished () {
		yield return null;
		EventHandler _handler = opaqueFinished;
		opaqueFinished = null;
		if (_handler != null)
			_handler(this, EventArgs.Empty);
	}

	public void ShowAdittiveSceen (int index) {
		screens[index].SetActive(true);
		if (!additiveShown.Contains(index))
			additiveShown.Add(index);
	}

	public void UnShowAdittiveSceen (int index) {
		screens[index].SetActive(false);
		additiveShown.Remove(index);
		additiveHidden.Remove(index);
	}
}
