// Stand-in for iTween (Pixelplacement): PutOnPath places an object on a Catmull-Rom path through Transforms; DrawPath draws nothing.
using UnityEngine;

public class iTween {

	public static void PutOnPath(GameObject target, Transform[] path, float percent) {
		Vector3[] suppliedPath = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++) {
			suppliedPath[i] = path[i].position;
		}
		target.transform.position = Interp(PathControlPointGenerator(suppliedPath), percent);
	}

	public static void DrawPath(Transform[] path) {
	}

	// Adds a control point before the first and after the last, mirrored from their neighbours;
	// a closed path (first point equals last) wraps round instead.
	static Vector3[] PathControlPointGenerator(Vector3[] path) {
		Vector3[] vector3s = new Vector3[path.Length + 2];
		System.Array.Copy(path, 0, vector3s, 1, path.Length);
		int last = vector3s.Length - 1;
		vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
		vector3s[last] = vector3s[last - 1] + (vector3s[last - 1] - vector3s[last - 2]);
		if (vector3s[1] == vector3s[last - 1]) {
			vector3s[0] = vector3s[last - 2];
			vector3s[last] = vector3s[2];
		}
		return vector3s;
	}

	// Catmull-Rom through the points; t is the fraction of the path, each section an equal share.
	static Vector3 Interp(Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - currPt;
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt + 1];
		Vector3 c = pts[currPt + 2];
		Vector3 d = pts[currPt + 3];
		return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}
}
