/*
 * Listens to the subject's PlaySound event while enabled, removing itself on disable, and checks
 * each id against idSound.
 */
using UnityEngine;

public class OnPlaySoundOneShoot : MonoBehaviour {
	public PixelBehaviour subject;
	public int idSound;
	public string fmodEvent;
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
