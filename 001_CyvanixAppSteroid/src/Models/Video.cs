/*
 * Reads posted videos from JSON, singly or as a page under "videos", through ModelJson, keeping
 * the id, the title and the like and playback counts.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A posted video. TitleMaxLength counts text elements (VideoService checks it before an upload).
	/// </summary>
	public class Video
	{
		/// <summary>
		/// Fixed at 40 and readable from anywhere; nothing in this class checks titles against it.
		/// </summary>
		public static readonly int TitleMaxLength = 40;

		public string Id { get; protected set; }
		public string Title { get; protected set; }
		/// <summary>
		/// LikeCount and PlaybackCount are 0 when the JSON leaves them out or sends null.
		/// </summary>
		public uint LikeCount { get; protected set; }
		public uint PlaybackCount { get; protected set; }

		public static Video FromJson(IDictionary<string, object> json)
		{
			return new Video {
				Id = ModelJson.GetString(json, "id"), Title = ModelJson.GetString(json, "title"),
				LikeCount = ModelJson.GetUInt(json, "like_count"), PlaybackCount = ModelJson.GetUInt(json, "playback_count"),
			};
		}

		public static Video ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonVideoList(string json, out IList<Video> videos, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "videos", FromJson, out videos, out meta, out error);
		}
	}
}
