// The SDK's community jobs other than groups, messages and stickers, through the FAS* wrappers
// (videos through the client's VideoService) on the player loop against the server stand-in:
// videos, apps, advertisement, push registration and play stats; then the error paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvanix.AppSteroid;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;
using SdkServer;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>
	/// Each test starts from the fresh device that SdkNet's constructor leaves: no FAS instance and
	/// no stored user. So tests that need a session call Started first, and ErrorPaths deliberately
	/// does not.
	/// </summary>
	public class CommunityTests : SdkNet
	{
		/// <summary>
		/// This reads FAS.Instance on every use, so it only works once FAS.Init has made an
		/// instance; NextStart clears that instance between starts.
		/// </summary>
		static VideoService Videos { get { return FAS.Instance.Client.VideoService; } }

		/// <summary>
		/// This returns the callback's video and error pair as given, so callers can read Item2
		/// when the upload is expected to fail.
		/// </summary>
		static (Video, Error) Upload(string title)
		{
			// A unique temporary name keeps repeated runs from sharing a file. The file is deleted
			// only after Call returns, which is once the callback has come.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp4");
			// The upload only needs an existing file with a few bytes in it.
			File.WriteAllBytes(path, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
			(Video, Error) result = Call<Video>(cb => Videos.UploadVideo(path, null, title, cb, p => { }));
			File.Delete(path);
			return result;
		}

		[Fact]
		public void VideosListedLikedAndDeleted()
		{
			Apps.AddApp(FASConfig.Instance.appId, "AppSteroid", "eraser-works");	// the app that videos are posted from
			Started();
			// The random suffix makes the title unique, so the title-filtered lists below find
			// only this test's video.
			string title = "Hole in one " + Guid.NewGuid().ToString("N").Substring(0, 6);
			var (video, error) = Upload(title);
			Assert.Null(error);
			// Both listing routes, VideoService and FASApps, are filtered by the same title and
			// must return exactly this one video.
			Assert.Equal(video.Id, Assert.Single(CallList<IList<Video>>(cb => Videos.GetVideoList(1, title, cb)).Item1).Id);
			Assert.Equal(video.Id, Assert.Single(CallList<IList<Video>>(cb => FASApps.GetVideoList("", 1, null, title, cb)).Item1).Id);
			// The current user's list has no title filter, so Contains is used instead of Single.
			Assert.Contains(CallList<IList<Video>>(cb => Videos.GetCurrentUserVideoList(1, cb)).Item1, v => v.Id == video.Id);

			// The counts are unsigned. Like then unlike gives 1 then 0, and one playback increment
			// from zero gives 1.
			Assert.Equal(1u, Call<Video>(cb => Videos.LikeVideo(video.Id, cb)).Item1.LikeCount);
			Assert.Equal(0u, Call<Video>(cb => Videos.UnlikeVideo(video.Id, cb)).Item1.LikeCount);
			Assert.Equal(1u, Call<Video>(cb => Videos.IncrementVideoPlaybackCount(video.Id, cb)).Item1.PlaybackCount);

			// This is taken before the delete so that the deleted-resource query from this time
			// includes the video.
			DateTime before = DateTime.Now;
			Assert.Null(Call(cb => Videos.DeleteVideo(video.Id, cb)));
			Assert.Equal(video.Id, Assert.Single(CallList<IList<DeletedResource>>(cb => FASUtility.GetDeletedResources(1, "video", before, cb)).Item1).Id);
			// After the delete, the title filter finds nothing, and liking the removed id returns
			// HTTP 404 in Item2.
			Assert.Empty(CallList<IList<Video>>(cb => Videos.GetVideoList(1, title, cb)).Item1);
			Assert.Equal(404, Call<Video>(cb => Videos.LikeVideo(video.Id, cb)).Item2.Code);
		}

		[Fact]
		public void AppThreadAndEventLists()
		{
			string appId = FASConfig.Instance.appId;
			Apps.AddApp(appId, "AppSteroid", "eraser-works");
			// This second app of the same developer lets the developer app list be checked for an
			// entry other than the running app.
			Apps.AddApp("eraser-bowling", "Eraser Bowling", "eraser-works");
			string thread = Apps.AddThread(appId, "Tips for hole 3");
			string second = Apps.AddThread(appId, "Wind on hole 7");
			string gameEvent = Apps.AddEvent(appId, "Spring cup");
			Started();

			// An empty app id asks for the configured app.
			Assert.Equal("AppSteroid", Call<App>(cb => FASApps.GetApp("", cb)).Item1.Name);
			Assert.Contains(CallList<IList<Thread>>(cb => FASApps.GetThreadList(1, null, appId, cb)).Item1, t => t.Id == thread && t.Title == "Tips for hole 3");
			// Page 2 at one per page holds the second thread, so the test expects threads in the
			// order they were added.
			Assert.Equal(second, Assert.Single(CallList<IList<Thread>>(cb => FASApps.GetThreadList(2, 1, appId, cb)).Item1).Id);	// one a page
			Assert.Contains(CallList<IList<GameEvent>>(cb => FASApps.GetEventList(1, 10, "", cb)).Item1, e => e.Id == gameEvent);
			var (apps, meta, error) = CallList<IList<App>>(cb => FASUtility.GetDeveloperAppList(1, cb));
			Assert.Contains(apps, a => a.Id == "eraser-bowling");
			// An unknown app id comes back as HTTP 404.
			Assert.Equal(404, Call<App>(cb => FASApps.GetApp("no-such-app", cb)).Item2.Code);
		}

		[Fact]
		public void AdSessionCreativesAndTrackingEvent()
		{
			string creative = Ads.AddCreative("app", "Eraser Bowling", "https://127.0.0.1/bowling");
			// This is cleared so the wait below can only succeed on a session fetched by this
			// start.
			FAS.AdSessionId = string.Empty;
			Started();
			Assert.True(RunUntil(() => FAS.AdSessionId != string.Empty));	// FAS asks for the session at start

			// Up to five app creatives are asked for; the registered one must be among them with
			// its type kept.
			var (creatives, error) = Call<IList<Creative>>(cb => FASAdvertisement.GetCreatives(Creative.CreativeType.App, 5, cb));
			Assert.Null(error);
			Creative found = creatives.Single(c => c.Id == creative);
			Assert.Equal(Creative.CreativeType.App, found.Type);
			// No event creatives were registered, so that list is empty.
			Assert.Empty(Call<IList<Creative>>(cb => FASAdvertisement.GetCreatives(Creative.CreativeType.Event, cb)).Item1);

			Assert.Null(Call(cb => FASAdvertisement.SendListed(found.Id, cb)));
			Assert.Null(Call(cb => FASAdvertisement.SendConverted(found.Id, cb)));
			// The server records the tracking events in the order they were sent.
			Assert.Equal(new[] { "listed", "converted" }, Ads.EventsOf(creative));
		}

		[Fact]
		public void PushRegisterAndUnregister()
		{
			Started();
			var (registry, error) = Call<NotificationRegistryInformation>(cb => FASNotification.RegisterRemoteNotification(cb));
			Assert.Null(error);
			Assert.Equal("android", registry.Platform);
			// The server holds exactly one registry for the current user, and it has the returned
			// id.
			Assert.Equal(new[] { registry.Id }, Notifications.RegistriesOf(FAS.CurrentUser.Id));

			Assert.Null(Call(cb => FASNotification.UnregisterRemoteNotification(cb)));
			Assert.Empty(Notifications.RegistriesOf(FAS.CurrentUser.Id));
		}

		[Fact]
		public void PlayStatsOfTheAccountAndOfUsers()
		{
			Started();
			// A fresh device has a single account stat, reported by the start-up.
			Stat mine = Assert.Single(CallList<IList<Stat>>(cb => FASPlayStats.GetAccountStat(cb)).Item1);
			Assert.Equal(FAS.CurrentUser.Id, mine.UserId);
			Assert.Equal(1u, mine.LaunchCount);	// the start-up's report

			var (stats, meta, error) = CallList<IList<Stat>>(cb => FASPlayStats.GetStatList(new[] { FAS.CurrentUser.Id, FAS.OfficialUser.Id }, cb));
			Assert.Null(error);
			// The stats come back in the order the ids were asked for.
			Assert.Equal(new[] { FAS.CurrentUser.Id, FAS.OfficialUser.Id }, stats.Select(s => s.UserId));
		}

		[Fact]
		public void ErrorPaths()
		{
			// nobody has signed up on this device yet, so a call that needs a session cannot log in
			FAS.Init();
			// Item3 is the error slot of the list callback.
			Assert.Equal((int)Error.ErrorCode.NotLogIn, CallList<IList<Stat>>(cb => FASPlayStats.GetAccountStat(cb)).Item3.Code);

			// invalid parameters
			int invalid = (int)Error.ErrorCode.InvalidParameters;
			// An empty id array, an empty creative id and a missing file path are each refused as
			// invalid parameters.
			Assert.Equal(invalid, CallList<IList<Stat>>(cb => FASPlayStats.GetStatList(new string[0], cb)).Item3.Code);
			Assert.Equal(invalid, Call(cb => FASAdvertisement.SendListed("", cb)).Code);
			Assert.Equal(invalid, Call<Video>(cb => Videos.UploadVideo("/no/such/video.mp4", null, "title", cb, p => { })).Item2.Code);

			// a video title longer than Video.TitleMaxLength (checked before any request)
			Assert.Equal((int)Error.ErrorCode.TextTooLong, Upload(new string('a', Video.TitleMaxLength + 1)).Item2.Code);
		}
	}
}
