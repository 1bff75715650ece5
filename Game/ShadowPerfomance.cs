/*
 * Sets the material to the transparent shader and caches GameManager.instance on every enable. Its
 * coroutine only waits in half-second steps.
 */
using UnityEngine;
using System.Collections;

public class ShadowPerfomance : MonoBehaviour {

	public Material mMaterial;
	public Shader transparentShader;
	public Shader opaqueShader;
	private GameManager gameManager;

	void OnEnable () {
		mMaterial.shader = transparentShader;
		gameManager = GameManager.instance;
		StartCoroutine(mUpdate());
	}

	IEnumerator mUpdate(){
		while (true) {
			yield return new WaitForSeconds(0.5f);
		}
	}
}
