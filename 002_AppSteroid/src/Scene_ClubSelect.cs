/*
 * Lets each human player in turn pick a club and colour, buying locked clubs with points, then
 * leaves the screen. Start builds one button per club. OnEnable restarts the turn at player 0,
 * shows that player's saved club and refreshes the buttons' unlock flags. ClickClubButton previews
 * a club in clubSelectManager; for a locked club it opens a purchase dialog whose yes-callback,
 * OpenClub, reads the club number kept in mLockClubNo. ClickDecisionButton saves the previewed
 * club under the current player's key and moves mChoicePlayerNo on until it reaches the player
 * count, then changes scene.
 */
using UnityEngine;

/// <summary>
/// クラブ選択シーン
/// 人間のプレイヤーが順番にクラブを選び、最後の人が決めたら次のシーンへ進む
/// </summary>
public class Scene_ClubSelect : MonoBehaviourExtension
{
	/// <summary>
	/// 選んだクラブの表示
	/// </summary>
	[SerializeField, Header("クラブ表示")]
	ClubSelectManager clubSelectManager;

	/// <summary>
	/// ボタンに描くクラブ
	/// </summary>
	[SerializeField, Header("クラブリスト")]
	ClubListManager clubListManager;

	/// <summary>
	/// クラブ選択ボタンのプレハブ
	/// </summary>
	[SerializeField, Header("選択ボタンプレハブ")]
	ClubSelectButton clubButtonPref;

	/// <summary>
	/// クラブ選択ボタンがつくアンカー
	/// </summary>
	[SerializeField, Header("クラブボタンアンカー")]
	Transform clubButtonAnchor;

	/// <summary>
	/// ボタンの設置場所（横）
	/// </summary>
	[SerializeField, Header("クラブボタン横幅")]
	float BUTTON_HORIZONTAL_GAP = 48;

	/// <summary>
	/// ボタンの設置場所（縦）
	/// </summary>
	[SerializeField, Header("クラブボタン縦幅")]
	float BUTTON_VERTICAL_GAP = 48;

	/// <summary>
	/// 誰が選ぶ番か
	/// </summary>
	[SerializeField, Header("クラブを選んでください")]
	PleaseChoiceClub pleaseChoiceClub;

	[SerializeField, Header("所持ポイント表示")]
	HavePointDisplay havePointDisplay;

	// クラブ選択ボタン（Startで生成）
	ClubSelectButton[] mClubButton;

	// 選んでいるプレイヤー番号
	int mChoicePlayerNo;

	// 開放しようとしているクラブ番号
	int mLockClubNo;

	void OnEnable()
	{
		OpenLayer();

		// 最初のプレイヤーから選ぶ
		mChoicePlayerNo = 0;
		pleaseChoiceClub.SetPlayer(mChoicePlayerNo);
		ShowSaveClub();

		// ボタンを生成している時だけ解放状態を更新（ガチャで増えている場合がある）
		if (mClubButton != null)
		{
			// On the first activation Unity runs OnEnable before Start, so the buttons do not
			// exist yet and Start gives them current flags; on later activations this loop
			// refreshes them in place.
			for (int i = 0; i < mClubButton.Length; ++i)
			{
				mClubButton[i].SetUnlockData(GameSaveData.IsClubUnlock(i), GameSaveData.IsClubUnlock(i, GameSaveData.CLUB_COLOR_TYPE.COLOR_1));
			}
		}

		// パネルの前に回らないため少し後に再生
		Invoke("PlayTutorial", 0.1f);
	}

	void Start()
	{
		// クラブの数ぶんボタンを生成
		mClubButton = new ClubSelectButton[GameDataParams.CLUB_PEN_NUM];
		for (int i = 0; i < mClubButton.Length; ++i)
		{
			// Buttons fill two rows column by column: with a gap of 48, i = 0, 1, 2, 3 land at (0,
			// 0), (0, -48), (48, 0), (48, -48) from the anchor.
			Vector3 pos = new Vector3((i / 2) * BUTTON_HORIZONTAL_GAP, (i % 2) * -BUTTON_VERTICAL_GAP, 0);
			mClubButton[i] = Instantiate(clubButtonPref, clubButtonAnchor.position + pos, Quaternion.identity);
			// Assigning parent keeps the world position chosen above, so the button stays where
			// the offset put it.
			mClubButton[i].transform.parent = clubButtonAnchor;
			// ClickClubButton is handed over as the click callback, and the index i doubles as the
			// club number for the later mClubButton and GetClubData lookups.
			mClubButton[i].SetData(i, clubListManager.GetMeshFilter(i).sharedMesh, clubListManager.GetMeshRenderer(i).sharedMaterial, ClickClubButton,
				GameSaveData.IsClubUnlock(i), GameSaveData.IsClubUnlock(i, GameSaveData.CLUB_COLOR_TYPE.COLOR_1));
		}
	}

	void Update()
	{
		// 広告のポイントが増える場合があるので毎回更新
		havePointDisplay.UpdateDisplay();
	}

	void PlayTutorial()
	{
		// チュートリアル再生
		SingletonCustom<TutorialManager>.Instance.PlayTutorial();
	}

	/// <summary>
	/// Reached through the callback OpenLayer registers; it leaves the same way as the return
	/// button, but without the button sound.
	/// </summary>
	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnScene();
	}

	void OpenLayer()
	{
		// シーン管理に戻ると呼ばれるように
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	/// <summary>
	/// 一人プレイは番号なしのキー、対戦は各プレイヤーのキーに保存する
	/// </summary>
	int GetSaveNo()
	{
		return GameSaveData.IsSinglePlay() ? -1 : mChoicePlayerNo;
	}

	// 選ぶ番のプレイヤーが保存しているクラブを表示
	void ShowSaveClub()
	{
		clubSelectManager.CreateClub(GameSaveData.GetSelectClubNo(GetSaveNo()), GameSaveData.GetSelectClubColor(GetSaveNo()));
	}

	// クラブ選択
	public void ClickClubButton(int _no)
	{
		if (!IsActive())
		{
			return;
		}

		if (mClubButton[_no].IsUnlock())
		{
			// 表示中のクラブをもう一度押すと色違い（解放されている時だけ）
			GameSaveData.CLUB_COLOR_TYPE color = GameSaveData.CLUB_COLOR_TYPE.COLOR_0;
			// Trace: pressing club 3 while club 3 is shown in COLOR_0 gives COLOR_1; pressing it
			// again while COLOR_1 is shown fails the last test and gives COLOR_0. Pressing a
			// different club always starts at COLOR_0.
			if (mClubButton[_no].IsUnlockOtherColor() && clubSelectManager.GetSelectClubNo() == _no && clubSelectManager.GetSelectClubColor() == GameSaveData.CLUB_COLOR_TYPE.COLOR_0)
			{
				color = GameSaveData.CLUB_COLOR_TYPE.COLOR_1;
			}
			clubSelectManager.CreateClub(_no, color);
		}
		else
		{
			// ロックされている時はポイントで開放
			mLockClubNo = _no;
			// The dialog callback takes no arguments, so the club number is left in mLockClubNo
			// for OpenClub to read.
			int price = GameDataParams.GetClubData(_no).price;
			if (GameSaveData.GetHavePoint() >= price)
			{
				// Only はい is given OpenClub; いいえ is given null.
				SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "クラブの開放には" + System.Environment.NewLine + price + "P必要です" + System.Environment.NewLine + "開放しますか？", DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"), DM.PARAM_LIST.CALL_BACK, DM.List((System.Action)OpenClub, null));
			}
			else
			{
				// When points fall short, only the price is shown and no buy button is offered.
				SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "クラブの開放には" + System.Environment.NewLine + price + "P必要です", DM.PARAM_LIST.NON_BUTTON, DM.List(""));
			}
		}

		// 音を鳴らす
		if (SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	/// <summary>
	/// ポイントを払ってクラブを開放し、そのクラブを表示する
	/// </summary>
	void OpenClub()
	{
		// The unlock is saved, the price is taken from the held points, the button switches to its
		// unlocked look and the club is previewed in its base colour.
		GameSaveData.SetIsClubUnlock(mLockClubNo, true);
		GameSaveData.ReduceHavePoint(GameDataParams.GetClubData(mLockClubNo).price);
		mClubButton[mLockClubNo].Unlock();
		clubSelectManager.CreateClub(mLockClubNo, GameSaveData.CLUB_COLOR_TYPE.COLOR_0);
	}

	// 決定
	public void ClickDecisionButton()
	{
		if (!IsActive())
		{
			return;
		}
		// フェード中は次のプレイヤーのキーに保存しないように
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		// 表示しているクラブを選ぶ番のプレイヤーに保存
		GameSaveData.SetSelectClubNo(clubSelectManager.GetSelectClubNo(), clubSelectManager.GetSelectClubColor(), GetSaveNo(), true);

		// Trace with two players: deciding at 0 moves to player 1; deciding at 1 makes the count
		// 2, which is not below 2, so the scene changes. In single play the first decision leaves.
		++mChoicePlayerNo;
		if (!GameSaveData.IsSinglePlay() && mChoicePlayerNo < GameSaveData.GetPlayerNum())
		{
			// 次のプレイヤーの番
			pleaseChoiceClub.SetPlayer(mChoicePlayerNo);
			ShowSaveClub();
		}
		else if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.EDIT_MODE_SELECT))
		{
			// エディットメニューに戻る
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);
		}
		else
		{
			// Every origin other than EDIT_MODE_SELECT, including MYLIST_MODE_SELECT, continues to
			// MAIN here.
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);
		}

		// 音を鳴らす
		if (SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickReturnButton()
	{
		if (!IsActive())
		{
			return;
		}

		ReturnScene();

		// 音を鳴らす
		if (SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	void ReturnScene()
	{
		// 来たシーンに戻る
		SceneManager.SceneType scene = SceneManager.SceneType.MODE_SELECT;
		// Previous scenes are checked in order; any other origin falls back to MODE_SELECT.
		if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.EDIT_MODE_SELECT))
		{
			scene = SceneManager.SceneType.EDIT_MODE_SELECT;
		}
		else if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.MYLIST_MODE_SELECT))
		{
			scene = SceneManager.SceneType.MYLIST_MODE_SELECT;
		}
		SingletonCustom<SceneManager>.Instance.NextScene(scene, LoadingManager.FADE_TYPE.OUT);
	}
}
