using UnityEngine;

/// <summary>
/// No behaviour; it only marks objects as BossMini04.
/// </summary>
public class BossMini04 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
