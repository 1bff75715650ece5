using UnityEngine;

/// <summary>
/// Lets a gamepad button press and release an NGUI button, so menus work without touch.
/// </summary>
public class JoyButtonNGUIButton : MonoBehaviour
{
	public enum JoyButtons
	{
		ButtonA,
		ButtonB,
		ButtonX,
		ButtonY,
		DPAD_UP,
		DPAD_DOWN,
		DPAD_LEFT,
		DPAD_RIGHT
	}

	public bool isBackButton;

	public JoyButtonNGUIButton.JoyButtons button;

	private KeyCode mKey;

	private KeyCode mKey_A = KeyCode.Joystick1Button14;

	private KeyCode mKey_B = KeyCode.Joystick1Button13;

	private KeyCode mKey_X = KeyCode.Joystick1Button15;

	private KeyCode mKey_Y = KeyCode.Joystick1Button12;

	private KeyCode mKey_DPAD_UP = KeyCode.Joystick1Button4;

	private KeyCode mKey_DPAD_DOWN = KeyCode.Joystick1Button6;

	private KeyCode mKey_DPAD_LEFT = KeyCode.Joystick1Button7;

	private KeyCode mKey_DPAD_RIGHT = KeyCode.Joystick1Button5;

	private void Start()
	{
		// On tvOS, Android and iPhone the face buttons and D-pad use the higher joystick button
		// numbers; elsewhere only the four face buttons are remapped and the D-pad keeps its field
		// defaults.
		if (Application.platform == RuntimePlatform.tvOS || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.mKey_A = KeyCode.Joystick1Button14;
			this.mKey_B = KeyCode.Joystick1Button13;
			this.mKey_X = KeyCode.Joystick1Button15;
			this.mKey_Y = KeyCode.Joystick1Button12;
			this.mKey_DPAD_UP = KeyCode.Joystick1Button4;
			this.mKey_DPAD_DOWN = KeyCode.Joystick1Button6;
			this.mKey_DPAD_LEFT = KeyCode.Joystick1Button7;
			this.mKey_DPAD_RIGHT = KeyCode.Joystick1Button5;
		}
		else
		{
			this.mKey_A = KeyCode.Joystick1Button0;
			this.mKey_B = KeyCode.Joystick1Button1;
			this.mKey_X = KeyCode.Joystick1Button2;
			this.mKey_Y = KeyCode.Joystick1Button3;
		}
		// Exactly one branch matches, so mKey ends up as the key for the chosen enum value.
		if (this.button == JoyButtonNGUIButton.JoyButtons.ButtonA)
		{
			this.mKey = this.mKey_A;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.ButtonB)
		{
			this.mKey = this.mKey_B;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.ButtonX)
		{
			this.mKey = this.mKey_X;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.ButtonY)
		{
			this.mKey = this.mKey_Y;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.DPAD_UP)
		{
			this.mKey = this.mKey_DPAD_UP;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.DPAD_DOWN)
		{
			this.mKey = this.mKey_DPAD_DOWN;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.DPAD_LEFT)
		{
			this.mKey = this.mKey_DPAD_LEFT;
		}
		if (this.button == JoyButtonNGUIButton.JoyButtons.DPAD_RIGHT)
		{
			this.mKey = this.mKey_DPAD_RIGHT;
		}
	}

	private void Update()
	{
		// A back button also answers Escape, which Android reports for its system back key.
		if (this.isBackButton)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				base.GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
			}
			// The click fires on release, not on press, so holding the key does not repeat it.
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				base.GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
				EventDelegate.Execute(base.GetComponent<UIButton>().onClick);
			}
		}
		// This runs for back buttons too, so such a button answers both Escape and its mapped key.
		if (Input.GetKeyDown(this.mKey))
		{
			base.GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
		}
		if (Input.GetKeyUp(this.mKey))
		{
			base.GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
			EventDelegate.Execute(base.GetComponent<UIButton>().onClick);
		}
	}
}
