using UnityEngine;

public class OpenExitPopUp : MonoBehaviour {
	public GameObject exitPopUp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape on key release opens the popup only when it is closed.
		if(!exitPopUp.activeInHierarchy && Input.GetKeyUp(KeyCode.Escape)){
			exitPopUp.SetActive(true);
		}
	}
}
