// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups on the owner, enabling, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }

		public Transform transform { get { return gameObjectRef.transform; } }

		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		/// <summary>
		/// Any string is compared as given here, while Unity logs an error when the tag is not
		/// defined in its tag list.
		/// </summary>
		public bool CompareTag(string tag) { return gameObjectRef.tag == tag; }

		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
	}
}
