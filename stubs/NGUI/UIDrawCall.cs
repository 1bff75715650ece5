// Stand-in for NGUI's UIDrawCall (Tasharen): only its Clipping modes, which panels use.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		TextureMask,
		SoftClip,
		ConstrainButDontClip,
	}
}
