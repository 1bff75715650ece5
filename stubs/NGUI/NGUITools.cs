// Stand-in for NGUI's NGUITools (Tasharen): finding a component on an object or above it.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// The first T on the object or its parents, enabled or not.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
