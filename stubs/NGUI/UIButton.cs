// Stand-in for NGUI's UIButton (Tasharen): runs its onClick delegates when tapped (the OnClick message).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Sent by the tap, as UICamera sends it; a disabled button does nothing.
	/// </summary>
	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}
