// Stand-in for Unity's Screen and DeviceOrientation: the screen size the host sets (1920x1080 at 320 dpi unless set).
namespace UnityEngine
{
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;

		public static int height { get; internal set; } = 1080;

		public static float dpi { get; internal set; } = 320f;

		internal static void SetSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
