// Stand-in for Unity's UnityEngine.Object and ScriptableObject: names, ids, null once destroyed, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int instanceId = --nextId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation, null); }

		public static Object Instantiate(Object original, Transform parent) { return EngineHost.Clone(original, null, null, parent); }

		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineHost.Clone(original, position, rotation, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { if (obj) EngineHost.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object is not refused: its root is moved to the kept scene instead, whereas
			// Unity only accepts a root object and warns otherwise.
			if (go) go.transform.root.gameObject.sceneName = SceneManagement.SceneManager.DontDestroyScene;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		/// <summary>
		/// Only objects in GameObject.live and their components are searched, so ScriptableObject
		/// instances are never returned, unlike Unity.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.live.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && c) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		internal static readonly List<ScriptableObject> created = new List<ScriptableObject>();

		public ScriptableObject() { created.Add(this); }

		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}
}
