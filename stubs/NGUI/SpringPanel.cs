// Stand-in for NGUI's SpringPanel (Tasharen): springs a panel to a position over real time, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	/// <summary>
	/// Starts (or retargets) the spring on the panel's object.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;

		// Each millisecond closes strength/1000 of the remaining distance.
		float ms = Mathf.Round(Mathf.Min(Time.unscaledDeltaTime, 1f) * 1000f);
		float step = 1f - Mathf.Pow(1f - Mathf.Clamp01(strength * 0.001f), ms);
		Vector3 after = Vector3.Lerp(before, target, step);

		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;

		// The clip region moves back by as much, so it stays in place while the content slides.
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 moved = after - before;
			panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
