// Stand-in for Unity's GeometryUtility: a camera's six frustum planes (normals inward) and the box test against them.
namespace UnityEngine
{
	public static class GeometryUtility
	{
		// Left, right, bottom, top, near, far, as Unity orders them.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 pos = t.position, forward = t.rotation * Vector3.forward, right = t.rotation * Vector3.right, up = t.rotation * Vector3.up;
			var planes = new Plane[6];
			if (camera.orthographic)
			{
				float halfH = camera.orthographicSize, halfW = halfH * camera.aspect;
				planes[0] = new Plane(right, pos - right * halfW);
				planes[1] = new Plane(-right, pos + right * halfW);
				planes[2] = new Plane(up, pos - up * halfH);
				planes[3] = new Plane(-up, pos + up * halfH);
			}
			else
			{
				float tanV = camera.HalfHeight(1f), tanH = tanV * camera.aspect;
				planes[0] = new Plane(right + forward * tanH, pos);
				planes[1] = new Plane(-right + forward * tanH, pos);
				planes[2] = new Plane(up + forward * tanV, pos);
				planes[3] = new Plane(-up + forward * tanV, pos);
			}
			planes[4] = new Plane(forward, pos + forward * camera.nearClipPlane);
			planes[5] = new Plane(-forward, pos + forward * camera.farClipPlane);
			return planes;
		}

		// Outside only when the whole box lies behind one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 e = bounds.extents;
			foreach (Plane p in planes)
			{
				Vector3 n = p.normal;
				float r = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
				if (p.GetDistanceToPoint(bounds.center) + r < 0f) return false;
			}
			return true;
		}
	}
}
