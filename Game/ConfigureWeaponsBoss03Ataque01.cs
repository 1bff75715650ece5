/*
 * On enable, gives every child Weapon_intervalo the same on and off times, with start times
 * staggered by init_offset.
 */
using UnityEngine;

public class ConfigureWeaponsBoss03Ataque01 : MonoBehaviour 
{

    public float base_init_time = 5;
    public float init_offset = 0.01f;

    public float onTime = 2;
    public float offTime = 2;

    void OnEnable()
    {

        int n = 0;
        foreach (Weapon_intervalo wpi in GetComponentsInChildren<Weapon_intervalo>() )
        { 
            // For example, the third weapon found (n = 2) starts at 5 + 2 × 0.01 = 5.02.
            wpi.initTime = base_init_time + n*init_offset;
            wpi.onTime = onTime;
            wpi.offTime = offTime;
            n++;
        }
    }

	void Update () 
    {
	
	}
}
