/*
 * Runs once at startup to add scenery chosen by the sector's environment setting; only the two
 * forced values load anything, and any other value leaves the scene unchanged.
 */
using System;
using UnityEngine;

public class LoadEnvironment : MonoBehaviour
{
	private void Start()
	{
		// Each forced environment loads its scenery from Resources and starts a matching ambient
		// sound.
		if (Sector.instance.enviro == GraphicEnviro.Force01)
		{
			string path = "DynamicScene/Graphics01";
			// The prefab must exist at this Resources path, since Instantiate throws when handed a
			// null object.
			GameObject environment = UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
			PixelSound.FireEvent("desert_amb", transform.position, -1);
		}
		if (Sector.instance.enviro == GraphicEnviro.Force02)
		{
			string path = "DynamicScene/Graphics02";
			GameObject environment = UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
			PixelSound.FireEvent("lava_amb", transform.position, -1);
		}
	}

	private void Update()
	{
	}
}
