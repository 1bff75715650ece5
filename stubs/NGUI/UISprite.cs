// Stand-in for NGUI's UISprite (Tasharen): keeps its sprite name (plus the widget's colour, alpha, enabled).
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";
}
