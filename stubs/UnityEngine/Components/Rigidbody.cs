// Stand-in for Unity's Rigidbody and ForceMode: velocity, forces and gravity, moved by Physics.Step each fixed step; walls and floor stop it (no other collision response).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		Vector3 velocityValue = Vector3.zero;
		bool isKinematicValue;
		bool useGravityValue = true;
		float dragValue;
		// Forces gathered since the last step, applied at the next one as Unity does.
		Vector3 pendingAcceleration = Vector3.zero;
		Vector3 pendingVelocityChange = Vector3.zero;

		public Vector3 velocity { get { return velocityValue; } set { velocityValue = value; } }

		public bool isKinematic { get { return isKinematicValue; } set { isKinematicValue = value; } }

		public bool useGravity { get { return useGravityValue; } set { useGravityValue = value; } }

		public float drag { get { return dragValue; } set { dragValue = value; } }

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematicValue) return;
			switch (mode)
			{
				// Every body here weighs 1, so a force is an acceleration and an impulse a change of speed.
				case ForceMode.Force: case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}

		// A push away from the blast centre that falls off linearly to nothing at explosionRadius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 pos = transform.position;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = pos - from;
			float dist = (pos - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = away.sqrMagnitude > 0f ? away.normalized : Vector3.up;
			AddForce(dir * explosionForce * scale, mode);
		}

		internal void Integrate(float dt, System.Collections.Generic.List<Collider> solids)
		{
			if (isKinematicValue)
			{
				pendingAcceleration = pendingVelocityChange = Vector3.zero;
				return;
			}
			velocityValue += pendingVelocityChange + pendingAcceleration * dt;
			pendingAcceleration = pendingVelocityChange = Vector3.zero;
			if (useGravityValue) velocityValue += Physics.gravity * dt;
			velocityValue *= Mathf.Clamp01(1f - dragValue * dt);
			velocityValue = Vector3.Scale(velocityValue, Physics.Move(this, velocityValue * dt, solids));
		}
	}
}
