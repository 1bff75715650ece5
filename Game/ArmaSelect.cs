using UnityEngine;

public class ArmaSelect : MonoBehaviour {
	/// <summary>
	/// Weapon number 1 to 6, matching the shotgun01..shotgun06 saved times.
	/// </summary>
	public int numShotgun;
	/// <summary>
	/// Translation key of the weapon's title.
	/// </summary>
	public string shotgunName;
	public string description;
	/// <summary>
	/// Coin price of a two-hour rental; weapon 6 is sold in the store instead.
	/// </summary>
	public int price;
}
