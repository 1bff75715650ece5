// Stand-in for Dark Tonic's MasterAudio: custom events are printed with the emitter id the caller passes.
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio {
	public class MasterAudio : MonoBehaviour {

		public static void FireCustomEvent(string customEventName, Vector3 originPosition, bool logDupe, int id) {
			Console.WriteLine("[MasterAudio] event " + customEventName + " (id " + id + ")");
		}
	}
}
