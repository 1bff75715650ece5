using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Determines how the object will play.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Which direction to animate the values.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse, Toggle and Forward are fixed at -1, 0 and 1.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Action to perform when the AND condition fails.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// Action to perform after the tween completes
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values line up with Direction: -1 goes with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
