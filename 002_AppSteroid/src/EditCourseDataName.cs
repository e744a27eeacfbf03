/*
 * Sets up the course-name plate for the current game mode. Set moves it to a fixed local position,
 * picks a background sprite and shows one of three texts, filled from GameSaveData or from the
 * network stage-ID list. Edit play and MyList courses show the course name, and challenge play
 * shows a fixed heading. Test play shows the uploaded course ID, or hides the whole plate when
 * there is none. In any other mode only the position changes.
 */
using UnityEngine;

/// <summary>
/// エディターのコースデータ名生成クラス
/// </summary>
public class EditCourseDataName : MonoBehaviour 
{
	/// <summary>
	/// 下地spスライスタイプ
	/// </summary>
	[SerializeField]
	[Header("下地画像")]
	private tk2dSlicedSprite spBack;

	/// <summary>
	/// チャレンジテキスト
	/// </summary>
	[SerializeField]
	[Header("チャレンジテキスト")]
	private TextMesh textChallenge;

	/// <summary>
	/// エディットテキスト
	/// </summary>
	[SerializeField]
	[Header("エディットテキスト")]
	private TextMesh textEdit;

	/// <summary>
	/// コースIDテキスト
	/// </summary>
	[SerializeField]
	[Header("コースIDテキスト")]
	private TextMesh textCourseId;

	/// <summary>
	/// 定数
	/// </summary>
	#region Const

	/// <summary>
	/// デフォルト座標
	/// </summary>
	private readonly Vector3 DEF_POS = new Vector3(-700,537,0);

	#endregion
	/// <summary>
	/// セット
	/// </summary>
	public void Set () 
	{
		// The position is reset on every call, before any mode check.
		this.transform.SetLocalPosition(DEF_POS.x,DEF_POS.y,DEF_POS.z);

		// The first matching branch wins, so a MyList course in challenge mode still gets the edit
		// layout.
		if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.EDIT_PLAY) 
			|| GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList))
		{
			this.spBack.SetSprite("edit_course_name_0");
			this.textChallenge.gameObject.SetActive(false);
			this.textEdit.gameObject.SetActive(true);
			this.textCourseId.gameObject.SetActive(false);
			this.textEdit.text = GameSaveData.GetSelectCourseName();
		}
		else if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY))
		{
			this.spBack.SetSprite("edit_course_name_1");
			// True selects the heading ending in 2, and false selects the one ending in 1.
			if(GameSaveData.GetChallengeFirstHolePlay())
			{
				this.textChallenge.text = "今日のチャレンジコース2";
			}
			else
			{
				this.textChallenge.text = "今日のチャレンジコース1";
			}
			this.textChallenge.gameObject.SetActive(true);
			this.textEdit.gameObject.SetActive(false);
			this.textCourseId.gameObject.SetActive(false);
		}
		else if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY))
		{
			// The list is indexed by the current edit slot; the string "none" means the slot has
			// no stage ID, and the whole plate is then hidden.
			string stageId = SingletonCustom<NiftyNetwork>.Instance.stageIdList[GameSaveData.GetCurrentEditIdx()];
			if(string.Compare(stageId, "none") == 0)
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				this.spBack.SetSprite("edit_course_name_0");
				this.textChallenge.gameObject.SetActive(false);
				this.textEdit.gameObject.SetActive(false);
				this.textCourseId.gameObject.SetActive(true);
				this.textCourseId.text = SingletonCustom<NiftyNetwork>.Instance.stageIdList[GameSaveData.GetCurrentEditIdx()];
			}
		}
	}
}
