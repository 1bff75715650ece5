// Stand-in for NGUI's UIWidget (Tasharen): colour, alpha and size of a drawn element, and whether it is visible.
using UnityEngine;

public class UIWidget : UIRect
{
	Color colorValue = Color.white;
	int widthValue = 100;
	int heightValue = 100;

	public Color color { get { return colorValue; } set { colorValue = value; } }

	public override float alpha { get { return colorValue.a; } set { colorValue.a = value; } }

	/// <summary>
	/// Size in local units, centred on the object (NGUI's default centre pivot).
	/// </summary>
	public int width { get { return widthValue; } set { widthValue = value; } }

	public int height { get { return heightValue; } set { heightValue = value; } }

	public override float finalAlpha
	{
		get
		{
			UIPanel p = PanelFrom(transform);
			return p != null ? colorValue.a * p.finalAlpha : colorValue.a;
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
