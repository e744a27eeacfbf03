// Stand-in for UnityEngine.Debug: the log. Errors and exceptions always go to Console.Error;
// Log only when the environment variable UNITY_LOG is 1 (keeps test output short).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly bool sVerbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
		static readonly object sLock = new object();

		static void Write(string kind, object message, bool always)
		{
			if (!always && !sVerbose)
				return;
			lock (sLock)
				Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message, false); }

		public static void LogError(object message) { Write("Error: ", message, true); }

		public static void LogException(Exception exception) { Write("Exception: ", exception, true); }
	}
}
