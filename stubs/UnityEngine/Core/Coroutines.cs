// Stand-in for Unity's coroutines and yield instructions (WaitForSeconds, WaitForSecondsRealtime, WaitForFixedUpdate, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		/// <summary>
		/// The end time is read from Time.realtimeSinceStartup, which this stub's frame loop moves
		/// on by one frame time per step. The wait therefore ends after enough stepped frames, not
		/// after wall-clock time as in Unity.
		/// </summary>
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}

	/// <summary>Reads file:// addresses; nothing else is reachable here, so a picture comes back blank.</summary>
	public class WWW : CustomYieldInstruction
	{
		public readonly string text = string.Empty;
		public readonly Texture2D texture = new Texture2D(2, 2);
		/// <summary>
		/// The file is read at once in the constructor, so a missing file throws here; Unity's WWW
		/// sets its error field instead.
		/// </summary>
		public WWW(string url) { if (url.StartsWith("file:")) text = File.ReadAllText(new Uri(url).LocalPath); }
		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return false; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, FixedUpdate, Routine, Custom }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Wait wait;
		internal float resumeAt;
		internal int notBeforeFrame;
		internal object waitingOn;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
			EngineHost.coroutines.Add(this);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
			EngineHost.coroutines.Remove(this);
		}

		internal bool Ready(Wait phase)
		{
			if (done || Time.frameCount < notBeforeFrame) return false;
			switch (wait)
			{
				case Wait.Frame: return phase == Wait.Frame;
				case Wait.Seconds: return phase == Wait.Frame && Time.time >= resumeAt;
				case Wait.Routine: return phase == Wait.Frame && ((Coroutine)waitingOn).done;
				case Wait.Custom: return phase == Wait.Frame && !((CustomYieldInstruction)waitingOn).keepWaiting;
				default: return phase == wait;
			}
		}

		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					EngineHost.Report(e);
					Stop();
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				notBeforeFrame = Time.frameCount + 1;
				waitingOn = y;
				if (y is CustomYieldInstruction) wait = Wait.Custom;
				else if (y is IEnumerator nested) { stack.Push(nested); continue; }
				else if (y is WaitForSeconds w) { wait = Wait.Seconds; resumeAt = Time.time + w.seconds; }
				else if (y is WaitForFixedUpdate) wait = Wait.FixedUpdate;
				else if (y is Coroutine c) wait = c.done ? Wait.Frame : Wait.Routine;
				else wait = Wait.Frame;
				return;
			}
		}
	}
}
