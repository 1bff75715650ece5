using UnityEngine;

public class ResumePause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Undoes PauseButton: restores the game, then hides additive screen 5.
	/// </summary>
	void OnClick(){
		GameGUIManager.instance.UnPauseGame();
		ViewPresenterManageScreens mPresenter = ViewPresenterManageScreens.instance;
		mPresenter.UnShowAdittiveSceen(5);
	}
}
