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

		// Called by EngineHost every fixed step after the scripts' FixedUpdate: moves the rigidbodies, which walls and floor stop,
		// then finds the overlapping pairs and sends OnTriggerEnter/Stay/Exit(Collider) or OnCollisionEnter/Stay/Exit(Collision) to both sides.
		internal static void Step(float dt)
		{
			var colliders = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled) colliders.Add(c);
			int n = colliders.Count;
			var shapes = new PhysicsShape[n];
			var bounds = new Bounds[n];
			var bodies = new Rigidbody[n];
			var solids = new List<Collider>();
			for (int i = 0; i < n; i++)
			{
				bodies[i] = colliders[i].attachedRigidbody;
				if (bodies[i] == null && !colliders[i].isTrigger) solids.Add(colliders[i]);
			}
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				if (body) body.Integrate(dt, solids);

			for (int i = 0; i < n; i++)
			{
				shapes[i] = colliders[i].Shape();
				// A body held against a wall or the floor rests a hair away from it, and still touches it.
				if (bodies[i] != null && !colliders[i].isTrigger) shapes[i] = shapes[i].Grown(Skin);
				bounds[i] = shapes[i].Bounds();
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

		// How near a body comes to a wall or the floor before it stops; within it they touch.
		const float Skin = 0.01f;

		// Moves a body one axis at a time. Where its solid colliders would enter a solid collider that has no body (a wall, the
		// floor), it goes as far as is free on that axis and loses its speed there: the returned scale is 0 on such axes. A
		// solid it already overlaps by more than half the skin does not hold it.
		internal static Vector3 Move(Rigidbody body, Vector3 step, List<Collider> solids)
		{
			var own = new List<Collider>();
			foreach (Collider c in body.GetComponentsInChildren<Collider>())
				if (c.enabled && !c.isTrigger && c.attachedRigidbody == body) own.Add(c);
			var walls = new List<Collider>();
			foreach (Collider s in solids)
				if (!own.Exists(c => Meets(c, s) && c.Shape().Grown(-Skin * 0.5f).Overlaps(s.Shape()))) walls.Add(s);
			Transform t = body.transform;
			Vector3 kept = Vector3.one;
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
			for (int i = 0; i < 3; i++)
			{
				Vector3 d = axes[i] * Vector3.Dot(step, axes[i]), from = t.position;
				if (d.sqrMagnitude <= 0f) continue;
				t.position = from + d;
				if (!Blocked(own, walls)) continue;
				float free = 0f, held = 1f;
				for (int k = 0; k < 12; k++)
				{
					float mid = (free + held) * 0.5f;
					t.position = from + d * mid;
					if (Blocked(own, walls)) held = mid; else free = mid;
				}
				t.position = from + d * free;
				kept -= axes[i];
			}
			return kept;
		}

		static bool Meets(Collider a, Collider b) { return !ignoredLayers[a.gameObject.layer, b.gameObject.layer] && !ignoredPairs.Contains(Key(a, b)); }

		// A body's shape less a tenth of the skin, so one that rests on the floor is free to slide along it.
		static PhysicsShape Solid(Collider c) { return c.Shape().Grown(-Skin * 0.1f); }

		static bool Blocked(List<Collider> own, List<Collider> walls)
		{
			foreach (Collider c in own)
			{
				PhysicsShape shape = Solid(c);
				foreach (Collider w in walls)
					if (Meets(c, w) && shape.Overlaps(w.Shape())) return true;
			}
			return false;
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
