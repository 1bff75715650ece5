/*
 * Lets a gamepad button press an NGUI button, and for a back button the Escape key as well. Start
 * picks a joystick 1 key code for the chosen button according to the platform. Update shows the
 * pressed tint on key down; on key up it restores the normal tint and runs the UIButton's onClick
 * delegates. UIButtonColor and UIButton must both be on the same object.
 */
using UnityEngine;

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

	public JoyButtons button;

	private KeyCode mKey;

	/// <summary>
	/// These field defaults are the same as the mapping used on tvOS, Android and iOS.
	/// </summary>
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
		if (Application.platform == RuntimePlatform.tvOS || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			mKey_A = KeyCode.Joystick1Button14;
			mKey_B = KeyCode.Joystick1Button13;
			mKey_X = KeyCode.Joystick1Button15;
			mKey_Y = KeyCode.Joystick1Button12;
			mKey_DPAD_UP = KeyCode.Joystick1Button4;
			mKey_DPAD_DOWN = KeyCode.Joystick1Button6;
			mKey_DPAD_LEFT = KeyCode.Joystick1Button7;
			mKey_DPAD_RIGHT = KeyCode.Joystick1Button5;
		}
		else
		{
			// On other platforms only the four face buttons move to buttons 0–3. The D-pad keeps
			// its defaults from the fields.
			mKey_A = KeyCode.Joystick1Button0;
			mKey_B = KeyCode.Joystick1Button1;
			mKey_X = KeyCode.Joystick1Button2;
			mKey_Y = KeyCode.Joystick1Button3;
		}
		if (button == JoyButtons.ButtonA)
		{
			mKey = mKey_A;
		}
		if (button == JoyButtons.ButtonB)
		{
			mKey = mKey_B;
		}
		if (button == JoyButtons.ButtonX)
		{
			mKey = mKey_X;
		}
		if (button == JoyButtons.ButtonY)
		{
			mKey = mKey_Y;
		}
		if (button == JoyButtons.DPAD_UP)
		{
			mKey = mKey_DPAD_UP;
		}
		if (button == JoyButtons.DPAD_DOWN)
		{
			mKey = mKey_DPAD_DOWN;
		}
		if (button == JoyButtons.DPAD_LEFT)
		{
			mKey = mKey_DPAD_LEFT;
		}
		if (button == JoyButtons.DPAD_RIGHT)
		{
			mKey = mKey_DPAD_RIGHT;
		}
	}

	private void Update()
	{
		// Escape is checked in addition to mKey, so a back button answers to both.
		if (isBackButton)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
			}
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
				EventDelegate.Execute(GetComponent<UIButton>().onClick);
			}
		}
		if (Input.GetKeyDown(mKey))
		{
			GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
		}
		// The click fires on release, so holding the key only shows the pressed tint.
		if (Input.GetKeyUp(mKey))
		{
			GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
			EventDelegate.Execute(GetComponent<UIButton>().onClick);
		}
	}
}
