using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The app's settings on the server: the name given to users who sign up without one, and
	/// whether the SDK may sign up a user by itself with a generated name.
	/// </summary>
	public class AppPreference
	{
		public string DefaultUserName = string.Empty;
		public bool EnableUserNameGeneration;

		public static AppPreference ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, (IDictionary<string, object> dict) => new AppPreference {
				DefaultUserName = ModelJson.GetString(dict, "default_user_name"),
				EnableUserNameGeneration = ModelJson.GetBool(dict, "enable_user_name_generation"),
			}, out error);
		}
	}
}
