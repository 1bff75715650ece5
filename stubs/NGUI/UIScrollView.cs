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

	UIPanel mPanel;
	Vector3 mMomentum = Vector3.zero;
	bool mStartKept = false;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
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

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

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
			transform.localPosition = mStartPosition;
			if (panel != null) panel.clipOffset = mStartClipOffset;
		}
		mMomentum = Vector3.zero;
	}

	/// <summary>
	/// Remembers the starting place the first time; answers whether it did so now.
	/// </summary>
	bool KeepStart()
	{
		if (mStartKept) return false;
		mStartKept = true;
		mStartPosition = transform.localPosition;
		if (panel != null) mStartClipOffset = panel.clipOffset;
		return true;
	}
}
