// Stand-in for Unity's Renderer, MeshRenderer and TrailRenderer: enabled, shared and per-renderer materials, and visibility to the cameras.
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool enabledValue = true;
		Material sharedMaterialValue;

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		public Material sharedMaterial { get { return sharedMaterialValue; } set { sharedMaterialValue = value; } }

		// The first read makes a copy that belongs to this renderer (and becomes its sharedMaterial); setting another material drops it.
		public Material material
		{
			get
			{
				if (sharedMaterialValue == null || sharedMaterialValue.owner != this)
				{
					var instance = sharedMaterialValue != null ? new Material(sharedMaterialValue) : new Material((Shader)null);
					instance.name = (sharedMaterialValue != null ? sharedMaterialValue.name : "Default-Material") + " (Instance)";
					instance.owner = this;
					sharedMaterialValue = instance;
				}
				return sharedMaterialValue;
			}
			set { sharedMaterialValue = value; }
		}

		// Seen when enabled on an active object whose bounds (a unit mesh scaled by the transform) fall in an enabled camera's view.
		public bool isVisible
		{
			get
			{
				if (!enabledValue || !gameObject.activeInHierarchy) return false;
				Vector3 s = transform.lossyScale;
				var bounds = new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
				foreach (Camera cam in Object.FindObjectsOfType<Camera>())
					if (cam.enabled && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(cam), bounds)) return true;
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}
}
