// Stand-in for NGUI's UIRect (Tasharen): the base of widgets and panels; their alpha and the alpha they are drawn with.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }

	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }

	/// <summary>
	/// The alpha it is drawn with: its own times that of the panels above it.
	/// </summary>
	public abstract float finalAlpha { get; }

	/// <summary>
	/// No anchors are kept by this stand-in, so there is nothing to lay out again.
	/// </summary>
	public void UpdateAnchors()
	{
	}

	/// <summary>
	/// The nearest panel on the given object or above it.
	/// </summary>
	protected static UIPanel PanelFrom(Transform t)
	{
		return t != null ? NGUITools.FindInParents<UIPanel>(t.gameObject) : null;
	}
}
