// The club select screen between mode select and the round: each human player's club is saved in
// turn, a locked club costs its price in points. The scenes' prefabs are not written: each scene's
// script goes on its blank placeholder when it is loaded (see GameWorld).
using UnityEngine;
using Xunit;
using COLOR = GameSaveData.CLUB_COLOR_TYPE;
using W = Tests.Game.GameWorld;

namespace Tests.Game
{
	public class ClubSelectTests
	{
		public ClubSelectTests() { W.Reset(); }

		// frames until the scene is loaded; the script goes on its placeholder, then the fade-in ends
		static T Enter<T>(SceneManager scene, SceneManager.SceneType type, params object[] fields) where T : Component
		{
			W.Until(() => scene.CheckNowScene(type));
			T script = W.Make<T>(typeof(T).Name, scene.transform.Find(typeof(T).Name + "(Clone)"), fields);
			W.Until(() => !scene.GetFadeFlg());
			return script;
		}

		// mode select's layout anchors (its own, single play's, battle's)
		static Transform[] Anchors() { return new[] { new GameObject("A0").transform, new GameObject("A1").transform, new GameObject("A2").transform }; }

		// the club models as the club list holds them: a model child named "Object", coloured by ClubScript
		static ClubListManager Clubs()
		{
			GameObject holder = new GameObject("Prefabs");
			holder.SetActive(false);
			GameObject[] pens = new GameObject[GameDataParams.CLUB_PEN_NUM];
			for (int i = 0; i < pens.Length; i++)
			{
				pens[i] = new GameObject("Pen" + i);
				pens[i].transform.parent = holder.transform;
				GameObject model = new GameObject("Object");
				model.transform.parent = pens[i].transform;
				model.AddComponent<MeshFilter>();
				model.AddComponent<MeshRenderer>();
				W.Add<ClubScript>(pens[i], "colorMaterial", new[] { new Material(), new Material() });
			}
			return W.Make<ClubListManager>("ClubListManager", null, "objList", pens);
		}

		[Fact]
		public void TwoPlayersChooseTheirClubsInTurnAndALockedClubNeedsItsPrice()
		{
			SceneManager scene = W.Root();
			W.Make<CaddieManager>("CaddieManager");
			GameSaveData.SetSelectGameMode(GameSaveData.GameMode.MULTI);
			GameSaveData.SetSelectPlayMode(GameSaveData.PlayMode.STROKE);
			GameSaveData.SetPlayerNum(2);
			GameSaveData.SetCpuNum(0);
			GameSaveData.SetMemberNum(2);
			GameSaveData.SetIsClubUnlock(3, true);
			GameSaveData.SetIsClubUnlock(3, true, true, COLOR.COLOR_1);
			int points = GameDataParams.GetClubData(5).price - 1;
			GameSaveData.SetHavePoint(points);

			scene.NextScene(SceneManager.SceneType.MODE_SELECT);
			Enter<Scene_ModeSelect>(scene, SceneManager.SceneType.MODE_SELECT, "startHoleAnchor", Anchors(), "holeNumAnchor", Anchors()).ClickDecisionButton();
			ClubListManager clubs = Clubs();
			ClubSelectManager shown = W.Make<ClubSelectManager>("ClubSelectManager", null, "clubListManager", clubs);
			Scene_ClubSelect select = Enter<Scene_ClubSelect>(scene, SceneManager.SceneType.CLUB_SELECT, "clubListManager", clubs, "clubSelectManager", shown);
			ClubSelectButton[] buttons = W.Get<ClubSelectButton[]>(select, "mClubButton");
			Assert.Equal(new[] { true, true, false }, new[] { buttons[0].IsUnlock(), buttons[3].IsUnlockOtherColor(), buttons[5].IsUnlock() });

			// a locked club with too few points: refused, nothing spent or unlocked
			buttons[5].Button().Click();
			DM dm = SingletonCustom<DM>.Instance;
			Assert.Equal("クラブの開放には" + System.Environment.NewLine + (points + 1) + "P必要です", dm.GetDialogText());
			Assert.Empty(dm.GetButtonText());
			Input.SetKeyDown(KeyCode.Escape);
			PlayerLoop.RunFrame();
			Assert.False(dm.IsOpen() || GameSaveData.IsClubUnlock(5));
			Assert.Equal(points, GameSaveData.GetHavePoint());

			// the first player taps club 3 twice (its other colour) and decides: the second player's turn
			buttons[3].Button().Click();
			buttons[3].Button().Click();
			select.ClickDecisionButton();
			Assert.False(scene.GetFadeFlg());
			// the second takes club 0; after the last human the round starts
			buttons[0].Button().Click();
			select.ClickDecisionButton();
			W.Until(() => scene.CheckNowScene(SceneManager.SceneType.MAIN));

			Assert.Equal(new[] { 3, 0 }, new[] { GameSaveData.GetSelectClubNo(0), GameSaveData.GetSelectClubNo(1) });
			Assert.Equal(new[] { COLOR.COLOR_1, COLOR.COLOR_0 }, new[] { GameSaveData.GetSelectClubColor(0), GameSaveData.GetSelectClubColor(1) });
		}

		// the edit menu's club button: the club chosen there is still saved when the menu is back
		[Fact]
		public void TheClubChosenFromTheEditMenuIsKept()
		{
			SceneManager scene = W.Root();
			GameSaveData.SetIsClubUnlock(3, true);
			GameSaveData.SetEditHelpDialog("EditModeSelect", true);		// its help was seen
			NCMB.NCMBStore.Clear();
			Tests.Online.OnlineNet.SetServer(1, 0);							// the row that the menu's time check reads
			scene.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT);
			Transform prefabs = new GameObject("Prefabs").transform;
			prefabs.gameObject.SetActive(false);
			Scene_EditModeSelect menu = Enter<Scene_EditModeSelect>(scene, SceneManager.SceneType.EDIT_MODE_SELECT, "arrayStaminaSp", System.Array.ConvertAll(new int[5], i => W.Make<tk2dSprite>("Stamina")),
				"challengeRanking", W.Make<ChallengeRanking>("ChallengeRanking", prefabs), "editMyList", W.Make<EditMyList>("EditMyList", prefabs));
			menu.ClickClubSelectButton();
			ClubListManager clubs = Clubs();
			ClubSelectManager shown = W.Make<ClubSelectManager>("ClubSelectManager", null, "clubListManager", clubs);
			Scene_ClubSelect select = Enter<Scene_ClubSelect>(scene, SceneManager.SceneType.CLUB_SELECT, "clubListManager", clubs, "clubSelectManager", shown);
			W.Get<ClubSelectButton[]>(select, "mClubButton")[3].Button().Click();
			select.ClickDecisionButton();
			W.Until(() => scene.CheckNowScene(SceneManager.SceneType.EDIT_MODE_SELECT) && !scene.GetFadeFlg());

			Assert.True(menu.isActiveAndEnabled);
			Assert.Equal(3, GameSaveData.GetSelectClubNo());
		}
	}
}
