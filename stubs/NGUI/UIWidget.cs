// Stand-in for NGUI's UIWidget (Tasharen): colour, alpha and size of a drawn element, and whether it is visible.
using UnityEngine;

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	/// <summary>
	/// Size in local units, centred on the object (NGUI's default centre pivot).
	/// </summary>
	public int width { get { return mWidth; } set { mWidth = value; } }

	public int height { get { return mHeight; } set { mHeight = value; } }

	public override float finalAlpha
	{
		get
		{
			UIPanel p = PanelFrom(transform);
			return p != null ? mColor.a * p.finalAlpha : mColor.a;
		}
	}

	/// <summary>
	/// Drawn: active, enabled, every panel above it enabled, and not fully transparent.
	/// </summary>
	public bool isVisible
	{
		get
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIPanel p = t.GetComponent<UIPanel>();
				if (p != null && !p.enabled) return false;
			}
			return finalAlpha > 0.001f;
		}
	}
}
