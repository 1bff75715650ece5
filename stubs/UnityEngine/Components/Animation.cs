// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, WrapMode and PlayMode: clips by name and the state set on them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		WrapMode wrapModeValue;

		public WrapMode wrapMode { get { return wrapModeValue; } set { wrapModeValue = value; } }
	}

	// Serializable so that Instantiate gives a cloned Animation states of its own.
	[System.Serializable]
	public class AnimationState
	{
		string nameValue;
		bool enabledValue;
		float weightValue;
		WrapMode wrapModeValue;

		AnimationState() { }

		internal AnimationState(AnimationClip clip, string name)
		{
			nameValue = name;
			wrapModeValue = clip.wrapMode;
		}

		public string name { get { return nameValue; } set { nameValue = value; } }

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		public float weight { get { return weightValue; } set { weightValue = value; } }

		public WrapMode wrapMode { get { return wrapModeValue; } set { wrapModeValue = value; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		// The named state fades in over fadeLength while the others fade out; kept simply as the end of the fade.
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return;
			}
			foreach (AnimationState s in states)
			{
				s.enabled = s == target;
				s.weight = s == target ? 1f : 0f;
			}
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}
}
