// The course editor: parts edited through the operation buttons (EditButtonManager) and the par
// dialog, the course saved in its slot by the test play and read back.
using System.Globalization;
using UnityEngine;
using Xunit;
using Kind = CourseEditData.Kind;
using Idx = CourseEditData.DataIdx;
using Obj = CourseEditData.ObjData;

namespace Tests.Edit
{
	/// <summary>
	/// Each test builds the edit scene through EditWorld and drives it only by its click handlers
	/// and mouse frames, then checks what the scene saved or placed.
	/// </summary>
	public class EditCourseTests
	{
		/// <summary>
		/// Finds the EditButtonManager that EditWorld.EditScene creates under the scene's root
		/// object.
		/// </summary>
		static EditButtonManager Buttons(Scene_EditCourse edit) { return edit.GetComponentInChildren<EditButtonManager>(); }

		/// <summary>
		/// Runs three frames with one mouse state each: a press at fromX, a held move to toX, then
		/// a release at toX. The y stays at 600, so the handler sees only horizontal movement.
		/// </summary>
		static void Drag(float fromX, float toX)
		{
			Input.SetMouse(new Vector3(fromX, 600f, 0f), true);
			PlayerLoop.RunFrame();
			Input.SetMouse(new Vector3(toX, 600f, 0f), true);
			PlayerLoop.RunFrame();
			Input.SetMouse(new Vector3(toX, 600f, 0f), false);
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void EditedCourseIsSavedInItsSlotAndReadBack()
		{
			Tests.Game.GameWorld.Reset();
			SceneManager scene = Tests.Game.GameWorld.Root();
			// The slot is chosen before EditScene, because the scene's Start runs in EditScene's
			// first frame. Slot 6 is why the preview is named edit_preview6.png and why
			// GetCourseEditData(6) is read.
			GameSaveData.SetCurrentEditIdx(6);
			Scene_EditCourse edit = EditWorld.EditScene();
			EditButtonManager buttons = Buttons(edit);

			// The desk is placed first, so it is child 0 of EditObject and the first object slot.
			// The type switch and the two scale-ups give the type "1" and scale index "2" asserted
			// below.
			edit.ClickPartsButton((int)Kind.DESK);
			buttons.ClickTypeSwitch();
			buttons.ClickScaleUp();
			buttons.ClickScaleUp();
			// The first ClickRotate enters rotation and the second leaves it, so the drag between
			// them is what turns the desk.
			buttons.ClickRotate();
			Drag(400f, 340f);				// 60 px to the left: +30°
			buttons.ClickRotate();
			edit.ClickPartsButton((int)Kind.FLAG);
			edit.ClickPartsButton((int)Kind.ERASER);
			buttons.ClickDelete();
			// One plus press gives the par of "5" saved below.
			buttons.ClickParSettingSwitch();
			ParSettingDialog dialog = edit.GetComponentInChildren<ParSettingDialog>();
			dialog.ClickPlusButton();
			dialog.ClickBackButton();
			// Waits 0.6 s of frames so the dialog's close can finish before the assert that it is
			// gone.
			EditWorld.Frames(0.6f);
			Assert.Null(edit.GetComponentInChildren<ParSettingDialog>());
			string preview = System.IO.Path.Combine(Application.persistentDataPath, "edit_preview6.png");
			// The old preview is deleted first, so Exists can only pass if this test play wrote
			// the file.
			System.IO.File.Delete(preview);
			edit.ClickTestPlayButton();		// saves the course, takes its preview and plays it
			Assert.True(System.IO.File.Exists(preview));
			Assert.True(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY) && scene.CheckNextScene(SceneManager.SceneType.MAIN));

			string saved = GameSaveData.GetCourseEditData(6);
			string[] slots = saved.Split('/');
			// The saved course is '/'-separated, and the floor slot is the last one, so there are
			// FLOOR_IDX + 1 slots.
			Assert.Equal((int)Idx.FLOOR_IDX + 1, slots.Length);
			Assert.Equal("5", slots[(int)Idx.PAR_SETTING]);
			string[] desk = slots[(int)Idx.OBJ_DATA_START].Split(',');
			Assert.Equal(("0", "1", "2"), (desk[(int)Obj.KIND], desk[(int)Obj.TYPE], desk[(int)Obj.SCALE_IDX]));
			Assert.Equal(30f, float.Parse(desk[(int)Obj.ROT_Y]), 3);
			Assert.Equal("3", slots[(int)Idx.OBJ_DATA_START + 1].Split(',')[(int)Obj.KIND]);
			// The deleted eraser keeps its slot in the data, marked only by the kind -1.
			Assert.Equal("-1", slots[(int)Idx.OBJ_DATA_START + 2].Split(',')[(int)Obj.KIND]);	// the deleted eraser

			// reopening the slot places the same parts again (PlayerPrefs stay)
			PlayerLoop.Reset();
			// PlayerLoop.Reset clears the scene, so the managers and the edit scene are built
			// again and the new Start loads the saved slot.
			EditWorld.Managers();
			edit = EditWorld.EditScene();
			// CreateEditData serialises the parts as now placed, so equality with the saved text
			// shows the reload lost nothing.
			Assert.Equal(saved, edit.CreateEditData());
			Transform deskObj = GameObject.Find("EditObject").transform.GetChild(0);
			// Scale index 2 on x is 1 + 2 × SCALING_UNIT.
			Assert.Equal(1f + Scene_EditCourse.SCALING_UNIT * 2, deskObj.localScale.x, 4);
			Assert.Equal(1f, deskObj.localScale.y);		// a desk keeps its height
		}

		// on a device whose numbers take a decimal comma, a part turned by half a degree is saved and
		// read back as it was
		[Fact]
		public void ACourseSavedWhereNumbersTakeADecimalCommaIsReadBack()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// The comma culture is a clone of the invariant culture with only the decimal
			// separator changed. The finally restores the thread's culture even when an assert
			// fails.
			CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			CultureInfo.CurrentCulture = comma;
			try
			{
				Tests.Game.GameWorld.Reset();
				Tests.Game.GameWorld.Root();
				GameSaveData.SetCurrentEditIdx(6);
				Scene_EditCourse edit = EditWorld.EditScene();
				edit.ClickPartsButton((int)Kind.DESK);
				Buttons(edit).ClickRotate();
				Drag(400f, 345f);				// 55 px to the left: +27.5°
				Buttons(edit).ClickRotate();
				edit.ClickTestPlayButton();

				PlayerLoop.Reset();
				EditWorld.Managers();
				EditWorld.EditScene();
				// 27.5 has a fractional part, so the decimal separator used when writing and
				// reading the angle decides whether it comes back.
				Assert.Equal(27.5f, GameObject.Find("EditObject").transform.GetChild(0).localEulerAngles.y, 3);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ParAndScaleStopAtTheirBoundsAndThePinCannotBeScaled()
		{
			// This test does not call GameWorld.Reset or Root. It clears the loop and the saved
			// prefs itself, then adds only the managers the editor needs.
			PlayerLoop.Reset();
			PlayerPrefs.DeleteAll();
			EditWorld.Managers();
			Scene_EditCourse edit = EditWorld.EditScene();
			EditButtonManager buttons = Buttons(edit);

			buttons.ClickParSettingSwitch();
			ParSettingDialog dialog = edit.GetComponentInChildren<ParSettingDialog>();
			// Five presses go past each bound, so the par settling on PAR_SETTING_MAX and then
			// PAR_SETTING_MIN shows it is clamped.
			for (int i = 0; i < 5; i++)
				dialog.ClickPlusButton();
			Assert.Equal(Scene_EditCourse.PAR_SETTING_MAX, edit.ParSetting);
			for (int i = 0; i < 5; i++)
				dialog.ClickMinusButton();
			Assert.Equal(Scene_EditCourse.PAR_SETTING_MIN, edit.ParSetting);

			edit.ClickPartsButton((int)Kind.ERASER);
			Transform eraser = GameObject.Find("EditObject").transform.GetChild(0);
			// Twenty ups and thirty downs are more steps than the scale range has, so the eraser
			// ends at the x limits of 2 and then 0.5.
			for (int i = 0; i < 20; i++)
				buttons.ClickScaleUp();
			Assert.Equal(2f, eraser.localScale.y, 4);	// an eraser grows in height too
			for (int i = 0; i < 30; i++)
				buttons.ClickScaleDown();
			Assert.Equal(0.5f, eraser.localScale.x, 4);

			// The flag becomes child 1. The scale-up acts on it as the part just placed, and its x
			// stays 1.
			edit.ClickPartsButton((int)Kind.FLAG);
			buttons.ClickScaleUp();
			Assert.Equal(1f, GameObject.Find("EditObject").transform.GetChild(1).localScale.x);
		}
	}
}
