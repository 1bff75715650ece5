using UnityEngine;

public class RestorePurchases : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Does nothing if no InAppsManager instance exists.
	/// </summary>
	void OnClick(){
		if(InAppsManager.instance){
			InAppsManager.instance.RestorePurchases();
		}
	}
}
