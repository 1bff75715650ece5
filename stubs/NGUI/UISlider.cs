// Stand-in for NGUI's UISlider (Tasharen): keeps its 0..1 value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float fraction = 1f;

	public float value { get { return fraction; } set { fraction = Mathf.Clamp01(value); } }
}
