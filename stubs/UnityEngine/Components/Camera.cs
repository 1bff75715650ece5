// Stand-in for Unity's Camera: the main camera by tag, perspective or orthographic projection from the transform, and the point and ray conversions.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float fieldOfViewValue = 60f;
		bool orthographicValue;
		float orthographicSizeValue = 5f;
		internal float nearClipPlane = 0.3f;
		internal float farClipPlane = 1000f;
		Rect rectValue = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera cam in FindObjectsOfType<Camera>())
					if (cam.enabled && cam.CompareTag("MainCamera")) return cam;
				return null;
			}
		}

		public float fieldOfView { get { return fieldOfViewValue; } set { fieldOfViewValue = value; } }

		public bool orthographic { get { return orthographicValue; } set { orthographicValue = value; } }

		public float orthographicSize { get { return orthographicSizeValue; } set { orthographicSizeValue = value; } }

		// The pixel rectangle's width over height.
		internal float aspect { get { return PixelWidth / PixelHeight; } }

		public Rect rect { get { return rectValue; } set { rectValue = value; } }

		float PixelWidth { get { return Mathf.Max(1f, rectValue.width * Screen.width); } }

		float PixelHeight { get { return Mathf.Max(1f, rectValue.height * Screen.height); } }

		// Half the height of the view at the given distance in front of the camera.
		internal float HalfHeight(float depth) { return orthographicValue ? orthographicSizeValue : depth * (float)System.Math.Tan(fieldOfViewValue * 0.5f * Mathf.Deg2Rad); }

		// The camera's transform without its scale, as Unity's view matrix.
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }

		Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = ToCamera(position);
			float h = HalfHeight(l.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(rectValue.x * Screen.width + v.x * PixelWidth, rectValue.y * Screen.height + v.y * PixelHeight, v.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			return FromCamera(new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z));
		}

		// From the near plane through the screen point: spreading out for a perspective camera, straight ahead for an orthographic one.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			v.z = nearClipPlane;
			Vector3 origin = ViewportToWorldPoint(v);
			Vector3 direction = orthographicValue ? transform.rotation * Vector3.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		Vector3 ScreenToViewport(Vector3 position)
		{
			return new Vector3((position.x - rectValue.x * Screen.width) / PixelWidth, (position.y - rectValue.y * Screen.height) / PixelHeight, position.z);
		}
	}
}
