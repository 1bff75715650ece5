// Stand-in for NGUI's UICamera (Tasharen): which input kinds it takes, and the object under the pointer.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The object under the pointer or the touch, set by whoever delivers the input.
	/// </summary>
	public static GameObject hoveredObject;

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
}
