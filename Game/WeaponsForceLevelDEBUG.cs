/*
 * Holds a starting weapon level, exposed through a static instance assigned in Awake.
 */
using UnityEngine;

public class WeaponsForceLevelDEBUG : MonoBehaviour
{
	public int startWeaponLevel = 1;
	public static WeaponsForceLevelDEBUG instance{get;private set;}

	void Awake()
	{
		instance = this;
	}
}
