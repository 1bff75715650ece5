// Stand-in for NGUI's UIScrollView (Tasharen): the axes a scrolled panel moves on, its momentum, and putting it back at the start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;

	/// <summary>
	/// Axes allowed when movement is Custom (non-zero: allowed).
	/// </summary>
	public Vector2 customMovement = new Vector2(1f, 0f);

	/// <summary>
	/// How far momentum carries the view.
	/// </summary>
	public float momentumAmount = 35f;

	/// <summary>
	/// Called when a drag ends.
	/// </summary>
	public OnDragNotification onDragFinished;

	UIPanel panelValue;
	Vector3 momentum = Vector3.zero;
	bool startKept = false;
	Vector3 startPosition;
	Vector2 startClipOffset;

	public UIPanel panel
	{
		get
		{
			if (panelValue == null) panelValue = GetComponent<UIPanel>();
			return panelValue;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>
	/// The host delivers taps only, never drags, so the view is never being dragged.
	/// </summary>
	public bool isDragging { get { return false; } }

	public Vector3 currentMomentum { get { return momentum; } set { momentum = value; } }

	void Start()
	{
		KeepStart();
	}

	/// <summary>
	/// Follows the content with the scroll bars; this stand-in keeps no scroll bars, so nothing changes.
	/// </summary>
	public void UpdatePosition()
	{
	}

	/// <summary>
	/// Puts the panel back where it started, showing the start of the content, and stops any momentum.
	/// </summary>
	public void ResetPosition()
	{
		if (!KeepStart())
		{
			transform.localPosition = startPosition;
			if (panel != null) panel.clipOffset = startClipOffset;
		}
		momentum = Vector3.zero;
	}

	/// <summary>
	/// Remembers the starting place the first time; answers whether it did so now.
	/// </summary>
	bool KeepStart()
	{
		if (startKept) return false;
		startKept = true;
		startPosition = transform.localPosition;
		if (panel != null) startClipOffset = panel.clipOffset;
		return true;
	}
}
