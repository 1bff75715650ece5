// Stand-in for NGUI's UILabel (Tasharen): keeps its text (plus the widget's colour, alpha, enabled).
using UnityEngine;

public class UILabel : UIWidget
{
	string textValue = "";

	public string text { get { return textValue; } set { textValue = value ?? ""; } }
}
