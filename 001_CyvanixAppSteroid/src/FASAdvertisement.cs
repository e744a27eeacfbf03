/*
 * Static front end for the advertising API, handing every call and its callback to the
 * advertisement service of FAS.Instance.Client. Instance must already exist, so FAS.Init has to
 * have succeeded first.
 */
using System;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid
{
	public class FASAdvertisement
	{
		public static void GenerateSession(Action<string, Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.GenerateSession(callback);
		}

		/// <summary>
		/// Overload that passes a testing flag through to the service.
		/// </summary>
		public static void GenerateSession(bool testing, Action<string, Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.GenerateSession(testing, callback);
		}

		/// <summary>
		/// Takes an explicit count of creatives to request; the shorter overload leaves the count
		/// to the service.
		/// </summary>
		public static void GetCreatives(Creative.CreativeType creativeType, uint count, Action<IList<Creative>, Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.GetCreatives(creativeType, count, callback);
		}

		public static void GetCreatives(Creative.CreativeType creativeType, Action<IList<Creative>, Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.GetCreatives(creativeType, callback);
		}

		/// <summary>
		/// Reports that a creative was listed, by creative id; the other Send methods report
		/// playback, detail view and conversion the same way.
		/// </summary>
		public static void SendListed(string creativeId, Action<Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.SendListed (creativeId, callback);
		}

		public static void SendVideoPlayback(string creativeId, Action<Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.SendVideoPlayback (creativeId, callback);
		}

		public static void SendAppDetailShown(string creativeId, Action<Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.SendAppDetailShown (creativeId, callback);
		}

		public static void SendConverted(string creativeId, Action<Error> callback)
		{
			FAS.Instance.Client.AdvertisementService.SendConverted (creativeId, callback);
		}

        /// <summary>
        /// Each obsolete list call returns typed items with list metadata, and the attribute points
        /// callers to GetCreatives instead.
        /// </summary>
        [Obsolete("Please use \"GetCreatives\"")]
        public static void GetAppList(uint count, Action<IList<App>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.AdvertisementService.GetAppList(count, callback);
        }

        [Obsolete("Please use \"GetCreatives\"")]
        public static void GetThreadList(uint count, Action<IList<Thread>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.AdvertisementService.GetThreadList(count, callback);
        }

        [Obsolete("Please use \"GetCreatives\"")]
        public static void GetVideoList(uint count, Action<IList<Video>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.AdvertisementService.GetVideoList(count, callback);
        }

        [Obsolete("Please use \"GetCreatives\"")]
        public static void GetEventList(uint count, Action<IList<GameEvent>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.AdvertisementService.GetEventList(count, callback);
        }
	}
}
