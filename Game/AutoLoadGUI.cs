/*
 * At start, loads the scene named GUI_name additively unless a scene with that name is already
 * open, so the GUI is not loaded twice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoLoadGUI : MonoBehaviour {
	public string GUI_name="GUI";
	
	void Start () {
		bool isLoaded=false;
		for (int i = 0; i < SceneManager.sceneCount; i++) {
			if(SceneManager.GetSceneAt(i).name.Equals(GUI_name)) {
				isLoaded=true;
			}
		}
		
		if(!isLoaded)
			SceneManager.LoadScene(GUI_name,LoadSceneMode.Additive);
	}
}
