using UnityEngine;

/// <summary>
/// Starts the game on click or Submit and avoids repeated clicks right after the level loads
/// </summary>
public class ButtonPlayGame : MonoBehaviour 
{
	/// <summary>
	/// Pressing Submit while this button is hovered calls OnClick once; holding it does not repeat.
	/// </summary>
	void Update()
	{
		//if HUD is hovered, click if it's getting Submit from the keyboard
		if (UICamera.hoveredObject==this.gameObject)
		{
			if (Input.GetButtonDown("Submit"))
			{
				OnClick();
			}	
		}
	}
	
	protected virtual void OnClick ()
	{
		Debug.Log("clicked");
		StartGame();
		PixelSound.FireEvent("button_confirm", transform.position, -1);
	}
	
	/// <summary>
	/// Clicks in the first second after a level loads do not start the game, but OnClick still
	/// plays the confirm sound.
	/// </summary>
	public void StartGame()
	{
		//Method added to avoid repetitive clicks
		if (Time.timeSinceLevelLoad>1f)
		{
			Sector.instance.StartGame();
		}
	}
}
