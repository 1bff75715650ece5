// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys evaluated with Hermite (tangent) interpolation, clamped at the ends.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] sortedKeys;

		public AnimationCurve() { sortedKeys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])sortedKeys.Clone(); }
			set
			{
				sortedKeys = (Keyframe[])value.Clone();
				Array.Sort(sortedKeys, (p, q) => p.time.CompareTo(q.time));
			}
		}

		public int length { get { return sortedKeys.Length; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		public float Evaluate(float time)
		{
			if (sortedKeys.Length == 0) return 0f;
			// Times outside the keys always clamp to the end values; Unity's preWrapMode and
			// postWrapMode, such as Loop or PingPong, are not available here.
			if (time <= sortedKeys[0].time) return sortedKeys[0].value;
			Keyframe last = sortedKeys[sortedKeys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (sortedKeys[i].time < time) i++;
			Keyframe k0 = sortedKeys[i - 1], k1 = sortedKeys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// An infinite tangent is a step: hold the left key's value.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
