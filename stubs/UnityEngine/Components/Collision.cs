// Stand-in for Unity's Collision, RaycastHit and QueryTriggerInteraction: what a contact or a cast reports.
namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public class Collision
	{
		Collider colliderValue;
		Vector3 relativeVelocityValue;

		internal Collision(Collider other, Vector3 relativeVelocity)
		{
			colliderValue = other;
			relativeVelocityValue = relativeVelocity;
		}

		public Collider collider { get { return colliderValue; } }

		/// <summary>
		/// Here this and transform below always come from the collider's own object, whereas
		/// Unity's Collision uses the rigidbody's object and transform when the collider has a
		/// rigidbody.
		/// </summary>
		public GameObject gameObject { get { return colliderValue.gameObject; } }

		public Transform transform { get { return colliderValue.transform; } }

		public Rigidbody rigidbody { get { return colliderValue.attachedRigidbody; } }

		public Vector3 relativeVelocity { get { return relativeVelocityValue; } }
	}

	public struct RaycastHit
	{
		Collider colliderValue;
		Vector3 pointValue;
		Vector3 normalValue;
		float distanceValue;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			colliderValue = collider;
			pointValue = point;
			normalValue = normal;
			distanceValue = distance;
		}

		public Collider collider { get { return colliderValue; } }

		public Vector3 point { get { return pointValue; } set { pointValue = value; } }

		public Vector3 normal { get { return normalValue; } set { normalValue = value; } }

		public float distance { get { return distanceValue; } set { distanceValue = value; } }

		public Transform transform { get { return colliderValue == null ? null : colliderValue.transform; } }

		public Rigidbody rigidbody { get { return colliderValue == null ? null : colliderValue.attachedRigidbody; } }
	}
}
