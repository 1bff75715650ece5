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

		public GameObject gameObject { get { return colliderValue.gameObject; } }

		public Transform transform { get { return colliderValue.transform; } }

		public Rigidbody rigidbody { get { return colliderValue.attachedRigidbody; } }

		public Vector3 relativeVelocity { get { return relativeVelocityValue; } }
	}

	public struct RaycastHit
	{
		Collider m_Collider;
		Vector3 m_Point;
		Vector3 m_Normal;
		float m_Distance;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
		}

		public Collider collider { get { return m_Collider; } }

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }

		public float distance { get { return m_Distance; } set { m_Distance = value; } }

		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }

		public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
	}
}
