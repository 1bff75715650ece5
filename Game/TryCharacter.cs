/*
 * Empty component with no behaviour in Start or Update.
 */
using UnityEngine;

public class TryCharacter : MonoBehaviour {

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
