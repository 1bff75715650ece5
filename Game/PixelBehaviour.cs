/*
 * Exposes an int-taking PlaySound callback for other code to assign and invoke.
 */
using UnityEngine;
using System;

public class PixelBehaviour : MonoBehaviour {

	public Action<int> PlaySound;
}
