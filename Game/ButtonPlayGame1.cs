/*
 * Copies whichever object NGUI reports as hovered into _hover each frame; clicking only logs.
 */
using UnityEngine;

public class ButtonPlayGame1 : MonoBehaviour 
{
	public UICamera ngui_cam;
	public GameObject _hover;

	protected virtual void OnClick ()
	{
		Debug.Log("clicked");
	}
	
	void Update()
	{
		_hover = UICamera.hoveredObject;
	}
}
