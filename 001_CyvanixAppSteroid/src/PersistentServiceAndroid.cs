// Stand-in for the SDK's Android bridge to the user certification files in the device's
// persistent folder (kept through the device's Java plugin). No device here: there are no such
// files, so nothing is deleted. It stays in the SDK because it names FAS.ProvisioningEnvironment.
using System;

namespace Cyvanix.AppSteroid
{
	public class PersistentServiceAndroid
	{
		public static void DeleteUserCertificationWithUserIdentifier(string userId, string appId, FAS.ProvisioningEnvironment environment)
		{
		}
	}
}
