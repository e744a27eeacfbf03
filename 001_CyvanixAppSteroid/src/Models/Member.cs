/*
 * Builds Member objects from the server's JSON, one at a time or as a page under the "members"
 * key, by handing FromJson to ModelJson's shared parsers.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A member of a group: the user's id and name.
	/// </summary>
	public class Member
	{
		public string UserId { get; protected set; }
		public string Name { get; protected set; }

		public static Member FromJson(IDictionary<string, object> json)
		{
			// An absent or null field becomes an empty string, never null.
			return new Member { UserId = ModelJson.GetString(json, "user_id"), Name = ModelJson.GetString(json, "name") };
		}

		public static Member ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonMemberList(string json, out IList<Member> members, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "members", FromJson, out members, out meta, out error);
		}
	}
}
