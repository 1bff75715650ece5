// Stand-in for the shape maths inside Unity's physics engine: spheres and capsules (a segment and a radius) and oriented boxes, for overlaps and casts.
namespace UnityEngine
{
	internal struct PhysicsShape
	{
		bool isBox;
		Vector3 a, b;        // capsule: the segment (a == b for a sphere)
		float radius;
		Vector3 center;      // box
		Quaternion rotation;
		Vector3 half;

		public static PhysicsShape Capsule(Vector3 a, Vector3 b, float radius) { return new PhysicsShape { a = a, b = b, radius = radius, rotation = Quaternion.identity }; }

		public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 half) { return new PhysicsShape { isBox = true, center = center, rotation = rotation, half = half }; }

		public PhysicsShape Grown(float by)
		{
			PhysicsShape grown = this;
			if (isBox) grown.half += Vector3.one * by; else grown.radius += by;
			return grown;
		}

		public Bounds Bounds()
		{
			if (!isBox)
			{
				var r = new Vector3(radius, radius, radius);
				var bounds = new Bounds(a, Vector3.zero);
				bounds.Encapsulate(b);
				bounds.extents += r;
				return bounds;
			}
			Vector3 x = rotation * Vector3.right, y = rotation * Vector3.up, z = rotation * Vector3.forward;
			Vector3 e = new Vector3(
				Mathf.Abs(x.x) * half.x + Mathf.Abs(y.x) * half.y + Mathf.Abs(z.x) * half.z,
				Mathf.Abs(x.y) * half.x + Mathf.Abs(y.y) * half.y + Mathf.Abs(z.y) * half.z,
				Mathf.Abs(x.z) * half.x + Mathf.Abs(y.z) * half.y + Mathf.Abs(z.z) * half.z);
			return new Bounds(center, e * 2f);
		}

		// Distance from a point to the shape's surface; zero or less inside it.
		public float Distance(Vector3 p)
		{
			if (isBox) return BoxDistance(p);
			return (p - ClosestOnSegment(p, a, b)).magnitude - radius;
		}

		public bool Overlaps(PhysicsShape o)
		{
			if (isBox && o.isBox) return BoxesOverlap(this, o);
			if (isBox) return o.Overlaps(this);
			if (o.isBox) return SegmentBoxDistance(a, b, o) < radius;
			return SegmentSegmentDistance(a, b, o.a, o.b) < radius + o.radius;
		}

		// A ray (unit direction) or a swept sphere of castRadius against the shape. Like Unity, a start already inside the shape finds nothing.
		public bool Cast(Vector3 origin, Vector3 dir, float castRadius, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			bool hit;
			if (!isBox) hit = RayCapsule(origin, dir, a, b, radius + castRadius, out distance, out normal);
			else if (castRadius <= 0f) hit = RayBox(origin, dir, center, rotation, half, out distance, out normal);
			else hit = RayRoundedBox(origin, dir, castRadius, out distance, out normal);
			return hit && distance <= maxDistance;
		}

		static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len2 = Vector3.Dot(ab, ab);
			if (len2 <= 0f) return a;
			return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
		}

		float BoxDistance(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - center);
			Vector3 d = new Vector3(Mathf.Max(0f, Mathf.Abs(l.x) - half.x), Mathf.Max(0f, Mathf.Abs(l.y) - half.y), Mathf.Max(0f, Mathf.Abs(l.z) - half.z));
			return d.magnitude;
		}

		// The distance from a point on the segment to the box is convex along the segment, so a ternary search finds the least.
		static float SegmentBoxDistance(Vector3 a, Vector3 b, PhysicsShape box)
		{
			float lo = 0f, hi = 1f;
			for (int i = 0; i < 40; i++)
			{
				float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
				if (box.BoxDistance(Vector3.Lerp(a, b, m1)) <= box.BoxDistance(Vector3.Lerp(a, b, m2))) hi = m2; else lo = m1;
			}
			return box.BoxDistance(Vector3.Lerp(a, b, (lo + hi) * 0.5f));
		}

		static float SegmentSegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s, t;
			if (a <= 1e-9f && e <= 1e-9f) return r.magnitude;
			if (a <= 1e-9f) { s = 0f; t = Mathf.Clamp01(f / e); }
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-9f) { t = 0f; s = Mathf.Clamp01(-c / a); }
				else
				{
					float bb = Vector3.Dot(d1, d2), denom = a * e - bb * bb;
					s = denom != 0f ? Mathf.Clamp01((bb * f - c * e) / denom) : 0f;
					t = (bb * s + f) / e;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((bb - c) / a); }
				}
			}
			return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
		}

		// Separating axis test for two oriented boxes: the 3 + 3 face axes and the 9 edge cross products.
		static bool BoxesOverlap(PhysicsShape p, PhysicsShape q)
		{
			Vector3[] pa = { p.rotation * Vector3.right, p.rotation * Vector3.up, p.rotation * Vector3.forward };
			Vector3[] qa = { q.rotation * Vector3.right, q.rotation * Vector3.up, q.rotation * Vector3.forward };
			Vector3 t = q.center - p.center;
			for (int i = 0; i < 3; i++)
			{
				if (Separated(pa[i], t, p, pa, q, qa)) return false;
				if (Separated(qa[i], t, p, pa, q, qa)) return false;
			}
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 axis = Vector3.Cross(pa[i], qa[j]);
					if (axis.sqrMagnitude > 1e-8f && Separated(axis, t, p, pa, q, qa)) return false;
				}
			return true;
		}

		static bool Separated(Vector3 axis, Vector3 t, PhysicsShape p, Vector3[] pa, PhysicsShape q, Vector3[] qa)
		{
			float rp = p.half.x * Mathf.Abs(Vector3.Dot(pa[0], axis)) + p.half.y * Mathf.Abs(Vector3.Dot(pa[1], axis)) + p.half.z * Mathf.Abs(Vector3.Dot(pa[2], axis));
			float rq = q.half.x * Mathf.Abs(Vector3.Dot(qa[0], axis)) + q.half.y * Mathf.Abs(Vector3.Dot(qa[1], axis)) + q.half.z * Mathf.Abs(Vector3.Dot(qa[2], axis));
			return Mathf.Abs(Vector3.Dot(t, axis)) >= rp + rq;
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r;
			if (cc < 0f) return false;
			float h = b * b - cc;
			if (h < 0f) return false;
			t = -b - Mathf.Sqrt(h);
			if (t < 0f) return false;
			normal = (o + d * t - c).normalized;
			return true;
		}

		static bool RayCapsule(Vector3 o, Vector3 d, Vector3 pa, Vector3 pb, float r, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			if ((o - ClosestOnSegment(o, pa, pb)).sqrMagnitude < r * r) return false;
			Vector3 ba = pb - pa, oa = o - pa;
			float baba = Vector3.Dot(ba, ba);
			if (baba <= 1e-12f) return RaySphere(o, d, pa, r, out t, out normal);
			float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(d, oa), oaoa = Vector3.Dot(oa, oa);
			float k2 = baba - bard * bard;
			if (k2 > 1e-9f)
			{
				float k1 = baba * rdoa - baoa * bard;
				float k0 = baba * oaoa - baoa * baoa - r * r * baba;
				float h = k1 * k1 - k2 * k0;
				if (h < 0f) return false;
				float tc = (-k1 - Mathf.Sqrt(h)) / k2;
				float y = baoa + tc * bard;
				if (y > 0f && y < baba)
				{
					if (tc < 0f) return false;
					t = tc;
					normal = (oa + d * tc - ba * (y / baba)).normalized;
					return true;
				}
			}
			// Otherwise the ray meets one of the end spheres first.
			float t1, t2;
			Vector3 n1, n2;
			bool h1 = RaySphere(o, d, pa, r, out t1, out n1), h2 = RaySphere(o, d, pb, r, out t2, out n2);
			if (h1 && (!h2 || t1 <= t2)) { t = t1; normal = n1; return true; }
			if (h2) { t = t2; normal = n2; return true; }
			return false;
		}

		static bool RayBox(Vector3 o, Vector3 d, Vector3 c, Quaternion rot, Vector3 h, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			Quaternion inv = Quaternion.Inverse(rot);
			Vector3 lo = inv * (o - c), ld = inv * d;
			float[] po = { lo.x, lo.y, lo.z }, pd = { ld.x, ld.y, ld.z }, ph = { h.x, h.y, h.z };
			if (Mathf.Abs(po[0]) <= ph[0] && Mathf.Abs(po[1]) <= ph[1] && Mathf.Abs(po[2]) <= ph[2]) return false;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(pd[i]) < 1e-12f)
				{
					if (Mathf.Abs(po[i]) > ph[i]) return false;
					continue;
				}
				float t1 = (-ph[i] - po[i]) / pd[i], t2 = (ph[i] - po[i]) / pd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = pd[i] > 0f ? -1f : 1f; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0f) return false;
			t = tmin;
			Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
			normal = rot * (n * sign);
			return true;
		}

		// The box grown by r is the union of the box grown along each axis and a capsule round each of its 12 edges.
		bool RayRoundedBox(Vector3 o, Vector3 d, float r, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.zero;
			if (BoxDistance(o) < r) return false;
			bool found = false;
			float ti;
			Vector3 ni;
			Vector3[] grow = { new Vector3(r, 0f, 0f), new Vector3(0f, r, 0f), new Vector3(0f, 0f, r) };
			foreach (Vector3 g in grow)
				if (RayBox(o, d, center, rotation, half + g, out ti, out ni) && (!found || ti < t)) { t = ti; normal = ni; found = true; }
			for (int axis = 0; axis < 3; axis++)
				for (int s1 = -1; s1 <= 1; s1 += 2)
					for (int s2 = -1; s2 <= 1; s2 += 2)
					{
						Vector3 e0, e1;
						EdgeOf(axis, s1, s2, out e0, out e1);
						if (RayCapsule(o, d, e0, e1, r, out ti, out ni) && (!found || ti < t)) { t = ti; normal = ni; found = true; }
					}
			return found;
		}

		void EdgeOf(int axis, int s1, int s2, out Vector3 e0, out Vector3 e1)
		{
			Vector3 p0, p1;
			if (axis == 0) { p0 = new Vector3(-half.x, s1 * half.y, s2 * half.z); p1 = new Vector3(half.x, s1 * half.y, s2 * half.z); }
			else if (axis == 1) { p0 = new Vector3(s1 * half.x, -half.y, s2 * half.z); p1 = new Vector3(s1 * half.x, half.y, s2 * half.z); }
			else { p0 = new Vector3(s1 * half.x, s2 * half.y, -half.z); p1 = new Vector3(s1 * half.x, s2 * half.y, half.z); }
			e0 = center + rotation * p0;
			e1 = center + rotation * p1;
		}
	}
}
