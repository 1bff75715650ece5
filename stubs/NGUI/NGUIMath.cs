// Stand-in for NGUI's NGUIMath (Tasharen): widget bounds in world space, and damping of a scroll momentum.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// World-space box around every enabled widget on the object and its children (a point at the object when there is none).
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		bool any = false;

		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			float hw = w.width * 0.5f;
			float hh = w.height * 0.5f;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 c = w.transform.TransformPoint(new Vector3(i < 2 ? -hw : hw, (i % 2) == 0 ? -hh : hh, 0f));
				min = Vector3.Min(min, c);
				max = Vector3.Max(max, c);
				any = true;
			}
		}

		if (!any) return new Bounds(trans.position, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>
	/// Lets the velocity die away for deltaTime seconds (decay rate: strength per second) and answers the distance it covered.
	/// </summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		float keep = Mathf.Exp(-strength * deltaTime);
		Vector3 travelled = velocity * ((1f - keep) / strength);
		velocity *= keep;
		return travelled;
	}
}
