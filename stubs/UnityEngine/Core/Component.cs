// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups on the owner, enabling, coroutines and Invoke.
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

		public bool CompareTag(string tag) { return gameObjectRef.tag == tag; }

		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }

		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>() { return gameObjectRef.GetComponentsInParent<T>(); }

		public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.BroadcastMessage(methodName, value, options); }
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

		public bool isActiveAndEnabled { get { return enabledValue && gameObjectRef.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<EngineHost.Invocation> invokes = new List<EngineHost.Invocation>();

		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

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

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMessage(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }

		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }

		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) { invokes.Add(new EngineHost.Invocation(methodName, Time.time + time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new EngineHost.Invocation(methodName, Time.time + time, repeatRate)); }

		public void CancelInvoke() { invokes.Clear(); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }

		public bool IsInvoking() { return invokes.Count > 0; }
	}
}
