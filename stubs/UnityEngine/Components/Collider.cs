// Stand-in for Unity's Collider, SphereCollider, BoxCollider and CapsuleCollider: world-space shapes from the Transform for Physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool enabledValue = true;
		bool isTriggerValue;

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		public bool isTrigger { get { return isTriggerValue; } set { isTriggerValue = value; } }

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>
		/// This stub gives the shape's box even while the collider is disabled or its object is
		/// inactive, whereas Unity returns an empty bounding box in those cases.
		/// </summary>
		public Bounds bounds { get { return Shape().Bounds(); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			Vector3 normal;
			if (!Shape().Cast(ray.origin, ray.direction, 0f, maxDistance, out distance, out normal)) return false;
			hitInfo = new RaycastHit(this, ray.origin + ray.direction * distance, normal, distance);
			return true;
		}

		internal bool Live { get { return this && enabledValue && gameObject.activeInHierarchy; } }

		// A collider with no shape of its own is a point at its object's position.
		internal virtual PhysicsShape Shape() { return PhysicsShape.Capsule(transform.position, transform.position, 0f); }
	}

	public class SphereCollider : Collider
	{
		Vector3 centerValue = Vector3.zero;
		float radiusValue = 0.5f;

		public Vector3 center { get { return centerValue; } set { centerValue = value; } }

		public float radius { get { return radiusValue; } set { radiusValue = value; } }

		internal override PhysicsShape Shape()
		{
			Vector3 s = transform.lossyScale;
			float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 c = transform.TransformPoint(centerValue);
			return PhysicsShape.Capsule(c, c, radiusValue * scale);
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 centerValue = Vector3.zero;
		Vector3 sizeValue = Vector3.one;

		public Vector3 center { get { return centerValue; } set { centerValue = value; } }

		public Vector3 size { get { return sizeValue; } set { sizeValue = value; } }

		internal override PhysicsShape Shape()
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(sizeValue.x * s.x), Mathf.Abs(sizeValue.y * s.y), Mathf.Abs(sizeValue.z * s.z)) * 0.5f;
			return PhysicsShape.Box(transform.TransformPoint(centerValue), transform.rotation, half);
		}
	}

	public class CapsuleCollider : Collider
	{
		Vector3 centerValue = Vector3.zero;
		float radiusValue = 0.5f;
		float heightValue = 2f;
		int directionValue = 1;

		public Vector3 center { get { return centerValue; } set { centerValue = value; } }

		public float radius { get { return radiusValue; } set { radiusValue = value; } }

		public float height { get { return heightValue; } set { heightValue = value; } }

		// 0, 1, 2: the capsule's axis is local X, Y or Z.
		public int direction { get { return directionValue; } set { directionValue = value; } }

		internal override PhysicsShape Shape()
		{
			Vector3 s = transform.lossyScale;
			float[] scale = { Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z) };
			float along = scale[directionValue];
			float across = Mathf.Max(scale[(directionValue + 1) % 3], scale[(directionValue + 2) % 3]);
			float r = radiusValue * across;
			float half = Mathf.Max(0f, heightValue * along * 0.5f - r);
			Vector3 axis = directionValue == 0 ? Vector3.right : directionValue == 1 ? Vector3.up : Vector3.forward;
			Vector3 c = transform.TransformPoint(centerValue);
			Vector3 d = (transform.rotation * axis) * half;
			return PhysicsShape.Capsule(c - d, c + d, r);
		}
	}
}
