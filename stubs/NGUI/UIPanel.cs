// Stand-in for NGUI's UIPanel (Tasharen): alpha of everything under it, and its clip region.
using UnityEngine;

public class UIPanel : UIRect
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	/// <summary>
	/// Clip region in local units: centre (x, y) and size (z, w).
	/// </summary>
	public Vector4 baseClipRegion = Vector4.zero;

	/// <summary>
	/// Shift of the clip region; a spring moving the panel shifts it back so the region stays put.
	/// </summary>
	public Vector2 clipOffset = Vector2.zero;

	float alphaValue = 1f;

	public override float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }

	public override float finalAlpha
	{
		get
		{
			UIPanel p = PanelFrom(transform.parent);
			return p != null ? alphaValue * p.finalAlpha : alphaValue;
		}
	}

	/// <summary>
	/// Corners of the clip region in world space: bottom-left, top-left, top-right, bottom-right.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			float cx = baseClipRegion.x + clipOffset.x;
			float cy = baseClipRegion.y + clipOffset.y;
			float hw = baseClipRegion.z * 0.5f;
			float hh = baseClipRegion.w * 0.5f;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(cx - hw, cy - hh, 0f)),
				t.TransformPoint(new Vector3(cx - hw, cy + hh, 0f)),
				t.TransformPoint(new Vector3(cx + hw, cy + hh, 0f)),
				t.TransformPoint(new Vector3(cx + hw, cy - hh, 0f)),
			};
		}
	}
}
