/*
 * Holds the state that the services share: the constructor creates a token wrapper and nine
 * service objects, passing each the client itself so they can reach User, AccessToken and, through
 * GetMono, the owning component.
 */
using System;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The client that FAS owns: the logged-in user, the access token and one object per
	/// service. Services run their coroutines on the FAS component (GetMono).
	/// </summary>
	public class FASClient
	{
		protected FAS owner;

		/// <summary>
		/// Unlike the other properties, this has a public setter, so code outside the client can
		/// replace the user.
		/// </summary>
		public User User { get; set; }
		public AccessToken AccessToken { get; protected set; }

		public UserService UserServece { get; protected set; }
		public UtilityService UtilityService { get; protected set; }
		public VideoService VideoService { get; protected set; }
		public GroupService GroupService { get; protected set; }
		public AppsService AppsService { get; protected set; }
		public AdvertisementService AdvertisementService { get; protected set; }
		public NotificationService NotificationService { get; protected set; }
		public PlayStatsService PlayStatsService { get; protected set; }
		public StickerService StickerService { get; protected set; }

		public FASClient(FAS owner)
		{
			this.owner = owner;
			// AccessToken keeps nothing in memory and reads PlayerPrefs on every access, so a new
			// client already sees a token saved by an earlier run.
			AccessToken = new AccessToken();
			UserServece = new UserService(this);
			UtilityService = new UtilityService(this);
			VideoService = new VideoService(this);
			GroupService = new GroupService(this);
			AppsService = new AppsService(this);
			AdvertisementService = new AdvertisementService(this);
			NotificationService = new NotificationService(this);
			PlayStatsService = new PlayStatsService(this);
			StickerService = new StickerService(this);
		}

		/// <summary>
		/// FAS derives from MonoBehaviour, so the owner itself is returned as the host for
		/// coroutines.
		/// </summary>
		public MonoBehaviour GetMono()
		{
			return owner;
		}
	}
}
