using UnityEngine;

/// <summary>
/// Has no behaviour; the Unity messages are empty.
/// </summary>
public class StartGameGUIManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
