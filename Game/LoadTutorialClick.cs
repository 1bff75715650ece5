/*
 * Loads the "Tutorial" scene when an OnClick message reaches this object. The method is virtual,
 * so subclasses can replace it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTutorialClick : MonoBehaviour
{
	protected virtual void OnClick()
	{
		SceneManager.LoadScene("Tutorial");
	}
}
