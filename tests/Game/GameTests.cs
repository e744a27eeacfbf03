// The offline game's jobs, run through its own classes joined as the scenes join them (see GameWorld).
using System;
using System.IO;
using System.Linq;
using System.Text;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static GameDataParams;
using W = Tests.Game.GameWorld;

namespace Tests.Game
{
	public class GameTests
	{
		public GameTests() { W.Reset(); }

		// the result screen of a solo round on area 0 (par 4, 4, 3, ...); the course manager only answers par
		static ResultManager Result()
		{
			new GameObject("CourseManager").AddComponent<CourseManager>().enabled = false;
			ResultManager result = W.Make<ResultManager>("ResultManager");
			W.Get<tk2dSpriteController>(result, "areaName").TextureName = "area00_name";
			return result;
		}

		static string Text(object o, string field) { return W.Get<TextMesh>(o, field).text; }

		// the near-pin course after Start: the border anchor one band (0.5) from the pin, the ball
		// placed, the game started (the ball waits in standby)
		static NearPinManager NearPin(out Pleasure_GolfBall ball)
		{
			W.Root();
			GameObject go = new GameObject("Ball");
			go.SetActive(false);
			go.AddComponent<Rigidbody>();
			ball = W.Add<Pleasure_GolfBall>(go);
			Transform border = new GameObject("Border").transform;
			NearPinManager pin = W.Make<NearPinManager>("NearPinManager", null, "golfBall", ball, "borderAnchor", border);
			go.SetActive(true);
			PlayerLoop.RunFrame();
			border.position = pin.transform.position + new Vector3(0f, 0f, 0.5f);
			ball.transform.position = pin.transform.position + new Vector3(0f, 0.5f, -3f);
			pin.GameStart();
			return pin;
		}

		// ---- 1. save data ----

		[Fact]
		public void SaveData_PlayBreakIsResumedFromTheDialog()
		{
			SceneManager scene = W.Root();
			GameSaveData.SetSelectAreaNo(3);
			GameSaveData.SetSelectHoleNum(1);
			GameSaveData.SetStartHoleNo(14);
			GameSaveData.SetPlayHoleNo(16);
			GameSaveData.SetSelectClubNo(5, GameSaveData.CLUB_COLOR_TYPE.COLOR_1);
			GameSaveData.SetPlayScore(14, -1);
			GameSaveData.SetPlayScore(15, 2);
			GameSaveData.SavePlayBreakData();
			// a later round overwrote the live data
			GameSaveData.SetSelectAreaNo(0);
			GameSaveData.SetStartHoleNo(0);
			GameSaveData.SetSelectHoleNum(0);
			GameSaveData.SetPlayScore(14, 0);
			GameSaveData.SetSelectClubNo(0, GameSaveData.CLUB_COLOR_TYPE.COLOR_0);

			Assert.True(GameSaveData.IsPlayBreak());
			ResumePlayDialog dialog = W.Make<ResumePlayDialog>("ResumePlayDialog");
			dialog.Open();
			dialog.ResumePlayOk();
			W.Until(() => scene.CheckNowScene(SceneManager.SceneType.MAIN));

			Assert.False(GameSaveData.IsPlayBreak());
			Assert.Equal(new[] { 3, 14, 16, 9, 5, -1, 2 }, new[] { GameSaveData.GetSelectAreaNo(), GameSaveData.GetStartHoleNo(),
				GameSaveData.GetPlayHoleNo(), GameSaveData.GetSelectHoleNum(), GameSaveData.GetSelectClubNo(), GameSaveData.GetPlayScore(14), GameSaveData.GetPlayScore(15) });
			Assert.Equal(GameSaveData.CLUB_COLOR_TYPE.COLOR_1, GameSaveData.GetSelectClubColor());
		}

		[Fact]
		public void SaveData_PointsRecordsAreasClubsAndHoleCounts()
		{
			// points: capped, never below 0
			GameSaveData.AddHavePoint(MAX_HAVE_POINT - 10);
			GameSaveData.AddHavePoint(50);
			Assert.Equal(MAX_HAVE_POINT, GameSaveData.GetHavePoint());
			GameSaveData.ReduceHavePoint(MAX_HAVE_POINT + 1);
			Assert.Equal(0, GameSaveData.GetHavePoint());

			// records: the first is kept without counting as new, then only a better one
			Assert.False(GameSaveData.UpdateRecordScore(2, 0, 1));
			Assert.False(GameSaveData.UpdateRecordScore(2, 0, 3));
			Assert.True(GameSaveData.UpdateRecordScore(2, 0, -1));
			Assert.Equal(-1, GameSaveData.GetRecordScore(2, 0));

			// the area record shows once every hole has one: the sum of the holes' scores
			GameSaveData.SetSelectAreaNo(2);
			AreaRecordScore shown = W.Make<AreaRecordScore>("AreaRecordScore");
			Assert.Equal("---", Text(shown, "areaRecordScore"));
			for (int h = 1; h < MAX_HOLE_NUM; h++)
				GameSaveData.SetRecordScore(2, h, h == 1 ? -2 : 0);
			shown.gameObject.SetActive(false);
			shown.gameObject.SetActive(true);
			Assert.Equal("-3", Text(shown, "areaRecordScore"));

			// clubs: only club 0 in its first colour
			Assert.Equal(1, GameSaveData.GetNumUnlockClub());
			GameSaveData.SetIsClubUnlock(3, true, true, GameSaveData.CLUB_COLOR_TYPE.COLOR_1);
			Assert.True(GameSaveData.IsClubUnlock(3, GameSaveData.CLUB_COLOR_TYPE.COLOR_1) && !GameSaveData.IsClubUnlock(3));
			Assert.Equal(2, GameSaveData.GetNumUnlockClub());

			// hole counts: the choice 0/1/2 is 3/9/18 holes, wrapping past the last hole; online is 1
			GameSaveData.SetSelectHoleNum(2);
			GameSaveData.SetStartHoleNo(10);
			Assert.Equal(new[] { 18, 9 }, new[] { GameSaveData.GetSelectHoleNum(), GameSaveData.GetEndHoleNo() });
			GameSaveData.SetSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY);
			Assert.Equal(1, GameSaveData.GetSelectHoleNum());
		}

		// ---- 2. a round's results ----

		[Fact]
		public void Result_SingleRoundAwardsPointsByCupInType()
		{
			W.Root();
			ResultManager result = Result();
			GameSaveData.SetSelectHoleNum(0);
			GameSaveData.SetPlayHoleNo(2);
			GameSaveData.SetPlayScore(0, -1);
			GameSaveData.SetPlayScore(1, 0);
			GameSaveData.SetPlayScore(2, -2);
			result.Open(ResultManager.ResultType.FIANL_SINGLE);

			int points = GetScoreGetPoint(CupInType.BIRDIE) + GetScoreGetPoint(CupInType.PAR) + GetScoreGetPoint(CupInType.HOLE_IN_ONE);
			Assert.Equal(points, GameSaveData.GetHavePoint());
			Assert.Equal(-2, GameSaveData.GetRecordScore(0, 2));
			ResultDataSingle panel = W.Get<ResultDataSingle>(result, "resultDataSingle");
			Assert.Equal("-3", Text(panel, "scoreText"));
			Assert.Equal("獲得ポイント " + points + "pt", Text(panel, "getPointText"));
			Assert.False(W.Get<GameObject>(panel, "newRecordMark").activeSelf);
		}

		[Fact]
		public void Result_HoleEndPointMagnifierAndNewRecord()
		{
			W.Root();
			ResultManager result = Result();
			GameSaveData.SetSelectHoleNum(0);
			GameSaveData.SetSelectClubNo(0, GameSaveData.CLUB_COLOR_TYPE.COLOR_1);
			for (int h = 0; h < 3; h++)
				GameSaveData.SetRecordScore(0, h, h == 0 ? 1 : 0);
			GameSaveData.SetRecordScoreCompare(0, 0, 3);
			GameSaveData.SetPlayScore(0, -1);
			GameSaveData.SetPlayScore(1, 0);
			GameSaveData.SetPlayScore(2, -2);

			// a hole's result shows its points (the club's magnifier applied) but adds nothing yet
			result.Open(ResultManager.ResultType.HOLE_END);
			float mag = GetValueClubAbility(ClubAbility.ADD_POINT_MAG);
			Assert.Equal((int)(GetScoreGetPoint(CupInType.BIRDIE) * mag) + "Pt", Text(PointGetProduction.Instance, "getPoint"));
			Assert.Equal(0, GameSaveData.GetHavePoint());
			Assert.Equal(-1, GameSaveData.GetRecordScore(0, 0));

			// the final result adds the round's points; -3 beats the records' +1
			GameSaveData.SetPlayHoleNo(2);
			result.Open(ResultManager.ResultType.FIANL_SINGLE);
			int points = GetScoreGetPoint(CupInType.BIRDIE) + GetScoreGetPoint(CupInType.PAR) + GetScoreGetPoint(CupInType.HOLE_IN_ONE);
			Assert.Equal((int)(points * mag), GameSaveData.GetHavePoint());
			Assert.True(W.Get<GameObject>(W.Get<ResultDataSingle>(result, "resultDataSingle"), "newRecordMark").activeSelf);

			// the rules behind: 1 stroke is a hole in one whatever the par; beyond +3 the name counts
			Assert.Equal(new[] { CupInType.HOLE_IN_ONE, CupInType.CONDOR, CupInType.ALBATROSS, CupInType.BOGEY, CupInType.FOUR_MORE_OVER },
				new[] { GetCupInType(1, 5), GetCupInType(2, 6), GetCupInType(2, 5), GetCupInType(5, 4), GetCupInType(8, 4) });
			Assert.Equal(new[] { "5オーバー", "±0", "+2" }, new[] { GetCupInName(9, 4), ConverScoreSigned(0), ConverScoreSigned(2) });
		}

		[Fact]
		public void Result_StrokePlayRankingAndMatchPlayWins()
		{
			W.Root();
			new GameObject("GUIManager").AddComponent<GUIManager>().enabled = false;
			GameSaveData.SetSelectGameMode(GameSaveData.GameMode.MULTI);
			GameSaveData.SetPlayerNum(1);
			GameSaveData.SetSelectHoleNum(0);
			GameSaveData.SetPlayHoleNo(2);

			// stroke play, a player and two CPUs: the CPUs tie first at ±0, the player is third
			GameSaveData.SetMemberNum(3);
			int[,] score = { { 1, 0, 1 }, { 0, 0, 0 }, { -1, 1, 0 } };
			for (int h = 0; h < 3; h++)
				for (int p = 0; p < 3; p++)
					GameSaveData.SetPlayScore(h, score[p, h], p);
			GameSaveData.DecideBattleRanking(GameSaveData.PlayMode.STROKE);
			ResultManager stroke = Result();
			stroke.Open(ResultManager.ResultType.FIANL_MULTI);
			ResultDataStrokePlay board = W.Get<ResultDataStrokePlay>(stroke, "resultDataStrokePlay");
			var rows = W.Get<ResultRankingData[]>(board, "resultRankingData").Select(r => Text(r, "rankingText") + Text(r, "scoreText") + W.Get<tk2dSpriteController>(r, "playerNo").TextureName);
			Assert.Equal(new[] { "1位±0text_win_cpu_0", "1位±0text_win_cpu_1", "3位+2text_win_0" }, rows);
			Assert.True(W.Get<GameObject[]>(board, "resultEffect")[0].activeSelf);

			// match play against a CPU: won hole 0 and 2, hole 1 halved
			GameSaveData.SetMemberNum(2);
			GameSaveData.SetSelectPlayMode(GameSaveData.PlayMode.MATCH);
			int[,] match = { { -1, 0, 0 }, { 0, 0, 1 } };
			for (int h = 0; h < 3; h++)
			{
				GameSaveData.SetPlayScore(h, match[0, h], 0);
				GameSaveData.SetPlayScore(h, match[1, h], 1);
				GameSaveData.SetMatchPlayWin(h, 2);
			}
			ResultManager matchResult = Result();
			matchResult.Open(ResultManager.ResultType.FIANL_MULTI);
			ResultDataMatchPlay wins = W.Get<ResultDataMatchPlay>(matchResult, "resultDataMatchPlay");
			Assert.Equal(new[] { "2勝", "0勝" }, W.Get<TextMesh[]>(wins, "winNumText").Select(t => t.text));
			Assert.Equal(new[] { "text_win", "text_lose" }, W.Get<tk2dSpriteController[]>(wins, "resultTextSprite").Select(s => s.TextureName));
			Assert.Equal("text_win_cpu_0", W.Get<tk2dSpriteController>(wins, "playerText2p").TextureName);
		}

		// ---- 3. scene flow ----

		[Fact]
		public void SceneFlow_NextSceneFadesOutLoadsAndFadesIn()
		{
			SceneManager scene = W.Root();
			Transform title = scene.transform.Find("Scene_Title(Clone)");
			Assert.True(scene.CheckNowScene(SceneManager.SceneType.TITLE) && title.gameObject.activeSelf);

			scene.NextScene(SceneManager.SceneType.AREA_SELECT);
			scene.NextScene(SceneManager.SceneType.GACHA);
			Assert.True(scene.GetFadeFlg() && StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			Assert.InRange(W.Until(() => scene.CheckNowScene(SceneManager.SceneType.AREA_SELECT)), 17, 20);
			Assert.True(scene.CheckPrevScene(SceneManager.SceneType.TITLE) && !title.gameObject.activeSelf);
			W.Until(() => !scene.GetFadeFlg());
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));

			// back to the title: the kept title object is shown again
			scene.NextScene(SceneManager.SceneType.TITLE);
			W.Until(() => !scene.GetFadeFlg());
			Assert.True(title.gameObject.activeSelf && scene.CheckNowScene(SceneManager.SceneType.TITLE));
			Assert.Equal(3, scene.transform.childCount);
		}

		[Fact]
		public void SceneFlow_BackKeyClosesTheTopLayerAndIsActiveFollowsIt()
		{
			SceneManager scene = W.Root();
			ResultManager result = Result();
			DM dm = SingletonCustom<DM>.Instance;
			result.ClickTitleButton();
			Assert.True(dm.IsOpen());
			result.ClickNextButton();
			Assert.Equal(0, GameSaveData.GetPlayHoleNo());

			// the back key presses the dialog's last button (いいえ): the result screen is on top again
			Input.SetKeyDown(KeyCode.Escape);
			PlayerLoop.RunFrame();
			Assert.False(dm.IsOpen());
			Assert.True(scene.CheckNowScene(SceneManager.SceneType.TITLE));

			// while the tutorial plays the back key is swallowed
			PlayerPrefs.SetInt(TutorialManager.PLAYING_TUTORIAL, 1);
			Input.SetKeyDown(KeyCode.Escape);
			PlayerLoop.RunFrame();
			Assert.Equal(0, GameSaveData.GetPlayHoleNo());

			// then it closes the result screen as its next button does
			PlayerPrefs.SetInt(TutorialManager.PLAYING_TUTORIAL, 0);
			Input.SetKeyDown(KeyCode.Escape);
			PlayerLoop.RunFrame();
			Assert.Equal(1, GameSaveData.GetPlayHoleNo());
			Assert.True(scene.CheckNextScene(SceneManager.SceneType.MAIN));
		}

		// ---- 4. a dialog ----

		[Fact]
		public void Dialog_ButtonPressCallsItsCallback()
		{
			SceneManager scene = W.Root();
			ResultManager result = Result();
			DM dm = SingletonCustom<DM>.Instance;
			result.CLickPlayBreakButton();
			Assert.Equal("中断しますか？", dm.GetDialogText());
			Assert.Equal(new[] { "はい", "いいえ" }, dm.GetButtonText());
			dm.ClickButton(1);
			Assert.False(dm.IsOpen() || GameSaveData.IsPlayBreak());

			result.CLickPlayBreakButton();
			dm.ClickButton(0);
			Assert.True(GameSaveData.IsPlayBreak() && scene.CheckNextScene(SceneManager.SceneType.TITLE));
		}

		// ---- 5. shot rules without physics ----

		[Fact]
		public void Shot_CpuAimsAtTheCup()
		{
			GameSaveData.SetMemberNum(2);
			CourseManager course = new GameObject("CourseManager").AddComponent<CourseManager>();
			Transform cup = new GameObject("Cup").transform;
			cup.position = new Vector3(3f, 0f, 4f);
			W.Set(course, "courseObj", W.Make<CourseScript>("Course", null, "holeCupAnchor", cup));
			GolfBallScript ball = new GameObject("Ball").AddComponent<GolfBallScript>();
			CpuArtificialIntelligence cpu = new CpuArtificialIntelligence();
			UnityEngine.Random.InitState(7);

			// where the shot comes down without drag: within the AI's aim error of the cup
			Vector3 shot = cpu.CpuAction(ball, 1, GetPlayerClubData(1).power, CpuArtificialIntelligence.AI_TYPE.NORMAL);
			Vector3 at = Vector3.zero;
			for (float t = 0.05f; at.y >= 0f; t += 0.01f)
				at = TrajectoryCalculate.Velocity(Vector3.zero, shot, Physics.gravity, 1f, 0f, t);
			Assert.True(Vector3.Distance(at, cup.position) < 1.3f);
			Assert.Equal(GetPlayerClubData(1).GetTrajectory(), Mathf.Atan2(shot.y, new Vector2(shot.x, shot.z).magnitude) * Mathf.Rad2Deg, 2);

			// on the green it rolls flat; far away the club's full power is the cap (less in the rough)
			W.Set(ball, "stopPlace", StopPlaceType.GREEN);
			Assert.Equal(0f, cpu.CpuAction(ball, 1, 200f, CpuArtificialIntelligence.AI_TYPE.NORMAL).y);
			cup.position = new Vector3(0f, 0f, 500f);
			W.Set(ball, "stopPlace", StopPlaceType.FAIRWAY);
			Assert.Equal(200f * PlayerManager.POWER_CORR, cpu.CpuAction(ball, 1, 200f, CpuArtificialIntelligence.AI_TYPE.NORMAL).magnitude, 3);
			W.Set(ball, "stopPlace", StopPlaceType.ROUGH);
			Assert.Equal(200f * PlayerManager.POWER_CORR * GetPlacePowerDown(1, StopPlaceType.ROUGH), cpu.CpuAction(ball, 1, 200f, CpuArtificialIntelligence.AI_TYPE.NORMAL).magnitude, 3);
			// a high-trajectory club launches at its own angle
			GameSaveData.SetSelectClubNo(2, GameSaveData.CLUB_COLOR_TYPE.COLOR_1, 1);
			W.Set(ball, "stopPlace", StopPlaceType.FAIRWAY);
			cup.position = new Vector3(0f, 0f, 5f);
			shot = cpu.CpuAction(ball, 1, 200f, CpuArtificialIntelligence.AI_TYPE.NORMAL);
			Assert.Equal(GetValueClubAbility(ClubAbility.TRAJECTORY_HIGH), Mathf.Atan2(shot.y, new Vector2(shot.x, shot.z).magnitude) * Mathf.Rad2Deg, 2);
		}

		[Fact]
		public void Shot_TouchDragShowsTheTrajectoryAndAShortReleaseCancels()
		{
			NearPinManager pin = NearPin(out Pleasure_GolfBall ball);
			tk2dSpriteController frame = W.Get<tk2dSpriteController>(W.Get<ImpactGauge>(pin, "impactGauge"), "gaugeFrame");
			// while the ball waits the gauge fades in over 0.5 s, one state step a frame
			W.Frames(15);
			Assert.InRange(frame.ColorA, 0.45f, 0.55f);
			W.Frames(20);
			Assert.Equal(1f, frame.ColorA);

			Vector3 centre = new Vector3(375f, 667f, 0f);
			Input.SetMouse(centre, true);
			PlayerLoop.RunFrame();
			Input.SetMouse(centre + new Vector3(0f, -200f, 0f), true);
			PlayerLoop.RunFrame();
			TouchManager touch = SingletonCustom<TouchManager>.Instance;
			Assert.Equal(200f, touch.MoveLength(), 3);
			Assert.True(pin.shotArrow.gameObject.activeSelf);
			// the dots leave the ball away from the pull, rising at the club's angle
			Vector3[] dots = pin.GetComponentsInChildren<TrajectoryObj>().Select(d => d.transform.position).ToArray();
			Assert.True(dots.Length > 5);
			Assert.Equal(ball.transform.position, dots[0]);
			Vector3 step = dots[1] - dots[0] - Physics.gravity * (0.5f * 0.05f * 0.05f);
			Assert.True(step.z > 0f && Math.Abs(step.x) < 1e-4f);
			Assert.Equal(GetClubData(0).GetTrajectory(), Mathf.Atan2(step.y, step.z) * Mathf.Rad2Deg, 1);

			// back within the cancel length and released: no shot, the dots go
			Input.SetMouse(centre, true);
			PlayerLoop.RunFrame();
			Assert.Empty(pin.GetComponentsInChildren<TrajectoryObj>());
			Input.SetMouse(centre, false);
			PlayerLoop.RunFrame();
			Assert.True(touch.CheckTouchUp() && ball.IsStandby());
		}

		[Fact]
		public void Shot_StateDelayAndGamePause()
		{
			NearPinManager pin = NearPin(out Pleasure_GolfBall ball);
			tk2dSpriteController frame = W.Get<tk2dSpriteController>(W.Get<ImpactGauge>(pin, "impactGauge"), "gaugeFrame");
			// the game's pause stops the near-pin manager: the gauge's fade starts only after it
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
			W.Frames(20);
			Assert.Equal(1f, frame.ColorA);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
			PlayerLoop.RunFrame();
			Assert.Equal(1f / 30f, frame.ColorA, 4);

			// a delayed state: its start (which stops the ball) runs once the delay has passed
			Rigidbody body = ball.GetComponent<Rigidbody>();
			body.velocity = Vector3.right;
			ball.ChangeStateStanby(0.5f);
			Assert.True(ball.IsStandby());
			Assert.InRange(W.Until(() => body.velocity == Vector3.zero), 29, 32);
		}

		// ---- 6. sound setting ----

		[Fact]
		public void Sound_SettingIsSavedAndGatesBgmAndSe()
		{
			W.Root();
			AudioManager audio = SingletonCustom<AudioManager>.Instance;
			GameSaveData.SetSelectAreaNo(2);
			audio.AreaBgmPlay(2, true);
			PauseManager pause = W.Make<PauseManager>("PauseManager");
			pause.ClickSoundButton();
			Assert.False(audio.IsBgmPlaying(AudioManager.BGM_INDEX.MAIN_2));
			Assert.Equal("btn_sound_off", pause.soundButton.TextureName);
			Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt(AudioManager.PREF_BGM_FLG), PlayerPrefs.GetInt(AudioManager.PREF_SE_FLG) });
			audio.BgmPlay(AudioManager.BGM_INDEX.MENU);
			audio.SePlay(AudioManager.SE_INDEX.SHOT);
			Assert.False(audio.IsBgmPlaying(AudioManager.BGM_INDEX.MENU) || audio.IsSePlaying(AudioManager.SE_INDEX.SHOT));

			// the next start reads the saved setting; switched on, the area's music plays again
			UnityEngine.Object.Destroy(audio.gameObject);
			PlayerLoop.RunFrame();
			audio = W.Audio();
			Assert.False(audio.IsSound());
			pause.ClickSoundButton();
			Assert.True(audio.IsSound() && audio.IsBgmPlaying(AudioManager.BGM_INDEX.MAIN_2) && audio.IsSePlaying(AudioManager.SE_INDEX.BUTTON_COMMON));
		}

		// ---- 7. near-pin points ----

		[Fact]
		public void NearPin_PointsByDistanceFromThePin()
		{
			NearPinManager pin = NearPin(out Pleasure_GolfBall ball);
			float[] distance = { 0.2f, 0.7f, 1.2f, 3f };
			int[] points = new int[distance.Length];
			for (int i = 0; i < distance.Length; i++)
			{
				// a shot from standby; where it stops is set here (no physics)
				ball.ChangeStateStanby();
				PlayerLoop.RunFrame();
				ball.ChangeStateStopCheck();
				ball.transform.position = pin.transform.position + new Vector3(distance[i] * 0.6f, 0.4f, distance[i] * 0.8f);
				// stopped, then confirmed after half a second
				Assert.InRange(W.Until(pin.IsBallStop), 30, 33);
				points[i] = pin.GetStopPoint();
			}
			Assert.Equal(new[] { 300, 100, 50, 0 }, points);
		}

		// the help closed by its own button asks the server's clock once: after a failed answer no
		// second request starts the day's play behind the failure dialog
		[Fact]
		public void NearPin_ClosingTheHelpAsksTheClockOnce()
		{
			W.Root();
			NCMB.NCMBStore.Clear();
			Tests.Online.OnlineNet.SetServer(1, 0);
			Pleasure_GUIManager gui = W.Make<Pleasure_GUIManager>("Pleasure_GUIManager");
			W.Make<Scene_Pleasure>("Scene_Pleasure");
			W.Until(gui.IsShowPleasureHelp);
			NCMB.NCMBStore.FailNext(1);
			gui.ClickPleasureHelpButton();
			W.Frames(120);
			W.Until(() => !SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg(), 6000);
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_MINI_GAME_YEAR", 0));
		}

		// ---- 8. points from ads ----

		[Fact]
		public void Ads_PointsOnlyFromARewardTheTestSets()
		{
			W.Root();
			PointGetManager dialog = W.Make<PointGetManager>("PointGetManager");
			dialog.OpenDialog();
			dialog.ClickMovieAdButton();
			dialog.ClickRewardButton();
			W.Frames(90);
			Assert.Equal(0, GameSaveData.GetHavePoint());

			Advertisement.SetShowResultForTest(ShowResult.Finished);
			dialog.ClickMovieAdButton();
			Assert.Equal(AdManager.POINT_VIDEO_AD, GameSaveData.GetHavePoint());
			Assert.Equal(AdManager.POINT_VIDEO_AD + "P", Text(dialog, "mHavePointText"));
			Assert.Equal(AdManager.POINT_VIDEO_AD + "Pt", Text(PointGetProduction.Instance, "getPoint"));
			string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
			Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("HAVE_POINT")) + "\t" + AdManager.POINT_VIDEO_AD, saved);

			Tapjoy.EarnCurrencyForTest("points", 30);	// the offer wall's payout, taken up by the open dialog
			W.Frames(60);
			Assert.Equal(AdManager.POINT_VIDEO_AD + 30, GameSaveData.GetHavePoint());
		}

		[Fact]
		public void Ads_SkippedCooldownAndTheResultScreensDoubling()
		{
			W.Root();
			PointGetManager dialog = W.Make<PointGetManager>("PointGetManager");
			Advertisement.SetShowResultForTest(ShowResult.Skipped);
			dialog.ClickMovieAdButton();
			Assert.Equal(0, GameSaveData.GetHavePoint());
			Advertisement.SetShowResultForTest(null);

			// a finished round's points are doubled by a video (here the Tapjoy one)
			ResultManager result = Result();
			GameSaveData.SetPlayScore(0, -1);
			result.Open(ResultManager.ResultType.FIANL_SINGLE);
			int points = GameSaveData.GetHavePoint();
			Assert.Equal(GetScoreGetPoint(CupInType.BIRDIE), points);
			PlayerLoop.RunFrame();
			Tapjoy.SetVideoAvailableForTest(true);
			W.Get<ResultDataSingle>(result, "resultDataSingle").ClickVideoAdButton();
			Assert.Equal(2 * points, GameSaveData.GetHavePoint());

			// right after a video no other plays for a while
			Advertisement.SetShowResultForTest(ShowResult.Finished);
			dialog.ClickMovieAdButton();
			Assert.Equal(2 * points, GameSaveData.GetHavePoint());
		}
	}
}
