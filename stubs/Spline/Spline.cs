// Stand-in for the Spline path helper (MoveOnPath, EasingType): moves at constant speed along a Catmull-Rom curve through the points.
using UnityEngine;

public enum EasingType {
	Linear
}

public static class Spline {

	// Samples per section when measuring the curve's length.
	const int Steps = 10;

	// Moves currentPosition towards the point at pathPosition (0..1 of the path's length) by at most
	// maxSpeed a second; pathPosition steps on by 1/smoothnessFactor each time that point is within
	// this frame's reach. Linear easing leaves pathPosition as it is, so easeIn/easeOut change nothing.
	public static Vector3 MoveOnPath(Vector3[] pts, Vector3 currentPosition, ref float pathPosition, float maxSpeed, float smoothnessFactor, EasingType ease, bool easeIn, bool easeOut) {
		float step = maxSpeed * Time.deltaTime;
		pathPosition = Mathf.Clamp01(pathPosition);
		Vector3 goal = InterpConstantSpeed(pts, pathPosition);
		while ((goal - currentPosition).magnitude <= step && pathPosition < 1f) {
			pathPosition = Mathf.Clamp01(pathPosition + 1f / smoothnessFactor);
			goal = InterpConstantSpeed(pts, pathPosition);
		}
		return Vector3.MoveTowards(currentPosition, goal, step);
	}

	// The point at fraction t of the curve's length, found from its length sampled section by section.
	static Vector3 InterpConstantSpeed(Vector3[] pts, float t) {
		float[] lengths = new float[(pts.Length - 1) * Steps + 1];
		Vector3 prev = pts[0];
		for (int i = 1; i < lengths.Length; i++) {
			Vector3 p = PointAt(pts, i / (float)Steps);
			lengths[i] = lengths[i - 1] + (p - prev).magnitude;
			prev = p;
		}
		float target = t * lengths[lengths.Length - 1];
		int k = 1;
		while (k < lengths.Length - 1 && lengths[k] < target) {
			k++;
		}
		float piece = lengths[k] - lengths[k - 1];
		float f = piece > 0f ? (target - lengths[k - 1]) / piece : 0f;
		return PointAt(pts, (k - 1 + f) / Steps);
	}

	// g runs from 0 (first point) to pts.Length - 1 (last point); the end points count twice as
	// control points, so the curve starts and ends on them.
	static Vector3 PointAt(Vector3[] pts, float g) {
		int last = pts.Length - 1;
		int section = Mathf.Min(Mathf.FloorToInt(g), last - 1);
		float u = g - section;
		Vector3 a = pts[Mathf.Max(section - 1, 0)];
		Vector3 b = pts[section];
		Vector3 c = pts[section + 1];
		Vector3 d = pts[Mathf.Min(section + 2, last)];
		return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}
}
