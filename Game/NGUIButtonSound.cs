/*
 * Fires the button_click sound at the button's position, with id -1, on each click.
 */
using UnityEngine;

public class NGUIButtonSound : MonoBehaviour {

	public string soundEvent = "button_click"; 

	void OnClick(){
        PixelSound.FireEvent("button_click", transform.position, -1);
	}
}
