// Stand-in for Unity's ParticleSystem and its EmissionModule: play, stop, clear and fast-forward of a one-shot burst (1 s of emission, 1 s particle life) timed from Time.time.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		const float duration = 1f;
		const float lifetime = 1f;

		bool playing;
		bool emissionEnabled = true;
		float startTime;
		// Time already run while paused (by Simulate), taken up again by Play.
		float elapsed;
		float aliveUntil = float.NegativeInfinity;

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
		}

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play(bool withChildren = true) { Each(withChildren, p => p.PlayOne()); }

		public void Stop(bool withChildren = true) { Each(withChildren, p => p.StopOne()); }

		public void Clear(bool withChildren = true) { Each(withChildren, p => p.ClearOne()); }

		public void Simulate(float t, bool withChildren = true, bool restart = true) { Each(withChildren, p => p.SimulateOne(t, restart)); }

		public bool IsAlive(bool withChildren = true)
		{
			bool alive = false;
			Each(withChildren, p => alive |= Time.time < p.aliveUntil);
			return alive;
		}

		void Each(bool withChildren, Action<ParticleSystem> action)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
			{
				p.Settle();
				action(p);
			}
		}

		// A one-shot system stops playing once its emission time is over.
		void Settle()
		{
			if (playing && Time.time >= startTime + duration) playing = false;
		}

		void PlayOne()
		{
			if (playing) return;
			playing = true;
			startTime = Time.time - elapsed;
			elapsed = 0f;
			aliveUntil = startTime + duration + lifetime;
		}

		// Emission stops; the particles already out live out their life.
		void StopOne()
		{
			if (!playing) return;
			playing = false;
			aliveUntil = Mathf.Min(aliveUntil, Time.time + lifetime);
		}

		void ClearOne()
		{
			if (!playing) aliveUntil = float.NegativeInfinity;
		}

		// Runs the system t seconds on and leaves it paused there.
		void SimulateOne(float t, bool restart)
		{
			float ran = restart ? 0f : playing ? Time.time - startTime : elapsed;
			playing = false;
			elapsed = ran + t;
			aliveUntil = elapsed < duration + lifetime ? float.PositiveInfinity : float.NegativeInfinity;
		}
	}
}
