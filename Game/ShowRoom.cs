using UnityEngine;

public class ShowRoom : MonoBehaviour {

	public Sector sector;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0) || Input.anyKeyDown)
		{
			// Ignores input during the first second after the level loads, and once the match has started.
			if (Time.timeSinceLevelLoad > 1 && GameManager.instance.gameState == GameManager.GameState.Start)
			{
				// Empieza el juego
				sector.StartGame();
				// Disabling stops further input from starting the game twice.
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only objects on layer 10 start the game.
		if (other.gameObject.layer == 10)
		{
			// Empieza el juego
			sector.StartGame();
			gameObject.SetActive(false);
		}
	}
}
