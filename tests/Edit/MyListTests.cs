// My list: a course is added with the heart of the edit-play result dialog, and removed from the
// my-list panel (row -> course dialog -> delete -> yes), which asks the scene to delete it; the
// versus screen on the list opens with its hole choice.
using NCMB;
using UnityEngine;
using Xunit;
using static Tests.Edit.EditWorld;
using GameWorld = Tests.Game.GameWorld;

namespace Tests.Edit
{
	/// <summary>
	/// The class derives from OnlineNet for SignedUp, Call, Find and the NCMB store that the
	/// network calls use.
	/// </summary>
	public class MyListTests : Tests.Online.OnlineNet
	{
		/// <summary>
		/// Each call makes a new OnlineAccessDialog with its three child objects set before Awake.
		/// </summary>
		static OnlineAccessDialog Access() { return Make<OnlineAccessDialog>("Access", null, "Frame", Go("F"), "findText", Go("T"), "accessText", Go("A")); }

		/// <summary>
		/// Runs at most 600 frames, stopping once done holds. The final assert makes a timeout fail
		/// the test.
		/// </summary>
		static void Until(System.Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
				PlayerLoop.RunFrame();
			Assert.True(done());
		}

		[Fact]
		public void CourseIsAddedWithTheHeartAndRemovedFromTheList()
		{
			NiftyNetwork maker = SignedUp("Aki");
			// Aki uploads the course and its id is kept. Aki's object is then removed, and Bo
			// chooses the course, which is the one the result dialog acts on.
			Call(cb => maker.CallSendStageData(0, "Hill", "DATA", cb));
			string id = maker.stageIdList[0];
			Object.DestroyImmediate(maker.gameObject);
			NiftyNetwork p = SignedUp("Bo");
			Managers();
			Call(cb => p.CallChooseStageData(id, cb));

			EditPlayResultDialog result = Make<EditPlayResultDialog>("Result", null, "spMyListIcon", Go("Heart").AddComponent<tk2dSprite>(),
				"accessDialog", Access(), "objResult", Go("R"));
			result.ClickMyList();
			result.ClickBack();
			// The heart and back only start the request, so frames run until Bo's favourite list
			// holds the id.
			Until(() => p.favoriteStageList.Contains(id));
			Object.DestroyImmediate(result.gameObject);		// before it changes scene
			// Reads the favorite count from the first StageList row; only one course was uploaded.
			System.Func<long> favourites = () => System.Convert.ToInt64(Find(new NCMBQuery<NCMBObject>("StageList"))[0]["favorite"]);
			Assert.Equal(1L, favourites());

			GameObject scene = Go("Scene_EditModeSelect");
			scene.SetActive(false);
			// The component is added while its object is inactive, so accessDialog is set before
			// it wakes.
			Scene_EditModeSelect select = scene.AddComponent<Scene_EditModeSelect>();
			select.enabled = false;		// its OnEnable starts the whole mode-select screen
			Set(select, "accessDialog", Access());
			scene.SetActive(true);
			Transform prefabs = Prefabs();
			GameObject root = Go("Root", prefabs);
			EditMyListDialog prefab = Make<EditMyListDialog>("Dialog", prefabs, "objRoot", root, "textName", Go("Name").AddComponent<TextMesh>());
			root.transform.parent = prefab.transform;
			EditMyList list = Make<EditMyList>("MyList", null, "dialog", Go("D"), "scrollRect", Go("S").AddComponent<UnityEngine.UI.ScrollRect>(),
				"prefabEditDialog", prefab.gameObject, "sceneEditmode", select);
			Set(select, "instanceEditMyList", list);		// as the scene opened it: the delete destroys it mid-coroutine

			// Finding the favourites fills the list the panel shows; row 0 is Bo's one favourite.
			Assert.Equal(NiftyNetwork.RESULT.SUCCESS, Call(cb => p.CallFindStageData(NiftyNetwork.FIND_MODE.FAVORITE, cb)).result);
			list.CLickList(0);
			list.GetComponentInChildren<EditMyListDialog>().ClickDelete();
			SingletonCustom<DM>.Instance.ClickButton(0);		// はい
			// After the confirming button the scene deletes the course, and the next open DM
			// dialog is the empty-list message.
			Until(() => SingletonCustom<DM>.Instance.IsOpen());
			Assert.Empty(p.favoriteStageList);
			Assert.Equal(0L, favourites());
			Assert.StartsWith("マイリストに登録している", SingletonCustom<DM>.Instance.GetDialogText());	// the list is empty now
		}

		[Fact]
		public void VersusOnTheListOpensWithAHoleChoice()
		{
			GameWorld.Reset();
			GameWorld.Root();
			GameWorld.Make<CaddieManager>("CaddieManager");
			for (int i = 0; i < 9; i++)
				SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Add(new NiftyNetwork.StageData());
			ButtonScript[] holes = new ButtonScript[3];
			Transform[] anchors = new Transform[3];
			for (int i = 0; i < 3; i++) {
				holes[i] = GameWorld.Make<ButtonScript>("Hole" + i);
				anchors[i] = Go("Anchor" + i).transform;
			}
			// Hole button 1 is moved to x = 5, so the selection frame matching its position shows
			// the frame moved to it.
			holes[1].transform.localPosition = new Vector3(5f, 0f, 0f);
			var select = GameWorld.Make<Scene_EditMyListModeSelect>("Scene_EditMyListModeSelect", null, "holeNumButton", holes,
				"holeNumAnchor", anchors, "startHoleAnchor", anchors, "playerNumButton", System.Array.ConvertAll(holes, h => Object.Instantiate(h)));
			// One frame lets Start run before the frame field is read.
			PlayerLoop.RunFrame();
			Transform frame = GameWorld.Get<Transform>(select, "holeNumSeleFrame");
			select.ClickHoleNumButton(1);		// 9 holes: the list holds 9 courses
			Assert.Equal(holes[1].transform.localPosition, frame.localPosition);
			// One step back leaves the shown start hole at 9.
			select.ClickStartHoleNoButton(-1);
			Assert.Equal("9", GameWorld.Get<TextMesh>(select, "startHoleNo").text);
		}
	}
}
