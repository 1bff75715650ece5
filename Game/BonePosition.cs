/*
 * Makes the object follow a bone of the player character. It detaches itself, searches the
 * CharControlller hierarchy for the first transform whose name contains boneName, and copies that
 * transform's world position every frame. Once a scene named GUI is open, it subscribes to
 * PJGUIManager.SelectedPJ, so a character change repeats the search.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BonePosition : MonoBehaviour {
	
	Transform bone;
	public string boneName;
	// Use this for initialization
	void Start () {
		transform.parent=null;
		bone=null;
		
		StartCoroutine(WaitForGUI());
		FindBone(GameGlobal.Instance.gameProgress.myProgress.currentPJ);
	}
	
	IEnumerator WaitForGUI()
	{
		bool GUILoaded=false;
		while(!GUILoaded) {
		
			// Polls every 0.1 seconds; PJGUIManager.instance is used only after the GUI scene has
			// been found.
			foreach (Scene scene in SceneManager.GetAllScenes()) {
				
				if(scene.name.Equals("GUI")) {
					GUILoaded=true;
				}
					
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		PJGUIManager.instance.SelectedPJ+=OnSelectedPJ;
	}
	
	void OnDestroy ()
	{
		if (PJGUIManager.instance)
			PJGUIManager.instance.SelectedPJ-=OnSelectedPJ;
	}
	
	void OnSelectedPJ (int pjSelected)
	{
		FindBone(pjSelected);
	}
	
	void FindBone(int character)
	{
		StartCoroutine(_FindBone(character));
	}
	IEnumerator _FindBone(int character)
	{
		yield return new WaitForSeconds(0.1f);
		bone=null;
		FindBoneRecursively(CharControlller.instance.transform,boneName);
	}
	
	void FindBoneRecursively(Transform mTransform, string boneName)
	{
		// Depth-first: each child is checked before its own children, and the first match in child
		// order ends the whole search.
		if(bone!=null)
			return;
		
		foreach (Transform child in mTransform) {

			if(bone!=null)
				return;
			
			if(child.name.Contains(boneName)) {
				bone=child;
				break;
			}
			else {
				FindBoneRecursively(child,boneName);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(bone!=null)
			transform.position=bone.position;
	}
}
