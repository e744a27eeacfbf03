using System;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The user certifications kept on the device: the signed-up users in the SDK's key-value
	/// store, which holds only the current app id's and environment's users.
	/// </summary>
	public class PersistentServiceAndroid
	{
		// Deletes the user's stored certification. When it is the current user, the session and
		// the current user go too, so the SDK is logged out.
		public static void DeleteUserCertificationWithUserIdentifier(string userId, string appId, FAS.ProvisioningEnvironment environment)
		{
			UserService service = FAS.Instance.Client.UserServece;
			List<User> users = service.LoadSignedUpUsers();
			UserService.DeleteSignUpUserList();
			foreach (User user in users) {
				if (user.Id != userId) {
					service.SaveSignUpUser(user);
				}
			}
			if (FAS.CurrentUser != null && FAS.CurrentUser.Id == userId) {
				UserService.ClearAccessTokenAndCache();
				FAS.CurrentUser = null;
			}
		}
	}
}
