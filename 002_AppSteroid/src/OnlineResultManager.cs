/*
 * Shows the end-of-match screen for an online battle. OnEnable registers LayerEnd so that closing
 * this layer returns to the online battle scene. Open fills in the hole and area, then compares
 * the two scores from GameSaveData to choose draw, win or lose. The result is stored in
 * PlayerPrefs, and the matching animation, delayed teacher effect, background effect and marks are
 * started. Both players' names and titles are also written. The close, Twitter and LINE buttons
 * each do nothing unless this.IsActive() is true.
 */
using UnityEngine;
using System.Collections;

public class OnlineResultManager : MonoBehaviour {
	
	[Header("エリア番号")]
    [SerializeField] tk2dClippedController areaNo; // エリア番号
	[Header("エリア名")]
    [SerializeField] tk2dClippedController areaName; // エリア名
	[Header("ホール情報")]
	[SerializeField] GameObject holeData;	// ホール情報
	[SerializeField]
	[Header("ホール")]
	TextMesh holeText;	// ホール
	[SerializeField]
	[Header("ホール番号")]
	TextMesh holeNoText;	// ホール番号
	[Header("結果画像")]
    [SerializeField] tk2dSprite resultSprite; // 結果テキスト
	[Header("プレイヤー名テキスト")]
    [SerializeField] TextMesh[] playerNameText; // プレイヤー名
	[SerializeField]
	[Header("称号名テキスト")]
	TextMesh[] achieveNameText;	// 称号
	[Header("勝ち負けマーク")]
    [SerializeField] tk2dSprite[] resultMark; // 勝ち負けのマーク
	[Header("最終結果文字")]
    [SerializeField] GameObject finalResultText; // 最終結果のテキスト
	[SerializeField]
	[Header("結果エフェクト")]
	ParticleSystem[] resultEffect;	// 結果エフェクト
	[SerializeField]
	[Header("結果エフェクトアンカー")]
	Transform resultEffectAnchor;	// 結果エフェクトアンカー
	[SerializeField]
	[Header("背景勝利エフェクト")]
	ParticleSystem backWinEffect;	// 背景勝利エフェクト
	[SerializeField]
	[Header("背景エフェクト")]
	ParticleSystem backEffect;	// 背景エフェクト


	void OnEnable()
	{
		OpenLayer ();
	}

	/// <summary>
	/// The close type is ignored, so any way of closing the layer leads back to the online battle
	/// scene.
	/// </summary>
	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnOnlineHome ();
	}

	// レイヤーを開いた際に呼び出す
	void OpenLayer()
	{

		// レイヤーが閉じる前に呼び出したいメソッドを指定する
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	public void Open()
	{
		// The stored hole number is zero-based, so 0 is shown as "1".
		holeNoText.text = (GameSaveData.GetPlayHoleNo () + 1).ToString ();  // ホール番号

        // The two characters after "area" in the area name texture are read, and that text is
        // replaced with num written as two digits. For example, "area03" with num 7 becomes
        // "area07". areaNo then takes the same texture name.
        int num = GameSaveData.GetSelectAreaNo();
        // エリア番号を設定
        areaName.TextureName = areaName.TextureName.Replace(areaName.TextureName.Substring(areaName.TextureName.IndexOf ("area") + 4, 2), num.ToString("D2"));
		areaNo.TextureName = areaName.TextureName;
        
        // The final result text grows from zero height over 0.5 seconds, starting after 0.2
        // seconds.
        iTween.ScaleFrom(finalResultText.gameObject, iTween.Hash(
			iTween.PARAM_LIST.Y, 0,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.DELAY, 0.2f,
            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
		));

        // スコア計算
        int[] score = GameSaveData.GetMatchPlayResult (GameSaveData.GetMemberNum (), GameSaveData.GetStartHoleNo (), GameSaveData.GetPlayHoleNo ());

        // 引き分け
        if (score[0] == score[1])
        {
            // score[0] is compared as the player's score and score[1] as the rival's. Equal scores
            // give a draw: teacher effect 2, the plain background effect, and mark "h" on both
            // sides.
            resultSprite.SetSprite("text_draw");
			// The result is written as an int under this key. PlayerPrefs.Save is not called here.
			PlayerPrefs.SetInt ("DEFINE_BATTLE_RESULT", (int)NiftyNetwork.BATTLE_RESULT.DRAW);
			PlayDrawProduction ();
			StartCoroutine(PlayResultEffect (1, 2));
            backEffect.gameObject.SetActive(true);
			resultMark [(int)OnlineResultMarkType.MY_MARK].SetSprite ("h");
			resultMark [(int)OnlineResultMarkType.RIVAL_MARK].SetSprite ("h");
			Debug.Log ("引き分け");
        }
        // プレイヤーの勝ち
        else if (score[0] > score[1])
        {
            // Player win: teacher effect 0, the win background effect, mark "c" for the player and
            // "e" for the rival.
            resultSprite.SetSprite("text_win");
			PlayerPrefs.SetInt ("DEFINE_BATTLE_RESULT", (int)NiftyNetwork.BATTLE_RESULT.WIN);
			PlayWinProduction ();
			StartCoroutine(PlayResultEffect (1, 0));
            backWinEffect.gameObject.SetActive(true);
			resultMark [(int)OnlineResultMarkType.MY_MARK].SetSprite ("c");
			resultMark [(int)OnlineResultMarkType.RIVAL_MARK].SetSprite ("e");
			Debug.Log ("勝利");
        }
        // プレイヤーの敗北
        else
        {
            // Player loss: teacher effect 1, the plain background effect, and the marks of the win
            // branch swapped.
            resultSprite.SetSprite("text_lose");
			PlayerPrefs.SetInt ("DEFINE_BATTLE_RESULT", (int)NiftyNetwork.BATTLE_RESULT.LOSE);
			PlayLoseProduction ();
			StartCoroutine(PlayResultEffect (1, 1));
            backEffect.gameObject.SetActive(true);
			resultMark [(int)OnlineResultMarkType.MY_MARK].SetSprite ("e");
			resultMark [(int)OnlineResultMarkType.RIVAL_MARK].SetSprite ("c");
			Debug.Log ("敗北");
		}

		// Names come from the myData and rivalData held by NiftyNetwork.
		playerNameText[(int)OnlineResultMarkType.MY_MARK].text = SingletonCustom<NiftyNetwork>.Instance.myData.userName;
		playerNameText[(int)OnlineResultMarkType.RIVAL_MARK].text = SingletonCustom<NiftyNetwork>.Instance.rivalData.userName;

		// These index the achievement tables with data from the network; an out-of-range index
		// leaves that achievement text empty.
		try {
			achieveNameText[(int)OnlineResultMarkType.MY_MARK].text = OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve1, 0]
				+ OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink] 
					+ OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve2, 0];
		} catch (System.IndexOutOfRangeException) {
			achieveNameText[(int)OnlineResultMarkType.MY_MARK].text = string.Empty;
		}
		try {
			achieveNameText[(int)OnlineResultMarkType.RIVAL_MARK].text = OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1, 0]
				+ OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink] 
					+ OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2, 0];
		} catch (System.IndexOutOfRangeException) {
			achieveNameText[(int)OnlineResultMarkType.RIVAL_MARK].text = string.Empty;
		}
	}

	// 勝利演出
	void PlayWinProduction()
	{
		// Scale and rotation both wait 1 second and then run for 0.5 seconds. The spin ends at a z
		// of -1080 degrees while the text grows from zero.
		resultSprite.transform.SetLocalScale (0, 0, 1);
		iTween.ScaleTo (resultSprite.gameObject, iTween.Hash (
			"x", 1.0f,
			"y", 1.0f,
			"delay", 1.0f,
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutBack
		));
		iTween.RotateTo (resultSprite.gameObject, iTween.Hash (
			"z", -1080f,
			"delay", 1.0f,
			"time", 0.5f
		));
	}
	void PlayLoseProduction()
	{
		// The sprite starts fully transparent. iTween then counts from 0 to 1 over 1 second, after
		// a 1 second delay, and passes each value to SetFadeAlpha on this object.
		resultSprite.color = new Vector4 (1, 1, 1, 0);
		iTween.ValueTo(gameObject, iTween.Hash( 
			"from", 0f,
			"to", 1f,
			"delay", 1.0f,
			"time", 1.0f, 
			"easetype", iTween.EaseType.linear, 
			"onupdate", "SetFadeAlpha")); 

	}
	void SetFadeAlpha(float _value)
	{
		resultSprite.color = new Vector4 (1, 1, 1, _value);
	}
	// 引き分け演出
	void PlayDrawProduction()
	{
		// The draw text grows over 0.3 seconds while shaking by up to 12 units for 1 second. Both
		// start after the same 1 second delay.
		resultSprite.transform.SetLocalScale (0, 0, 1);
		iTween.ScaleTo (resultSprite.gameObject, iTween.Hash (
			"x", 1.0f,
			"y", 1.0f,
			"delay", 1.0f,
			"time", 0.3f
		));
		iTween.ShakePosition (resultSprite.gameObject, iTween.Hash (
			"x", 12f,
			"y", 12f,
			"delay", 1.0f,
			"time", 1.0f
		));

	}

	// 結果ごとに先生のエフェクトを発生させる
	IEnumerator PlayResultEffect(float waitTime, int _effectNo)
	{
		// Every call in Open passes 1 second, so the teacher effect appears together with the 1
		// second delayed text animations.
		yield return new WaitForSeconds (waitTime);
		GameObject effect = (GameObject)Instantiate(resultEffect[_effectNo].gameObject, resultEffectAnchor.position, Quaternion.identity);
		// The effect is placed at the anchor but parented to the result sprite's parent.
		effect.transform.parent = resultSprite.transform.parent;

		// The sound follows the effect index: 0 (win) plays the cheer, 1 (lose) SHOT_DUFF, and 2
		// (draw) SHOT_BAD.
		if (_effectNo == 0) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.CHEER, false, 0, 1f, 1f);
		} else if (_effectNo == 1) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.SHOT_DUFF, false, 0, 1f, 1f);
		} else if (_effectNo == 2) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.SHOT_BAD, false, 0, 1f, 1f);
		}
	}
		

	// オンライン画面に戻る
	void ReturnOnlineHome () {
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ONLINE_BATTLE, LoadingManager.FADE_TYPE.OUT, false, 0f);
	}
		
    public void ClickCloseButton() {
		if (!this.IsActive ()) {
			return;
		}
			
		// The same scene change as ReturnOnlineHome, followed by the button sound.
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ONLINE_BATTLE, LoadingManager.FADE_TYPE.OUT, false, 0f);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
    }

	// Twitterボタン
	public void ClickTwitterButton() {
		if (!this.IsActive ()) {
			return;
		}
		// The Twitter share is sent with empty text in both arguments.
		PostShare.ToTwitter (string.Empty, string.Empty);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
	}
	// Lineボタン
	public void ClickLineButton() {
		if (!this.IsActive ()) {
			return;
		}
		PostShare.ToLINE ("");
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
	}
}
