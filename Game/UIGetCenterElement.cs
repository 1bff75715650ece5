using UnityEngine;


/// <summary>
/// Tracks which child of a scroll view sits nearest the panel centre while it is dragged, and
/// springs to the nearest child when dragging stops.
/// </summary>
[AddComponentMenu("NGUI/Interaction/UIGetCenterElement")]
public class UIGetCenterElement : MonoBehaviour
{ 

	/// <summary>
	/// Handed on to every SpringPanel that CenterOn starts.
	/// </summary>
	public SpringPanel.OnFinished onFinished;
	/// <summary>
	/// Delegate function for centering events.
	/// </summary>

	public delegate void OnCenterCallback (GameObject centeredObject);

	UIScrollView mScrollView;

	/// <summary>
	/// Called when the any element becames centered
	/// </summary>

	public OnCenterCallback onCenter;

	GameObject mCenteredObject;
	/// <summary>
	/// Spring strength used to animate the scroll view after it has been dragged.
	/// </summary>
	public float springStrength = 8f;
	public GameObject lastSelected;

	void Start ()
	{
		mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		mScrollView.onDragFinished += OnStoppedMoving;
	}

	public void CenterOn (Transform target)
	{
		if (mScrollView != null && mScrollView.panel != null) 
		{

			Vector3[] corners = mScrollView.panel.worldCorners;
			// Corners 0 and 2 are opposite corners, so their midpoint is the panel centre.
			Vector3 panelCenter = (corners [2] + corners [0]) * 0.5f;
			CenterOn (target, panelCenter);
		}
	}

	/// <summary>
	/// Center the scrollview on the specified target.
	/// </summary>

	void CenterOn (Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null) {
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;

			//save lastSeleced
			lastSelected = target.gameObject;


			// Figure out the difference between the chosen child and the panel's center in local coordinates
			Vector3 targetPos = panelTrans.InverseTransformPoint (target.position);
			Vector3 panelCenterPos = panelTrans.InverseTransformPoint (panelCenter);
			Vector3 pickedPos = targetPos - panelCenterPos;

			// Axes the scroll view cannot move along are zeroed so the spring only moves along
			// allowed axes.
			if (!mScrollView.canMoveHorizontally) pickedPos.x = 0f;
			if (!mScrollView.canMoveVertically) pickedPos.y = 0f;
			pickedPos.z = 0f;

		
			// Spring the panel to this calculated position
			SpringPanel sp = SpringPanel.Begin (mScrollView.panel.cachedGameObject, panelTrans.localPosition - pickedPos, springStrength);
			sp.onFinished = onFinished;

		} else mCenteredObject = null;

		// Listeners are called even when the centered object has not changed.
		if (onCenter != null)
			onCenter(mCenteredObject);
	}

	void OnDragFinished() {
		Debug.Log("drag finished");
	}


	void Update() {
		//if dragging -> update, if not -> nothing
		if (mScrollView != null && mScrollView.isDragging) {
			OnMomentumMove ();
		}
	}



	void OnMomentumMove ()
	{
		if (mScrollView.panel == null) return;

		Transform trans = transform;
		if (trans.childCount == 0) return;

		// Calculate the panel's center in world coordinates
		Vector3[] corners = mScrollView.panel.worldCorners;
		Vector3 panelCenter = (corners [2] + corners [0]) * 0.5f;
		// Offset this value by the momentum

		//update current momentum per frame
		Vector3 momentum = mScrollView.currentMomentum * mScrollView.momentumAmount;
	

		// The picking point is moved opposite to the damped momentum, scaled by 0.01, to estimate
		// where scrolling will settle.
		Vector3 moveDelta = NGUIMath.SpringDampen(ref momentum, 9f, 2f);
		
		Vector3 pickingPoint = (panelCenter - moveDelta * 0.01f);

		Transform pickedTransform = null;


		float minDistance = float.MaxValue;

		// Determine the child closest to the picking point
		UIGrid grid = GetComponent<UIGrid>();
		
		System.Collections.Generic.List<Transform> list = null;
		if (grid != null)
		{
			list = grid.GetChildList();
			
			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				// Inactive children are skipped; if all are inactive nothing is picked.
				if (!t.gameObject.activeInHierarchy) continue;
				
				// Calculate the distance to the panel's center
				Vector3 cv = t.position - pickingPoint;
				float mag = Vector3.SqrMagnitude (cv);
				
				if (mag < minDistance)
				{
					minDistance = mag;
					pickedTransform = t;
				}
			}
		}
		else
		{
			
			for (int i = 0; i < trans.childCount; ++i)
			{
				Transform t = trans.GetChild(i);
				
				// Skip inactive objects
				if (!t.gameObject.activeInHierarchy) continue;
				
				// Calculate the distance to the panel's center
				Vector3 cv = t.position - pickingPoint;
				float mag = Vector3.SqrMagnitude (cv);
				
				if (mag < minDistance)
				{
					minDistance = mag;
					pickedTransform = t;
				}
			}
		}

		if (pickedTransform != null && mCenteredObject != pickedTransform.gameObject)
		{
			mCenteredObject = pickedTransform.gameObject;
			if (onCenter != null) onCenter(mCenteredObject);
			// Clearing lastSelected means OnStoppedMoving can pick this child again after a drag.
			lastSelected = null;

		}
			
	}

	void OnStoppedMoving() {
		Debug.Log("stop moving");

			if (mScrollView.panel == null) return;
			Transform trans = transform;
			if (trans.childCount == 0) return;
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners [2] + corners [0]) * 0.5f;
			Vector3 momentum = mScrollView.currentMomentum * mScrollView.momentumAmount;
			Vector3 moveDelta = NGUIMath.SpringDampen(ref momentum, 9f, 2f);
			Vector3 pickingPoint = (panelCenter - moveDelta * 0.01f);
			Transform pickedTransform = null;
			float minDistance = float.MaxValue;
			
			UIGrid grid = GetComponent<UIGrid>();
			System.Collections.Generic.List<Transform> list = null;
			if (grid != null)
			{
				list = grid.GetChildList();
				
				for (int i = 0; i < list.Count; ++i)
				{
					Transform t = list[i];
					if (!t.gameObject.activeInHierarchy) continue;
					
					// Calculate the distance to the panel's center
					Vector3 cv = t.position - pickingPoint;
					float mag = Vector3.SqrMagnitude (cv);
					
					// lastSelected is left out, so after CenterOn a stop event springs to a
					// different child. If no other active child exists, CenterOn gets null and
					// only clears the centered object.
					if (mag < minDistance && t.gameObject != lastSelected)				
					{			
						minDistance = mag;
						pickedTransform = t;
					}
				}
			}
			
			else
			{
				
				for (int i = 0; i < trans.childCount; ++i)
				{
					Transform t = trans.GetChild(i);
					
					// Skip inactive objects
					if (!t.gameObject.activeInHierarchy) continue;
					
					// Calculate the distance to the panel's center
					Vector3 cv = t.position - pickingPoint;
					float mag = Vector3.SqrMagnitude (cv);
					
					if (mag < minDistance && t.gameObject != lastSelected)

					{
						minDistance = mag;
						pickedTransform = t;
					}
				}
			}
			CenterOn (pickedTransform, panelCenter);
		
	}
}
