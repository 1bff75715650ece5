using UnityEngine;

public class PauseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Joystick button 15 is treated the same as tapping the pause button.
		if(Input.GetKeyDown(KeyCode.JoystickButton15)) OnClick();
	}

	void OnClick(){
		// The time scale is set near zero, not to zero, so time-scaled updates still advance very
		// slightly while the pause screen shows.
		Time.timeScale = 0.0001F;

		ViewPresenterManageScreens mPresenter = ViewPresenterManageScreens.instance;
		// Screen 5 is shown additively over the running scene; ResumePause hides the same index.
		mPresenter.ShowAdittiveSceen(5);
	}
}
