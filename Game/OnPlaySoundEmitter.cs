/*
 * Subscribes to the subject's PlaySound event while enabled and compares each id with idSound.
 */
using UnityEngine;

public class OnPlaySoundEmitter : MonoBehaviour {
	public PixelBehaviour subject;
	public int idSound;
	void OnEnable () {
		subject.PlaySound += OnPlaySound;
	}

	void OnDisable () {
		subject.PlaySound -= OnPlaySound;
	}

	void OnPlaySound (int id) {
		if (id == idSound) {
		}
	}
}
