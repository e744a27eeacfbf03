using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The terms of use that a user accepts or declines.
	/// </summary>
	public class UserAgreement
	{
		public string Text { get; protected set; }

		public static UserAgreement ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, (IDictionary<string, object> dict) => new UserAgreement { Text = ModelJson.GetString(dict, "text") }, out error);
		}
	}
}
