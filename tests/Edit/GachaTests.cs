// The gacha: a pen case bought with points draws a club by the rarity tables and unlocks it.
// Scene_Gacha is built without its OnEnable (ads, lights, caddie show); its intro (Fase0) is run
// to reach the case buttons.
using System.Linq;
using UnityEngine;
using Xunit;
using COLOR = GameSaveData.CLUB_COLOR_TYPE;

namespace Tests.Edit
{
	public class GachaTests
	{
		static Scene_Gacha Gacha(int points)
		{
			PlayerLoop.Reset();
			PlayerPrefs.DeleteAll();
			EditWorld.Managers();
			GameSaveData.SetHavePoint(points);
			Transform prefabs = EditWorld.Prefabs();
			GameObject[] pens = new GameObject[GameDataParams.CLUB_PEN_NUM];
			GameObject[] colorPens = new GameObject[GameDataParams.CLUB_PEN_NUM];
			for (int i = 0; i < pens.Length; i++) {
				pens[i] = EditWorld.Go("Pen" + i, prefabs);
				colorPens[i] = EditWorld.Go("ColorPen" + i, prefabs);
			}
			EditWorld.Make<CaddieManager>("CaddieManager", null, "caddieSprite", EditWorld.Go("Caddie").AddComponent<tk2dSprite>());
			GachaPenCase[] cases = new GachaPenCase[4];
			for (int i = 0; i < cases.Length; i++)
				cases[i] = EditWorld.Make<GachaPenCase>("Case" + i, null, "animator", EditWorld.Go("Anim").AddComponent<Animator>(),
					"PenPos", EditWorld.Go("PenPos" + i), "openEffect", EditWorld.Go("Effect"));

			Scene_Gacha gacha = EditWorld.Make<Scene_Gacha>("Scene_Gacha", null, "titleFrame", EditWorld.Go("Title"),
				"menuFrame", EditWorld.Go("Menu"), "camera3D", EditWorld.Go("Camera").AddComponent<Camera>(),
				"gachaPenCaseList", cases, "clubListManager", EditWorld.Make<ClubListManager>("Clubs", null, "objList", pens, "objList_Color", colorPens));
			gacha.enabled = false;		// its Update polls the ads and the point display
			gacha.StartCoroutine("Fase0");
			EditWorld.Frames(1.2f);
			return gacha;
		}

		// the pen that the opened case shows (a copy of the club's prefab)
		static string DrawnPen(int path)
		{
			EditWorld.Frames(0.4f);
			return GameObject.Find("PenPos" + path).transform.GetChild(0).name;
		}

		[Fact]
		public void DrawSpendsPointsAndUnlocksTheDrawnClub()
		{
			Scene_Gacha gacha = Gacha(600);
			int unlocked = GameSaveData.GetNumUnlockClub();

			gacha.ClickButton_0();
			string pen = DrawnPen(0);

			Assert.Equal(600 - gacha.PLAY_POINT, GameSaveData.GetHavePoint());
			Assert.Equal(unlocked + 1, GameSaveData.GetNumUnlockClub());
			int no = int.Parse(pen.Replace("(Clone)", "").Replace("ColorPen", "").Replace("Pen", ""));
			Assert.True(GameSaveData.IsClubUnlock(no, pen.StartsWith("Color") ? COLOR.COLOR_1 : COLOR.COLOR_0));
			int[][] tables = { GachaSetting.Rare_0, GachaSetting.Rare_1, GachaSetting.Rare_2, GachaSetting.Rare_3 };
			Assert.Single(tables, t => t.Contains(no));
		}

		[Fact]
		public void OwnedClubGivesItsColourAndTooFewPointsDrawNothing()
		{
			Scene_Gacha gacha = Gacha(PlayPoint + 10);
			for (int i = 0; i < GameDataParams.CLUB_PEN_NUM; i++)
				GameSaveData.SetIsClubUnlock(i, true);
			gacha.ClickButton_1();
			string pen = DrawnPen(1);
			Assert.StartsWith("ColorPen", pen);
			Assert.True(GameSaveData.IsClubUnlock(int.Parse(pen.Replace("(Clone)", "").Replace("ColorPen", "")), COLOR.COLOR_1));

			gacha = Gacha(PlayPoint - 1);
			gacha.ClickButton_2();
			EditWorld.Frames(0.4f);
			Assert.Equal(PlayPoint - 1, GameSaveData.GetHavePoint());
			Assert.Equal("ポイントが足りません", SingletonCustom<DM>.Instance.GetDialogText());
			Assert.Equal(0, GameObject.Find("PenPos2").transform.childCount);
		}

		const int PlayPoint = 500;		// Scene_Gacha.PLAY_POINT as the scene ships
	}
}
