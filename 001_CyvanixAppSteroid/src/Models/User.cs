using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A community user. Id and Token are the credentials that sign-up returns and log-in takes;
	/// the server sends Token only to the user who signed up, so other users have it empty.
	/// </summary>
	public class User
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Token { get; set; }
		public uint LaunchCount { get; set; }
		public uint LaunchTime { get; set; }

		public User(string name, string id, string description, string token)
		{
			Name = name;
			Id = id;
			Description = description;
			Token = token;
		}

		public static User FromJson(IDictionary<string, object> json)
		{
			User user = new User(ModelJson.GetString(json, "name"), ModelJson.GetString(json, "id"), ModelJson.GetString(json, "description"), ModelJson.GetString(json, "token"));
			user.LaunchCount = ModelJson.GetUInt(json, "launch_count");
			user.LaunchTime = ModelJson.GetUInt(json, "launch_time");
			return user;
		}

		public static User ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonUserList(string json, out IList<User> users, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "users", FromJson, out users, out meta, out error);
		}
	}
}
