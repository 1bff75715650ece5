// Stand-in for NGUI's UIButtonColor (Tasharen): a button's state (normal, hover, pressed, disabled) tints its target widget.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	/// <summary>
	/// Object whose widget is tinted; this object when left empty.
	/// </summary>
	public GameObject tweenTarget;

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State currentState = State.Normal;
	Color normalColor = Color.white;
	bool initDone;

	/// <summary>
	/// Colour of the normal state; taken from the target widget the first time it is needed.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			Init();
			return normalColor;
		}
		set
		{
			Init();
			normalColor = value;
			if (currentState == State.Normal) Tint();
		}
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// Sets the state and tints the target at once (this stand-in does not fade the colour).
	/// </summary>
	public void SetState(State state, bool instant)
	{
		Init();
		if (currentState == state) return;
		currentState = state;
		Tint();
	}

	void Init()
	{
		if (initDone) return;
		initDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) normalColor = w.color;
	}

	void Tint()
	{
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w == null) return;
		switch (currentState)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = normalColor; break;
		}
	}
}
