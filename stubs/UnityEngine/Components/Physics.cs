// Stand-in for Unity's Physics: casts and overlaps against the live colliders, the layer matrix, and the fixed step that moves rigidbodies and reports trigger and collision contacts.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		static Vector3 gravityValue = new Vector3(0f, -9.81f, 0f);
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static readonly HashSet<long> ignoredPairs = new HashSet<long>();
		static List<Contact> contacts = new List<Contact>();

		class Contact
		{
			public Collider a, b;
			public bool trigger;
			public long key;
		}

		public static Vector3 gravity { get { return gravityValue; } set { gravityValue = value; } }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignoredLayers[layer1, layer2] = ignore;
			ignoredLayers[layer2, layer1] = ignore;
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers[layer1, layer2]; }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null) return;
			long key = Key(collider1, collider2);
			if (ignore) ignoredPairs.Add(key); else ignoredPairs.Remove(key);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			var found = new List<Collider>();
			foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
				if (c.Shape().Distance(position) < radius) found.Add(c);
			return found.ToArray();
		}

		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude <= 0f) return false;
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in Candidates(layerMask, query))
			{
				float distance;
				Vector3 normal;
				if (!c.Shape().Cast(origin, dir, radius, maxDistance, out distance, out normal)) continue;
				if (found && distance >= hitInfo.distance) continue;
				// The point is where the ray, or the swept sphere's surface, touches the collider.
				hitInfo = new RaycastHit(c, origin + dir * distance - normal * radius, normal, distance);
				found = true;
			}
			return found;
		}

		static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
		{
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && query == QueryTriggerInteraction.Ignore) continue;
				yield return c;
			}
		}

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			if (x > y) { int s = x; x = y; y = s; }
			return ((long)x << 32) ^ (uint)y;
		}

		// Called by EngineHost every fixed step after the scripts' FixedUpdate: moves the rigidbodies, then finds the
		// overlapping pairs and sends OnTriggerEnter/Stay/Exit(Collider) or OnCollisionEnter/Stay/Exit(Collision) to both sides.
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				if (body) body.Integrate(dt);

			var colliders = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled) colliders.Add(c);
			int n = colliders.Count;
			var shapes = new PhysicsShape[n];
			var bounds = new Bounds[n];
			var bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				shapes[i] = colliders[i].Shape();
				bounds[i] = shapes[i].Bounds();
				bodies[i] = colliders[i].attachedRigidbody;
			}

			// A pair counts only if one side has a rigidbody; pairs of two bodies are taken once.
			var now = new List<Contact>();
			for (int i = 0; i < n; i++)
			{
				if (bodies[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || (bodies[j] != null && j < i) || bodies[j] == bodies[i]) continue;
					Collider a = colliders[i], b = colliders[j];
					if (ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!bounds[i].Intersects(bounds[j]) || !shapes[i].Overlaps(shapes[j])) continue;
					long key = Key(a, b);
					if (ignoredPairs.Contains(key)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Unity reports no collision between bodies that are all kinematic or static.
					if (!trigger && bodies[i].isKinematic && (bodies[j] == null || bodies[j].isKinematic)) continue;
					now.Add(new Contact { a = a, b = b, trigger = trigger, key = key });
				}
			}

			var before = new Dictionary<long, Contact>();
			foreach (Contact c in contacts) before[c.key] = c;
			var kept = new HashSet<long>();
			List<Contact> ended = new List<Contact>();
			foreach (Contact c in now)
			{
				Contact old;
				if (before.TryGetValue(c.key, out old))
				{
					if (old.trigger == c.trigger)
					{
						kept.Add(c.key);
						Send(c, "Stay");
						continue;
					}
					// The pair turned trigger or solid: it ends as the old kind and begins as the new.
					kept.Add(c.key);
					if (old.a.Live && old.b.Live) Send(old, "Exit");
				}
				Send(c, "Enter");
			}
			foreach (Contact c in contacts)
				if (!kept.Contains(c.key)) ended.Add(c);
			// A pair whose collider was destroyed, disabled or deactivated drops without an Exit.
			foreach (Contact c in ended)
				if (c.a.Live && c.b.Live) Send(c, "Exit");
			contacts = now;
		}

		static void Send(Contact c, string phase)
		{
			if (c.a == null || c.b == null) return;
			if (c.trigger)
			{
				SendTo(c.a, "OnTrigger" + phase, c.b);
				SendTo(c.b, "OnTrigger" + phase, c.a);
			}
			else
			{
				Vector3 va = Velocity(c.a), vb = Velocity(c.b);
				SendTo(c.a, "OnCollision" + phase, new Collision(c.b, vb - va));
				SendTo(c.b, "OnCollision" + phase, new Collision(c.a, va - vb));
			}
		}

		static Vector3 Velocity(Collider c)
		{
			Rigidbody body = c.attachedRigidbody;
			return body == null ? Vector3.zero : body.velocity;
		}

		// The collider's own object gets the message, and its rigidbody's object too when that is a parent.
		static void SendTo(Collider self, string message, object arg)
		{
			if (self == null) return;
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
