// Stand-in for UnityEngine.Time: game time advanced by the player loop, a fixed 1/60 s a frame
// (scaled by timeScale for the scaled values). realtimeSinceStartup follows the unscaled frame time.
namespace UnityEngine
{
	public static class Time
	{
		internal const float kFrame = 1f / 60f;

		internal static double sTime;
		static double sUnscaledTime;
		static int sFrameCount;
		static float sDeltaTime = kFrame;
		static float sUnscaledDeltaTime = kFrame;
		static float sTimeScale = 1f;

		public static float deltaTime { get { return sDeltaTime; } }

		public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }

		public static float time { get { return (float)sTime; } }

		public static float realtimeSinceStartup { get { return (float)sUnscaledTime; } }

		public static int frameCount { get { return sFrameCount; } }

		public static float timeScale
		{
			get { return sTimeScale; }
			set { sTimeScale = value < 0f ? 0f : value; }
		}

		// one frame of the player loop
		internal static void Advance()
		{
			sFrameCount++;
			sUnscaledDeltaTime = kFrame;
			sDeltaTime = kFrame * sTimeScale;
			sUnscaledTime += kFrame;
			sTime += sDeltaTime;
		}

		internal static void Reset()
		{
			sTime = 0;
			sUnscaledTime = 0;
			sFrameCount = 0;
			sDeltaTime = kFrame;
			sUnscaledDeltaTime = kFrame;
			sTimeScale = 1f;
		}
	}
}
