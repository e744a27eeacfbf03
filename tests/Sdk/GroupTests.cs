// The SDK's groups, messages and stickers through the FAS* wrappers on the player loop against
// the server stand-in, the game's CommunityMark on a group message push, then the error paths.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvanix.AppSteroid;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.UI;
using SdkServer;
using UnityEngine;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>
	/// Every test but the mark test begins with Started or FAS.Init on the fresh device that SdkNet
	/// provides.
	/// </summary>
	public class GroupTests : SdkNet
	{
		/// <summary>
		/// The session stays with the user from Started, since the first test's message is still
		/// sent by that user. Switching users takes FASUser.LogIn with the returned id and token.
		/// </summary>
		static User SignUp(string name)
		{
			var (user, error) = Call<User>(cb => FASUser.SignUp(name, cb));
			Assert.Null(error);
			return user;
		}

		/// <summary>
		/// This returns the texts in list order, so the message order can be compared against an
		/// array.
		/// </summary>
		static string[] Texts(IList<GroupMessage> messages)
		{
			return messages.Select(m => m.Text).ToArray();
		}

		[Fact]
		public void TwoUsersExchangeTextMessages()
		{
			Started();
			User a = FAS.CurrentUser, b = SignUp("Bob");
			// Only Bob's id is passed, and the creator makes the member count two.
			var (group, error) = Call<Group>(cb => FASGroup.CreateGroup("Club", new[] { b.Id }, cb));
			Assert.Null(error);
			Assert.Equal(2u, group.MemberCount);
			Assert.Null(Call<GroupMessage>(cb => FASGroup.SendGroupMessage(group.Id, "hello", cb)).Item2);

			// Bob has one unread message, reads it and answers
			Assert.Null(Call(cb => FASUser.LogIn(b.Id, b.Token, cb)));
			// Bob belongs to this one group only, so the group list has a single entry.
			Group unread = Assert.Single(CallList<IList<Group>>(cb => FASGroup.GetGroupMessageGroupList(cb)).Item1);
			Assert.Equal(1u, unread.UnreadCount);
			GroupMessage hello = Assert.Single(CallList<IList<GroupMessage>>(cb => FASGroup.GetGroupMessageList(group.Id, cb)).Item1);
			Assert.Equal(a.Id, hello.UserId);
			Assert.Null(Call(cb => FASGroup.MarkAsReadGroupMessage(group.Id, hello.Id, cb)));
			Assert.Null(Call<GroupMessage>(cb => FASGroup.SendGroupMessage(group.Id, "hi", cb)).Item2);
			// After marking the message read, Bob's own reply does not count as unread, so the
			// count is zero.
			Assert.Equal(0u, CallList<IList<Group>>(cb => FASGroup.GetGroupMessageGroupList(cb)).Item1[0].UnreadCount);

			// back to the first user: both messages, latest first, and the same from the cache
			Assert.Null(Call(cb => FASUser.LogIn(a.Id, a.Token, cb)));
			// The fetch returns the newest message first, and the cache read afterwards returns
			// the same order.
			Assert.Equal(new[] { "hi", "hello" }, Texts(CallList<IList<GroupMessage>>(cb => FASGroup.GetGroupMessageList(group.Id, cb)).Item1));
			Assert.Equal(new[] { "hi", "hello" }, Texts(CallList<IList<GroupMessage>>(cb => FASGroup.GetGroupMessageListFromCache(group.Id, cb)).Item1));
		}

		[Fact]
		public void PairGroupMembersSubscribeHideAndShow()
		{
			Started();
			User b = SignUp("Pat");
			// A pair group is made from just the other user's id.
			var (pair, error) = Call<Group>(cb => FASGroup.CreatePair(b.Id, cb));
			Assert.Null(error);
			Assert.True(pair.IsPair);
			Assert.Contains("Pat", CallList<IList<Member>>(cb => FASGroup.GetGroupMemberList(pair.Id, cb)).Item1.Select(m => m.Name));
			// Each toggle returns the updated group, so the flag is read from the callback's
			// result.
			Assert.True(Call<Group>(cb => FASGroup.Subscribe(pair.Id, cb)).Item1.Subscribed);
			Assert.True(Call<Group>(cb => FASGroup.HideGroup(pair.Id, cb)).Item1.Hidden);
			Assert.False(Call<Group>(cb => FASGroup.ShowGroup(pair.Id, cb)).Item1.Hidden);
		}

		[Fact]
		public void StickersListedFetchedAndSent()
		{
			string url = "https://" + Server + "/stickers/birdie.png";
			// The two URLs after the set name become its two stickers in that order, so index 1 is
			// the birdie URL.
			string setId = Stickers.AddSet("Golf", "https://" + Server + "/stickers/eagle.png", url);
			Started();
			var (sets, meta, error) = CallList<IList<StickerSet>>(cb => FASSticker.GetStickerSetList(1, cb));
			Assert.Null(error);
			Assert.Empty(sets.Single(s => s.Id == setId).Stickers);	// the list leaves the stickers out
			StickerSet set = Call<StickerSet>(cb => FASSticker.GetStickerSet(setId, cb)).Item1;
			Assert.Equal(2, set.Stickers.Count);
			Assert.Equal(url, Call<Sticker>(cb => FASSticker.GetSticker(set.Stickers[1].Id, cb)).Item1.Url);

			// A group made with only a name, with no other members, can still take a sticker
			// message.
			Group group = Call<Group>(cb => FASGroup.CreateGroup("Stickers", cb)).Item1;
			Assert.Equal(set.Stickers[0].Id, Call<GroupMessage>(cb => FASGroup.SendGroupMessageSticker(group.Id, set.Stickers[0].Id, cb)).Item1.StickerId);
		}

		[Fact]
		public void CommunityMarkShowsOnGroupMessagePush()
		{
			GameObject markObject = new GameObject("mark");
			CommunityMark mark = new GameObject("CommunityMark").AddComponent<CommunityMark>();
			// The sprite sits on its own object so that its active state and scale can be checked.
			mark.mark = markObject.AddComponent<tk2dSprite>();
			// no session: the first check (at 0.5 s) finds nothing and the mark stays hidden
			Assert.True(RunUntil(() => Time.time > 1.2f));
			Assert.False(markObject.activeSelf);

			FASEvent.ReceiveRemoteNotification("{\"type\":\"group_message\",\"group_message\":{\"id\":\"m1\",\"group_id\":\"g1\",\"user_id\":\"u1\",\"type\":\"text\",\"text\":\"hello\"}}", false);
			// The mark shows during the push call itself, before any frame runs.
			Assert.True(markObject.activeSelf);
			// It then grows over the following frames until x and y reach one; the cast ignores z.
			Assert.True(RunUntil(() => (Vector2)markObject.transform.localScale == Vector2.one));
			mark.gameObject.SetActive(false);	// leaves FASEvent
		}

		[Fact]
		public void GroupErrorPaths()
		{
			// no user signed up yet: a call that needs a session cannot log in
			FAS.Init();
			// Item2 is the error slot of the single-result callback.
			Assert.Equal((int)Error.ErrorCode.NotLogIn, Call<Group>(cb => FASGroup.CreateGroup("x", cb)).Item2.Code);

			Started();
			User b = SignUp("Sam");
			// This group is created from a member list with no name given.
			Group group = Call<Group>(cb => FASGroup.CreateGroup(new[] { b.Id }, cb)).Item1;
			// invalid parameters, caught before a request
			Assert.Equal((int)Error.ErrorCode.InvalidParameters, Call<GroupMessage>(cb => FASGroup.SendGroupMessage(group.Id, "", cb)).Item2.Code);
			// An empty text, an empty group id and a null sticker set id are each refused before
			// any request is made.
			Assert.Equal((int)Error.ErrorCode.InvalidParameters, Call<Group>(cb => FASGroup.GetGroup("", cb)).Item2.Code);
			Assert.Equal((int)Error.ErrorCode.InvalidParameters, Call<StickerSet>(cb => FASSticker.GetStickerSet(null, cb)).Item2.Code);
		}
	}
}
