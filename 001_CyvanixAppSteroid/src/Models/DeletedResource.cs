/*
 * Reads the ids of deleted resources. The list parser hands the "deleted_resources" array to
 * ModelJson, which maps each object through FromJson.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class DeletedResource
	{
		public string Id { get; protected set; }

		public static DeletedResource FromJson(IDictionary<string, object> json)
		{
			return new DeletedResource { Id = ModelJson.GetString(json, "id") };
		}

		public static void ParseJsonDeletedResourceList(string json, out IList<DeletedResource> resources, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "deleted_resources", FromJson, out resources, out meta, out error);
		}
	}
}
