// Stand-in for the SDK's native screen recorder (the device's video capture plugin). No device
// here: it cannot record, so Init and StartRecording report failure and no file is ever made.
using System;

namespace Cyvanix.AppSteroid
{
	public class MovieMaker
	{
		public static bool Init(bool withAudio)
		{
			return false;
		}

		// onError gets the recorder's error text, as the native side reports it.
		public static bool StartRecording(bool copyToCameraRoll, float maxSeconds, Action<string> onDone, Action<string> onError)
		{
			onError("Error in start video recording");
			return false;
		}

		public static void StopRecording(Action<string> onDone)
		{
		}
	}
}
