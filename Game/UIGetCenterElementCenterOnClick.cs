using UnityEngine;


[AddComponentMenu("NGUI/Interaction/UIGetCenterElementCenterOnClick")]
public class UIGetCenterElementCenterOnClick : MonoBehaviour
{

	public void OnClick () {
		UIGetCenterElement getCenter = GetComponentInParent<UIGetCenterElement>();
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		// The centering helper, when there is one, does the centering (or nothing while disabled);
		// the spring below runs only without it.
		if (getCenter != null)
		{
			if (getCenter.enabled) getCenter.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();

			// Negating the child's panel-local position moves the panel so the child lands at the
			// panel origin.
			Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(transform.position);
			
			// Locked axes keep the panel's current position instead.
			if (!sv.canMoveHorizontally) constraint.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) constraint.y = panel.cachedTransform.localPosition.y;
			
			SpringPanel.Begin(panel.cachedGameObject, constraint, 6f); 

		}
	}
}
