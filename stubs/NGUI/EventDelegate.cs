// Stand-in for NGUI's EventDelegate (Tasharen): a callback, or a method named on a script, run by buttons and tweens.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// Removed from its list once it has run.
	/// </summary>
	public bool oneShot = false;

	[SerializeField] MonoBehaviour targetScript;
	[SerializeField] string targetMethod;
	Callback callback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		targetScript = target;
		targetMethod = methodName;
	}

	/// <summary>
	/// Runs the callback, or the parameterless method (public or not) on the target script.
	/// </summary>
	public bool Execute()
	{
		if (callback != null)
		{
			callback();
			return true;
		}
		if (targetScript == null || string.IsNullOrEmpty(targetMethod)) return false;

		for (Type t = targetScript.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(targetMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			// Bound each time, so a cloned delegate calls the clone's script.
			((Callback)Delegate.CreateDelegate(typeof(Callback), targetScript, m))();
			return true;
		}
		Debug.LogError("EventDelegate: " + targetScript.GetType() + " has no method " + targetMethod + "()");
		return false;
	}

	/// <summary>
	/// Runs every delegate in the list, dropping the one-shot ones after they run.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;

		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }

			del.Execute();

			// The callback may have changed the list.
			if (i >= list.Count) break;
			if (list[i] != del) continue;

			if (del.oneShot)
			{
				list.RemoveAt(i);
				continue;
			}
			++i;
		}
	}

	/// <summary>
	/// Adds the callback unless the list has it already; answers the entry.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.callback != null && d.callback == callback) return d;

		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}
}
