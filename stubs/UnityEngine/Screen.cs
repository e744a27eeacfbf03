// Stand-in for UnityEngine.Screen, ScreenOrientation, SystemInfo and RectTransform: a fixed 750x1334 portrait phone (the game's reference resolution).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
	}

	public static class Screen
	{
		public static int width { get { return 750; } }
		public static int height { get { return 1334; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "stand-in"; } }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get; set; }
	}
}
