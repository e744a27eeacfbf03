// Stand-in for the SDK's Android push bridge (GCM registration through the device's Java
// plugin). No device here: nothing is registered.
using System;

namespace Cyvanix.AppSteroid
{
	public class RemoteNotificationAndroid
	{
		public static void SetIdAndApiKey(string gcmProjectNumber, string gcmApiKey)
		{
		}
	}
}
