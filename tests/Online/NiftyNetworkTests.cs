// The online jobs through NiftyNetwork's own Call* methods against the NCMB stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using NCMB;
using UnityEngine;
using Xunit;
using RESULT = NiftyNetwork.RESULT;

namespace Tests.Online
{
	public class NiftyNetworkTests : OnlineNet
	{
		[Fact]
		public void SignUpThenLoginOnRestart()
		{
			NiftyNetwork a = SignedUp("Aki", 12);
			string id = a.GetUserId();
			Assert.False(string.IsNullOrEmpty(id));

			NiftyNetwork restarted = Device(false);			// same install, prefs kept
			Assert.Equal(RESULT.SUCCESS, Call(cb => restarted.CallLogin(cb)).result);
			Assert.Equal(id, restarted.myData.userId);
			Assert.Equal("Aki", restarted.myData.userName);
			Assert.Equal(12, restarted.myData.address);
		}

		[Fact]
		public void UpdateProfileIsSavedAndRestartsTheEditWait()
		{
			NiftyNetwork a = SignedUp("Aki");
			a.myData.userName = "Ren";
			a.myData.club = 7;
			Assert.Equal(RESULT.SUCCESS, Call(cb => a.CallUpdateUserData(true, cb)).result);
			Assert.Equal(a.GetClock().AddHours(-9).AddDays(7).Date, a.myData.editableTime.Date);

			NiftyNetwork restarted = Device(false);
			Call(cb => restarted.CallLogin(cb));
			Assert.Equal("Ren", restarted.myData.userName);
			Assert.Equal(7, restarted.myData.club);
		}

		[Fact]
		public void FindRivalAndReportWinLoseDraw()
		{
			NiftyNetwork b = SignedUp("Bo");
			NiftyNetwork a = SignedUp("Aki");
			Assert.Equal(RESULT.SUCCESS, Call(cb => a.CallFindRival(cb)).result);
			Assert.Equal(b.GetUserId(), a.rivalData.userId);		// never oneself

			foreach (NiftyNetwork.BATTLE_RESULT r in new[] { NiftyNetwork.BATTLE_RESULT.WIN, NiftyNetwork.BATTLE_RESULT.LOSE, NiftyNetwork.BATTLE_RESULT.DRAW }) {
				Assert.Equal(RESULT.SUCCESS, Call(cb => a.CallBattleResult(r, cb)).result);
			}
			Assert.Equal((1, 1, 1, 4), (a.myData.battleWin, a.myData.battleLose, a.myData.battleDraw, a.myData.battlePoint));
			Assert.Equal((1, 1, 1, 4, 3), (a.rivalData.battleWin, a.rivalData.battleLose, a.rivalData.battleDraw, a.rivalData.battlePoint, a.rivalData.battleChallenged));

			// the rival's own copy, loaded later, sees the same counts
			Call(cb => b.CallLogin(cb));
			Assert.Equal((1, 1, 1), (b.myData.battleWin, b.myData.battleLose, b.myData.battleDraw));
			// a rival already fought today is not offered again
			Assert.Equal(RESULT.FALSE, Call(cb => a.CallFindRival(cb)).result);
		}

		[Fact]
		public void ProfileAndDailyRankingsCountTheWinners()
		{
			SignedUp("Bo", 3);
			NiftyNetwork a = SignedUp("Aki", 12);
			Call(cb => a.CallFindRival(cb));
			Call(cb => a.CallBattleResult(NiftyNetwork.BATTLE_RESULT.WIN, cb));

			NiftyNetwork.ReturnData profile = Call(cb => a.CallGetProfileRanking(cb));
			Assert.Equal((12, 3), (profile.profileRanking.addressRankArray[0].index, profile.profileRanking.addressRankArray[0].count));
			Assert.Equal(3, profile.profileRanking.addressRankAll);		// only the winner counts

			NiftyNetwork.UserData[] today = Call(cb => a.CallGetDailyRanking(true, cb)).dailyRanking.rankArray;
			Assert.Equal(new[] { a.GetUserId() }, Array.ConvertAll(today, u => u.userId));

			// a player who won yesterday, as that player's client left it
			DateTime y = a.GetClock().AddDays(-1);
			NCMBObject row = new NCMBObject("DailyRanking");
			row["userId"] = "old";
			row["month"] = y.ToString("yyyy/MM");
			for (int d = 1; d <= 31; d++) row[d + "days"] = d == y.Day ? 3 : 0;
			Save(row);
			NiftyNetwork.UserData[] yesterday = Call(cb => a.CallGetDailyRanking(false, cb)).dailyRanking.rankArray;
			Assert.Equal(new[] { "old" }, Array.ConvertAll(yesterday, u => u.userId));
		}

		// the day's first battle is a draw: the new row counts both players (same subject and club)
		[Fact]
		public void ADrawAsTheDaysFirstBattleCountsBothPlayersInTheProfileRanking()
		{
			SignedUp("Bo", 3);
			NiftyNetwork a = SignedUp("Aki", 12);
			Call(cb => a.CallFindRival(cb));
			Call(cb => a.CallBattleResult(NiftyNetwork.BATTLE_RESULT.DRAW, cb));

			NiftyNetwork.ReturnData.ProfileRanking profile = Call(cb => a.CallGetProfileRanking(cb)).profileRanking;
			Assert.Equal((2, 2, 2), (profile.addressRankAll, profile.subjectRankAll, profile.clubRankAll));
		}

		[Fact]
		public void CourseUploadSearchChooseFavouriteAndResult()
		{
			NiftyNetwork maker = SignedUp("Aki");
			Assert.Equal(RESULT.SUCCESS, Call(cb => maker.CallSendStageData(0, "Hill", "DATA", cb)).result);
			string id = maker.stageIdList[0];

			NiftyNetwork p = SignedUp("Bo");
			Assert.Equal(RESULT.NOT_FOUND, Call(cb => maker.CallFindStageData(NiftyNetwork.FIND_MODE.NEW, cb)).result);	// not one's own
			foreach (var mode in new[] { NiftyNetwork.FIND_MODE.RANDOM, NiftyNetwork.FIND_MODE.RECOMMEND, NiftyNetwork.FIND_MODE.HARD, NiftyNetwork.FIND_MODE.NEW }) {
				Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallFindStageData(mode, cb)).result);
				Assert.Equal(id, p.findStageData.stageId);
			}
			Assert.Equal(RESULT.NOT_FOUND, Call(cb => p.CallFindStageData(NiftyNetwork.FIND_MODE.EASY, cb)).result);	// no clears yet
			Assert.Equal(RESULT.NOT_FOUND, Call(cb => p.CallFindStageData(NiftyNetwork.FIND_MODE.FAVORITE, cb)).result);

			Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallChooseStageData(id, cb)).result);
			Assert.Equal(("Hill", "DATA"), (p.findStageData.stageName, p.findStageData.stageData));
			Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallResultStage(true, true, false, cb)).result);
			Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallFindStageData(NiftyNetwork.FIND_MODE.EASY, cb)).result);	// cleared once: rate 1
			Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallFindStageData(NiftyNetwork.FIND_MODE.FAVORITE, cb)).result);
			NiftyNetwork.StageData fav = p.findStageDataList[0];
			Assert.Equal((id, 1L, 1L, 1.0, 1L), (fav.stageId, fav.playNum, fav.perBreakNum, fav.perBreakRate, fav.favorite));

			Assert.Equal(RESULT.SUCCESS, Call(cb => p.CallDeleteFavoriteStageData(id, cb)).result);
			Call(cb => maker.CallGetStageData(cb));
			Assert.Equal(("Hill", 1L, 0L), (maker.myStageData.stageList[0].stageName, maker.myStageData.stageList[0].playNum, maker.myStageData.stageList[0].favorite));
		}

		[Fact]
		public void ChallengeStageAndRanking()
		{
			NiftyNetwork a = SignedUp("Aki");
			// an empty challenge queue and two played, hard courses to fill it from
			for (int i = 0; i < 2; i++) {
				NCMBObject s = new NCMBObject("StageList");
				s["gimmick"] = 1; s["perBreakRate"] = 0.2; s["playNum"] = 5; s["stageData"] = "C" + i;
				s["geoPoint"] = new NCMBGeoPoint { Latitude = i, Longitude = i };
				Save(s);
			}
			Assert.Equal(RESULT.SUCCESS, Call(cb => a.CallChallengeStage(cb)).result);	// today's is made
			string first = a.findStageData.stageData;
			a.SetNextChallengeStage();
			Assert.Equal(first == "C0" ? "C1" : "C0", a.findStageData.stageData);
			Assert.Equal(RESULT.SUCCESS, Call(cb => a.CallChallengeStage(cb)).result);
			Assert.Equal(first, a.findStageData.stageData);
			Assert.Equal(2, Find(new NCMBQuery<NCMBObject>("ChallengeStage2")).Count);	// the next day was made

			int[] strokes = { 12, 10, 12 };
			// the best one is sent from a device whose dates are written 2026-12-17
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo dash = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			dash.DateTimeFormat.DateSeparator = "-";
			foreach (int stroke in strokes) {
				NiftyNetwork n = Device();
				Call(cb => n.CallTime(cb));
				CultureInfo.CurrentCulture = stroke == 10 ? dash : culture;
				try {
					Assert.Equal(RESULT.SUCCESS, Call(cb => n.CallSendChallengeRanking("P" + stroke, 1, stroke, 0, 0, cb)).result);
				}
				finally {
					CultureInfo.CurrentCulture = culture;
				}
			}
			NiftyNetwork.ChallengeUserData[] rank = Call(cb => a.CallGetChallengeRanking(true, cb)).challengeRanking.rankArray;
			Assert.Equal(new[] { 10, 12, 12 }, Array.ConvertAll(rank, r => r.stroke));
			Assert.Equal(new[] { 1, 2, 2 }, Array.ConvertAll(rank, r => r.num));	// ties share a place
			Assert.Empty(Call(cb => a.CallGetChallengeRanking(false, cb)).challengeRanking.rankArray);

			// yesterday's place: this device sent 12 then; players left 10, 11 and 12 (counted: better ones)
			DateTime y = a.GetClock().AddDays(-1);
			PlayerPrefs.SetInt("DEFINE_MY_RANK_DATA_" + y.ToString("yyyy/MM/dd"), 12);
			foreach (int stroke in new[] { 10, 11, 12 }) {
				NCMBObject row = new NCMBObject("ChallengeRanking");
				row["month"] = y.ToString("yyyy/MM");
				row[y.Day + "days"] = stroke;
				Save(row);
			}
			Assert.Equal(2, Call(cb => a.CallGetChallengeYesterdayNum(cb)).challngeYesterdayNum.num);
		}

		[Fact]
		public void TakeOverMovesTheAccountAndRenewsTheId()
		{
			NiftyNetwork a = SignedUp("Aki");
			string takeOverId = PlayerPrefs.GetString(NiftyNetwork.DEFINE_TAKEOVER_ID);

			NiftyNetwork phone = Device();
			Assert.Equal(RESULT.SUCCESS, Call(cb => phone.CallTakeOver(takeOverId, cb)).result);
			Assert.Equal(a.GetUserId(), phone.GetUserId());
			Assert.Equal("Aki", phone.myData.userName);
			string shownId = PlayerPrefs.GetString(NiftyNetwork.DEFINE_TAKEOVER_ID);
			Assert.Equal(RESULT.NOT_FOUND, Call(cb => Device().CallTakeOver(takeOverId, cb)).result);	// used once
			// the id the phone now shows takes the account on again
			Assert.Equal(RESULT.SUCCESS, Call(cb => Device().CallTakeOver(shownId, cb)).result);
		}

		[Fact]
		public void ErrorPaths()
		{
			NiftyNetwork a = SignedUp("Aki");
			// nobody else to fight
			Assert.Equal(RESULT.FALSE, Call(cb => a.CallFindRival(cb)).result);

			// a failed save reports FALSE and changes nothing
			SignedUp("Bo");
			Call(cb => a.CallFindRival(cb));
			NCMBStore.FailNext(1);
			Assert.Equal(RESULT.FALSE, Call(cb => a.CallBattleResult(NiftyNetwork.BATTLE_RESULT.WIN, cb)).result);
			Assert.Equal(0, a.myData.battleWin);
			Assert.Empty(Find(new NCMBQuery<NCMBObject>("DailyRanking")));

			// the server asks for a newer app, or is stopped
			SetServer(2, 0);
			NiftyNetwork.ReturnData old = Call(cb => a.CallLogin(cb));
			Assert.Equal((RESULT.OLD_VERSION, NiftyNetwork.SERVER_STATUS.OLD), (old.result, old.serverData.status));
			SetServer(1, (int)NiftyNetwork.SERVER_STATUS.STOP);
			Assert.Equal(RESULT.SERVER_STOP, Call(cb => a.CallTime(cb)).result);
		}

		// The profile opened from the main screen in the 7 days after sign-up: a new name is refused
		// with the wait's dialog; once the wait is over the same entry is confirmed and saved, a cleared
		// age as 0.
		[Fact]
		public void ProfileNameChangeWaitsForTheEditWait()
		{
			NiftyNetwork a = SignedUp("Aki");
			Scene_Online online = OnlineScene();
			online.enabled = false;					// no server check and main screen: the profile alone
			online.myData.name = a.myData.userName;	// as the main screen's login leaves it
			OnlineProfile profile = online.GetComponent<OnlineProfile>();
			profile.Show();
			Tests.Edit.EditWorld.Frames(0.2f);
			GameObject.Find("textName").GetComponent<UnityEngine.UI.InputField>().text = "Ren";
			GameObject.Find("textAge").GetComponent<UnityEngine.UI.InputField>().text = "";
			PlayerLoop.RunFrame();
			profile.gameObject.SendMessage("ClickEntry", SendMessageOptions.RequireReceiver);
			Assert.Equal(OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_NO, online.editableDialog.dialogType);

			online.editableDialog.ClickHide();
			a.myData.editableTime = a.GetClock().AddHours(-9);	// seven days on
			profile.gameObject.SendMessage("ClickEntry", SendMessageOptions.RequireReceiver);
			Assert.Equal(OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_CHECK, online.editableDialog.dialogType);
			online.editableDialog.gameObject.SendMessage("ClickOk", SendMessageOptions.RequireReceiver);
			Tests.Edit.EditWorld.Frames(0.3f);
			NCMBObject saved = Find(new NCMBQuery<NCMBObject>("UserData"))[0];
			Assert.Equal(("Ren", 0), (saved[NiftyNetwork.FIELD_USER_NAME], Convert.ToInt32(saved[NiftyNetwork.FIELD_AGE])));
		}

		// The first visit (server check, then the profile for sign-up) opens the titles selectable
		// from the start: the form's title list holds 初心者.
		[Fact]
		public void FirstVisitOpensTheDefaultTitles()
		{
			Device();
			Scene_Online online = OnlineScene();
			Tests.Edit.EditWorld.Frames(0.5f);
			online.GetComponent<OnlineProfileUser>().ShowAchieveList(0);
			UnityEngine.UI.Text[] rows = GameObject.Find("OnlineAchieveList(Clone)").GetComponentsInChildren<UnityEngine.UI.Text>();
			Assert.Contains("初心者", Array.ConvertAll(rows, t => t.text));
		}

		// A server notice at the online start: its button goes on to the main screen, whose
		// log-in loads the signed-up user.
		[Fact]
		public void TheServerNoticeButtonGoesOnToTheMainScreenWithTheUser()
		{
			UnityEngine.Object.DestroyImmediate(SignedUp("Aki").gameObject);
			Device(false);			// the next start: prefs kept, no user loaded yet
			SetServer(1, (int)NiftyNetwork.SERVER_STATUS.INFO);
			Scene_Online online = OnlineScene();
			Tests.Edit.EditWorld.Frames(1.5f);
			OnlineServerDialog notice = online.GetComponent<OnlineServerDialog>();
			Assert.Equal(OnlineServerDialog.DIALOG_TYPE.SERVER_MESSAGE, notice.dialogType);

			notice.ToStart();
			Tests.Edit.EditWorld.Frames(1.5f);
			Assert.Equal("Aki", online.myData.name);
		}

		// The battle result closed at the tenth win opens the win reward dialog: grown to full size
		// over the back block.
		[Fact]
		public void ClosingTheTenthWinsResultOpensTheRewardDialog()
		{
			Device();
			Scene_Online online = OnlineScene();
			online.enabled = false;			// no server check: the dialogs alone
			online.myData.win = 10;			// as the main screen's log-in leaves it
			OnlineRewardManager reward = online.GetComponent<OnlineRewardManager>();
			GameObject dialog = Tests.Game.GameWorld.Get<GameObject>(reward, "mRewardDialog");
			GameObject block = Tests.Game.GameWorld.Get<GameObject>(reward, "mBackBlock");
			dialog.SetActive(false);
			block.SetActive(false);

			online.battleDialog.ClickHide();
			Tests.Edit.EditWorld.Frames(0.3f);
			Assert.True(dialog.activeSelf && block.activeSelf);
			Assert.Equal(Vector3.one, dialog.transform.localScale);
		}
	}
}
