using UnityEngine;

/// <summary>
/// Logs while anything on layer 29 is within a 1 unit sphere cast up to 36 units ahead.
/// </summary>
public class TestSphereCast : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		if (Physics.SphereCast(transform.position, 1, transform.forward, out hit, 6 * 6, 1 << 29))
		{
			Debug.Log("touching");
		}
	}
}
