// Stand-in for NGUI's UITexture (Tasharen): keeps the texture it shows (plus the widget's colour, alpha, enabled).
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
