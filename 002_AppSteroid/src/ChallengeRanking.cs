using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Daily challenge ranking dialog. It can show today's or yesterday's list, with a short input
/// lockout after it opens.
/// </summary>
public class ChallengeRanking : MonoBehaviour
{
	//==========================================
	//　メンバ変数-public-(インスペクター表示)
	//==========================================
	/// <summary> ランキング色 </summary>
	public Color[] RankingColor;
	/// <summary> ダイアログ色(0:今日 1:昨日) </summary>
	public Color[] DialogColor;
	/// <summary> エディットモード選択画面 </summary>
	public Scene_EditModeSelect scene_editmode;
	/// <summary> ランキングリスト </summary>
	[SerializeField]
	private ChallengeSetRanking challengeSetRanking;
	/// <summary> スクロール </summary>
	[SerializeField]
	public ScrollRect scrollRect;
	/// <summary> ダイアログ </summary>
	[SerializeField]
	private GameObject dialog;
	/// <summary> 背景枠 </summary>
	[SerializeField]
	private GameObject Frame;
	/// <summary> タイトル </summary>
	[SerializeField]
	private tk2dSprite titleText;
	/// <summary> 日付テキスト </summary>
	[SerializeField]
	private Text dayText;
	/// <summary> 自分の順位テキスト </summary>
	[SerializeField]
	private Text numText;
	/// <summary> 昨日ボタン </summary>
	[SerializeField]
	private GameObject yesterdayBt;
	/// <summary> 今日ボタン </summary>
	[SerializeField]
	private GameObject todayBt;
	/// <summary> ダイアログ画像 </summary>
	[SerializeField]
	private Image imageDialog;

	//==========================================
	//　メンバ変数-private-
	//==========================================
	/// <summary> ユーザーリスト </summary>
	private NiftyNetwork.ChallengeUserData[] userList;
	/// <summary> 閉じてよいか </summary>
	private bool deleteOkFlg;
	/// <summary> 何日前か </summary>
	private int add;
	/// <summary> 自分の順位 </summary>
	private int myNum = -1;
	/// <summary> 開いてよいか </summary>
	private bool showOkFlg = true;
	/// <summary> 操作受付までの時間 </summary>
	private float updateInterval = 1f;
	/// <summary> SEを鳴らすか </summary>
	private bool isSePlay = true;

	//==========================================
	//　private関数
	//==========================================
	/// <summary>
	/// 開始時
	/// </summary>
	private void Start()
	{
		dialog.SetActive(false);
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if (updateInterval > 0f)
		{
			updateInterval -= Time.deltaTime;
		}
		else
		{
			updateInterval = 0f;
		}
	}

	/// <summary>
	/// 閉じてよい状態にする
	/// </summary>
	private void DeleteOk()
	{
		deleteOkFlg = true;
	}

	//==========================================
	//　public関数
	//==========================================
	/// <summary>
	/// ランキングを表示する
	/// </summary>
	/// <param name="toDay">今日のランキングか</param>
	/// <param name="value">ユーザーリスト</param>
	public void Show(bool toDay, NiftyNetwork.ChallengeUserData[] value)
	{
		Debug.Log("value:" + value);
		if (toDay)
		{
			imageDialog.color = DialogColor[0];
			add = 0;
			titleText.SetSprite("ranking001");
			yesterdayBt.SetActive(true);
			todayBt.SetActive(false);
		}
		else
		{
			imageDialog.color = DialogColor[1];
			add = 1;
			titleText.SetSprite("ranking002");
			yesterdayBt.SetActive(false);
			todayBt.SetActive(true);
		}
		userList = value;
		myNum = -1;
		// myNum ends up as the rank of the last entry whose creatorId matches the player. It stays
		// -1 if there is no match.
		for (int i = 0; i < value.Length; i++)
		{
			challengeSetRanking.SetData(value);
			if (value[i].creatorId == SingletonCustom<NiftyNetwork>.Instance.GetCreatorId())
			{
				myNum = value[i].num;
			}
		}
		Show(add, 0.3f);
		challengeSetRanking.max = value.Length;
		challengeSetRanking.OnPostSetupItems();
		// add is 0 for today and 1 for yesterday, so the date shown is taken back that many days
		// from the network clock.
		DateTime day = SingletonCustom<NiftyNetwork>.Instance.GetClock().AddDays(-add);
		dayText.text = day.ToString("yyyy年M月d日");
		if (myNum == -1)
		{
			numText.text = "あなたの順位：ランク外";
			// Out-of-rank players scroll as if at rank 1. The list is placed at myNum * 80, which
			// implies 80 units per row.
			myNum = 1;
		}
		else
		{
			numText.text = "あなたの順位：" + myNum + "位";
		}
		// 自分の順位が見える位置までスクロール
		challengeSetRanking.transform.localPosition = new Vector3(challengeSetRanking.transform.localPosition.x, myNum * 80, challengeSetRanking.transform.localPosition.z);
		scrollRect.decelerationRate = 0.135f;
	}

	/// <summary>
	/// 今日のランキングボタンを押した時
	/// </summary>
	public void ClickToDayDaily()
	{
		// Ignores switching days until updateInterval has run out, 0.8 s after Show. isSePlay is
		// cleared so the close that follows plays no sound.
		if (updateInterval > 0f)
		{
			return;
		}
		isSePlay = false;
		scene_editmode.toDayFlg = true;
		scene_editmode.ClickChallengeRanking();
	}

	/// <summary>
	/// 昨日のランキングボタンを押した時
	/// </summary>
	public void ClickYesterdayDaily()
	{
		if (updateInterval > 0f)
		{
			return;
		}
		isSePlay = false;
		scene_editmode.toDayFlg = false;
		scene_editmode.ClickChallengeRanking();
	}

	/// <summary>
	/// ダイアログを開く
	/// </summary>
	/// <param name="_add">何日前か</param>
	/// <param name="time">開くまでの時間</param>
	public void Show(int _add, float time = 0f)
	{
		// Blocks reopening until HideInvoke has finished the previous close.
		if (!showOkFlg)
		{
			return;
		}
		Frame.SetActive(true);
		add = _add;
		deleteOkFlg = false;
		showOkFlg = false;
		updateInterval = 0.8f;
		// deleteOkFlg stays false until 0.2 s after the open animation starts, so Hide cannot run
		// partway through the open.
		Invoke("ShowInvoke", time);
	}

	/// <summary>
	/// ダイアログを開く演出
	/// </summary>
	public void ShowInvoke()
	{
		// X scale is set to 0 before activating the dialog, so it grows horizontally from nothing
		// to 1.
		dialog.transform.localScale = new Vector3(0f, dialog.transform.localScale.y, dialog.transform.localScale.z);
		iTween.ScaleTo(dialog, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		dialog.SetActive(true);
		Invoke("DeleteOk", 0.2f);
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	/// <param name="_is_se">SEを鳴らすか</param>
	public void Hide(bool _is_se = true)
	{
		if (!deleteOkFlg)
		{
			return;
		}
		if (_is_se && isSePlay && SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
		iTween.ScaleTo(dialog, iTween.Hash("x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Frame.SetActive(false);
		// HideInvoke runs 0.3 s later, after the 0.2 s shrink has finished. It destroys this
		// object, so every Show creates a new instance.
		Invoke("HideInvoke", 0.3f);
		scrollRect.StopMovement();
	}

	/// <summary>
	/// 閉じた後の処理
	/// </summary>
	public void HideInvoke()
	{
		dialog.SetActive(false);
		showOkFlg = true;
		Destroy(gameObject);
	}
}
