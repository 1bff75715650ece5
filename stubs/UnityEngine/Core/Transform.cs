// Stand-in for Unity's Transform: the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentRef;
		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 position
		{
			get { return parentRef == null ? localPositionValue : parentRef.TransformPoint(localPositionValue); }
			set { localPositionValue = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRef == null ? localRotationValue : parentRef.rotation * localRotationValue; }
			set { localRotationValue = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotationValue.eulerAngles; } set { localRotationValue = Quaternion.Euler(value); } }

		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, whereas Unity derives
		/// lossyScale from the world matrix. For example, a child turned 90° about z under a parent
		/// scaled (2,1,1) gives (1,2,1) in Unity but (2,1,1) here.
		/// </summary>
		public Vector3 lossyScale { get { return parentRef == null ? localScaleValue : Vector3.Scale(parentRef.lossyScale, localScaleValue); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentRef) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			string scene = root.gameObject.sceneName;
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if (p != null) p.children.Add(this);
			else gameObject.sceneName = scene;
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.ActivationChanged(gameObject, was);
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
			return parentRef == null ? local : parentRef.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentRef == null ? p : parentRef.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
			return new Vector3(Div(v.x, localScaleValue.x), Div(v.y, localScaleValue.y), Div(v.z, localScaleValue.z));
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotationValue = localRotationValue * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		[System.Obsolete] public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
