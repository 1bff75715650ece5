// Stand-in for NGUI's UISprite (Tasharen): a widget (colour, alpha, enabled); the sprite itself is art and not kept.
using UnityEngine;

public class UISprite : UIWidget
{
}
