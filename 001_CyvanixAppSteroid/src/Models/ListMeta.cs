using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// Paging of a list response: {"meta": {"current_page": 1, "next_page": 2 or null, "total_count": n}}.
	/// NextPage is null on the last page.
	/// </summary>
	public class ListMeta
	{
		public uint? NextPage { get; protected set; }

		public static ListMeta FromJson(IDictionary<string, object> json)
		{
			ListMeta meta = new ListMeta();
			if (json != null && json.ContainsKey("next_page") && json["next_page"] != null) {
				meta.NextPage = Convert.ToUInt32(json["next_page"]);
			}
			return meta;
		}
	}
}
