/*
 * Drives the online match UI: a turn cut-in per player, two name plates, two greeting bubbles and
 * a round cut-in. Start caches child objects by their fixed names, so it must run before Update or
 * any public method uses them. ShowWord arms a bubble, Update holds it, fades it and hides it, and
 * HideWord ends that at once. SetActivePlayerName reads names and titles from PlayerPrefs and
 * slides the plates in with iTween. ShowRoundCutIn advances a private round counter and starts
 * coroutines that open and close the round frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Bubble state lives in four parallel arrays indexed by player number 0 or 1: the bubble object,
/// an active flag, the remaining hold time and the current alpha.
/// </summary>
public class OnlineUIManager : MonoBehaviour
{
	/// <summary>
	/// 単語を画面に表示し続けている時間
	/// </summary>
	private const float		WORD_INTERVAL_TIME = 1f;

	/// <summary>
	/// 単語を押した後、透明になるまでの時間
	/// </summary>
	private const float		WORD_ALPHA_SPEED = 5f;

	/// <summary>
	/// ターンカットインオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject		turnCutInObj;

	/// <summary>
	/// 名前を表示するオブジェクト（相手）
	/// </summary>
	[SerializeField]
	private GameObject		enemyNameObj;

	/// <summary>
	/// 名前を表示するオブジェクト（自分）
	/// </summary>
	[SerializeField]
	private GameObject		myNameObj;

	/// <summary>
	/// 単語表示オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject		wordObj;

	/// <summary>
	/// ラウンド表示カットインオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject		roundCutInObj;

	/// <summary>
	/// 最終ラウンド時のオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject		finalRoundObj;

	/// <summary>
	/// ターンカットインスプライト
	/// </summary>
	private tk2dSpriteController	turnCutInSprite;

	/// <summary>
	/// 単語スプライト
	/// </summary>
	private GameObject[]				wordSprite;

	/// <summary>
	/// 単語表示のフラグ
	/// </summary>
	private bool[]						wordFlg;

	/// <summary>
	/// 単語終了までの残り時間
	/// </summary>
	private float[]						wordIntervalTime;

	/// <summary>
	/// 単語表示の透明度
	/// </summary>
	private float[]						wordAlpha;

	/// <summary>
	/// ラウンドフレームのスプライト
	/// </summary>
	private tk2dSpriteController	roundFrameSprite;

	/// <summary>
	/// ラウンドの値のスプライト
	/// </summary>
	private tk2dSpriteController	roundValueSprite;

	/// <summary>
	/// ラウンドの文章のスプライト
	/// </summary>
	private tk2dSpriteController	roundTextSprite;

	/// <summary>
	/// 最終ラウンドのスプライト
	/// </summary>
	private tk2dSpriteController		roundFinalSprite;

	/// <summary>
	/// 名前を表示するテキスト（相手）
	/// </summary>
	private TextMesh				enemyNameText;

	/// <summary>
	/// 名前を表示するテキスト（相手の頭脳）
	/// </summary>
	private TextMesh				enemyAchieveNameText;

	/// <summary>
	/// 名前を表示するテキスト（自分）
	/// </summary>
	private TextMesh				myNameText;

	/// <summary>
	/// 名前を表示するテキスト（自分の頭脳）
	/// </summary>
	private TextMesh				myAchieveNameText;

	/// <summary>
	/// ラウンド数
	/// </summary>
	private int						roundCount = 1;

	/// <summary>
	/// 単語情報
	/// </summary>
	public static WORD_DATA[]		WordData = new WORD_DATA[]
	{
		new WORD_DATA("よろしく！", "Hi"),
		new WORD_DATA("勝負！", "Hi"),
		new WORD_DATA("ハロー！", "Hi"),
		new WORD_DATA("わくわく", "Hi"),
		new WORD_DATA("おはよう！", "Hi"),
		new WORD_DATA("勝負だぁ！", "Hi"),
		new WORD_DATA("おはー！", "Hi"),
		new WORD_DATA("(^v^)/", "Hi"),
		new WORD_DATA("こんにちは！", "Hello!"),
		new WORD_DATA("負けないぞ！", "Hello!"),
		new WORD_DATA("お手柔らかに！", "Hello!"),
		new WORD_DATA("勝てるかな？", "Hello!"),
		new WORD_DATA("絶対勝つ！", "Hello!"),
		new WORD_DATA("連戦連勝中！", "Hello!"),
	};

	/// <summary>
	/// 単語情報の構造体
	/// </summary>
	public struct WORD_DATA
	{
		/// <summary>
		/// ShowWord uses word_jp unless Define.IsEnglishLanguage returns true, in which case it
		/// uses word_en.
		/// </summary>
		public string			word_jp;
		public string			word_en;

		public WORD_DATA(string _wordJP, string _wordEN)
		{
			word_jp = _wordJP;
			word_en = _wordEN;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Each FindChild result is used straight away, so the scene must contain children with
		// these exact names.
		turnCutInSprite = turnCutInObj.transform.FindChild("CutIn").GetComponent<tk2dSpriteController>();
		// Both bubbles size the other word arrays, so every array can be indexed with the same
		// player number; the bubbles are WordBubble_0 and WordBubble_1.
		wordSprite = new GameObject[2];
		wordFlg = new bool[wordSprite.Length];
		wordIntervalTime = new float[wordSprite.Length];
		wordAlpha = new float[wordSprite.Length];
		for(int pi = 0; pi < 2; pi++)
		{
			wordSprite[pi] = wordObj.transform.FindChild("WordBubble_" + pi).gameObject;
		}
		roundFrameSprite = roundCutInObj.transform.FindChild("RoundFrame").GetComponent<tk2dSpriteController>();
		roundValueSprite = roundFrameSprite.transform.FindChild("RoundValue").GetComponent<tk2dSpriteController>();
		roundTextSprite = roundFrameSprite.transform.FindChild("RoundText").GetComponent<tk2dSpriteController>();
		roundFinalSprite = roundFrameSprite.transform.FindChild("RoundFinal").GetComponent<tk2dSpriteController>();
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update()
	{
		//単語を表示設定
		for(int pi = 0; pi < wordSprite.Length; pi++)
		{
			//フラグによって分岐
			if(wordFlg[pi] == true)
			{
				// 残り時間を減らす
				wordIntervalTime[pi] -= Time.deltaTime;
				// 終了までの残り時間が0秒以下になったとき
				if(wordIntervalTime[pi] < 0f)
				{
					// 透明度を調整
					wordAlpha[pi] -= Time.deltaTime * WORD_ALPHA_SPEED;
					// The fade starts only after the 1 second hold runs out, and alpha then drops
					// 5 per second; at a deltaTime of 0.016 it loses 0.08 a frame and goes below 0
					// on about the 13th frame.
					if(wordAlpha[pi] < 0f)
					{
						// Clearing the flag stops further updates for this bubble, and ShowWord
						// sets alpha back to 1 on the next show.
						wordFlg[pi] = false;
						wordSprite[pi].SetActive(false);
					}
				}
				// Colours are rewritten on every active frame, including the hold, so the sprite
				// stays white and the text black at the current alpha; every child of a bubble
				// must carry a TextMesh.
				wordSprite[pi].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, wordAlpha[pi]);
				foreach(Transform child in wordSprite[pi].transform)
				{
					child.gameObject.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, wordAlpha[pi]);
				}
			}
		}
	}

	/// <summary>
	/// ターンカットイン表示を表示設定
	/// </summary>
	/// <param name="_value">If set to <c>true</c> value.</param>
	/// <param name="_playerNo">Player no.</param>
	public void SetActiveTurnCutIn(bool _value, int _playerNo = 0)
	{
		// The texture is chosen by player number before activation, so player 1 gets turn_cutin_1.
		// Hiding leaves the texture unchanged.
		if(_value == true)
		{
			turnCutInSprite.TextureName = "turn_cutin_" + _playerNo;
			turnCutInObj.SetActive(true);
		}
		else
		{
			turnCutInObj.SetActive(false);
		}
	}

	/// <summary>
	/// SetActiveTurnCutIn()を呼び出した後、すぐに実行すると、Transformのコピーがされていないので、Invoke()で実行しよう
	/// </summary>
	/// <param name="_alpha">アルファチャンネル</param>
	public void SetTurnCutInAlpha(float _alpha)
	{
		turnCutInSprite.ColorA = _alpha;
	}

	/// <summary>
	/// プレイヤー名を表示
	/// </summary>
	/// <param name="_value">If set to <c>true</c> value.</param>
	public void SetActivePlayerName(bool _value)
	{
		if(_value == true)
		{
			enemyNameText = enemyNameObj.transform.FindChild("RivalName").GetComponent<TextMesh>();
			enemyAchieveNameText = enemyNameObj.transform.FindChild("Achieve").GetComponent<TextMesh>();
			myNameText = myNameObj.transform.FindChild("MyName").GetComponent<TextMesh>();
			myAchieveNameText = myNameObj.transform.FindChild("Achieve").GetComponent<TextMesh>();
			// An absent key gives an empty string, which the length checks below handle like a
			// one-letter name.
			string enemyName = PlayerPrefs.GetString("PREF_RIVAL_NAME");
			string enemyAchieveName = PlayerPrefs.GetString("PREF_RIVAL_ACHIEVE");
			string myName = PlayerPrefs.GetString("PREF_MY_NAME");
			string myAchieveName = PlayerPrefs.GetString("PREF_MY_ACHIEVE");
			// プレイヤー名を表示
			enemyNameText.text = enemyName;
			enemyAchieveNameText.text = enemyAchieveName;
			enemyNameObj.SetActive(true);
			myNameText.text = myName;
			myAchieveNameText.text = myAchieveName;
			myNameObj.SetActive(true);

			// プレイヤー名の横幅を計算
			int count = 7;
			// The rival plate's X shrinks as the name gets longer: a 4-letter name gives 260 - 4 ×
			// 260/7 ≈ 111.4, and fewer than 2 letters keeps 260.
			float moveValue = 260f / count;
			if(enemyName.Length >= 2)
			{
				moveValue = 260f - (enemyName.Length * moveValue);
			}
			else
			{
				moveValue = 260f;
			}
			// The name result is parked in the shared CalcManager.mCalcFloat, so moveValue can be
			// reused for the title, which steps by 260/12 instead.
			CalcManager.mCalcFloat = moveValue;

			count = 12;
			moveValue = 260f / count;
			if(enemyAchieveName.Length >= 2)
			{
				moveValue = 260f - (enemyAchieveName.Length * moveValue);
			}
			else
			{
				moveValue = 260f;
			}
			// The wider line decides the target X, and the other line is centered on its bounds.
			// If the name is wider, the parked value is restored.
			if(GetTextMeshWidth(enemyNameText) > GetTextMeshWidth(enemyAchieveNameText))
			{
				moveValue = CalcManager.mCalcFloat;
				enemyAchieveNameText.anchor = TextAnchor.MiddleCenter;
				enemyAchieveNameText.transform.SetPositionX(enemyNameText.GetComponent<Renderer>().bounds.center.x);
			}
			else
			{
				enemyNameText.anchor = TextAnchor.MiddleCenter;
				enemyNameText.transform.SetPositionX(enemyAchieveNameText.GetComponent<Renderer>().bounds.center.x);
			}

			// プレイヤー名の横幅を計算
			count = 7;
			// The own plate uses the same scheme from -250: a 4-letter name gives -250 + 4 × 35.71
			// ≈ -107.1.
			float moveValue2 = -250f / count;
			if(myName.Length >= 2)
			{
				moveValue2 = -250f - (myName.Length * moveValue2);
			}
			else
			{
				moveValue2 = -250f;
			}
			CalcManager.mCalcFloat = moveValue2;

			count = 12;
			moveValue2 = -250f / count;
			if(myAchieveName.Length >= 2)
			{
				moveValue2 = -250f - (myAchieveName.Length * moveValue2);
			}
			else
			{
				moveValue2 = -250f;
			}
			if(GetTextMeshWidth(myNameText) > GetTextMeshWidth(myAchieveNameText))
			{
				moveValue2 = CalcManager.mCalcFloat;
				myAchieveNameText.anchor = TextAnchor.MiddleCenter;
				myAchieveNameText.transform.SetPositionX(myNameText.GetComponent<Renderer>().bounds.center.x);
			}
			else
			{
				myNameText.anchor = TextAnchor.MiddleCenter;
				myNameText.transform.SetPositionX(myAchieveNameText.GetComponent<Renderer>().bounds.center.x);
			}

			// Clamps keep the rival plate between 0 and 260 before the 1.5 second slide.
			moveValue = (moveValue > 260f) ? 260f : moveValue;
			moveValue = (moveValue < 0f) ? 0f : moveValue;
			iTween.MoveTo(enemyNameObj, iTween.Hash(iTween.PARAM_LIST.X, moveValue,
													iTween.PARAM_LIST.TIME, 1.5f,
			                                        iTween.PARAM_LIST.IS_LOCAL, true));

			// The own plate stays between -250 and -20, however long the name is.
			moveValue2 = (moveValue2 < -250f) ? -250f : moveValue2;
			moveValue2 = (moveValue2 > -20f) ? -20f : moveValue2;
			iTween.MoveTo(myNameObj, iTween.Hash(iTween.PARAM_LIST.X, moveValue2,
												 iTween.PARAM_LIST.TIME, 1.5f,
			                                     iTween.PARAM_LIST.IS_LOCAL, true));
		}
		else
		{
			enemyNameObj.SetActive(false);
			myNameObj.SetActive(false);
		}
	}

	/// <summary>
	/// Sums the width the font reports for each character and scales the sum by characterSize, by
	/// 0.1 and by the world X scale. Characters the font lacks add nothing. For example, three
	/// glyphs of width 20 at size 1 and scale 1 give 6.
	/// </summary>
	public static float GetTextMeshWidth(TextMesh mesh)
	{
		float total_width = 0f;
		foreach (char c in mesh.text) 
		{
			CharacterInfo info;
			if (mesh.font.GetCharacterInfo (c, out info)) {
				total_width += info.width;
			}
		}
		return total_width * mesh.characterSize * 0.1f * mesh.transform.lossyScale.x;
	}

	/// <summary>
	/// 単語を表示する
	/// </summary>
	public void ShowWord(int _playerNo)
	{
		// Calling this while the bubble is showing restarts it with a full hold and alpha 1.
		wordFlg[_playerNo] = true;
		wordIntervalTime[_playerNo] = WORD_INTERVAL_TIME;
		wordSprite[_playerNo].SetActive(true);
		wordAlpha[_playerNo] = 1f;
		// 単語をランダムで切り替える
		foreach(Transform child in wordSprite[_playerNo].transform)
		{
			// Each child TextMesh draws its own random index through the shared
			// CalcManager.mCalcInt, so the lines in one bubble can differ.
			CalcManager.mCalcInt = Random.Range(0, WordData.Length);
			if(Define.IsEnglishLanguage() == false)
			{
				child.GetComponent<TextMesh>().text = WordData[CalcManager.mCalcInt].word_jp;
			}
			else
			{
				child.GetComponent<TextMesh>().text = WordData[CalcManager.mCalcInt].word_en;
			}
		}
		// Y scale starts at 0 and grows to 1 over 0.5 seconds with an overshooting ease.
		wordSprite[_playerNo].transform.localScale = new Vector3(1f, 0f, 1f);
		iTween.ScaleTo(wordSprite[_playerNo].gameObject, iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// 単語を非表示にする
	/// </summary>
	public void HideWord()
	{
		// Hides at once with no fade; ShowWord resets the timers and alpha that are left behind.
		for(int pi = 0; pi < wordSprite.Length; pi++)
		{
			wordFlg[pi] = false;
			wordSprite[pi].SetActive(false);
		}
	}

	/// <summary>
	/// ラウンドカットインを表示
	/// </summary>
	public void ShowRoundCutIn(bool _startFlg)
	{
		// 最初のラウンドでない時
		if(roundCount != 1)
		{
			// 最終ラウンドでない時
			if(roundCount == 2)
			{
				// The first call, with the count at 1, shows nothing. The second shows round_2
				// with its caption, and the third shows the final sprite together with
				// finalRoundObj.
				roundValueSprite.TextureName = "round_2";
				roundValueSprite.gameObject.SetActive(true);
				roundFinalSprite.gameObject.SetActive(false);
				roundTextSprite.gameObject.SetActive(true);
				finalRoundObj.SetActive(false);
			}
			else if(roundCount == 3)
			{
				roundValueSprite.gameObject.SetActive(false);
				roundFinalSprite.gameObject.SetActive(true);
				roundTextSprite.gameObject.SetActive(false);
				finalRoundObj.SetActive(true);
			}
			// Both flag values reset the frame to local (0, 0, -1), open it at once and start
			// closing it after 1 second.
			if(_startFlg == true)
			{
				// アンカーをUIManagerシーンのRoundCutIn_Initの位置に置く
				roundFrameSprite.transform.localPosition = new Vector3(0f, 0f, -1f);
				StartCoroutine(ShowStartCutIn(0f));
				StartCoroutine(HideStartCutIn(1f));
			}
			else
			{
				// アンカーをUIManagerシーンのRoundCutIn_Initの位置に置く
				roundFrameSprite.transform.localPosition = new Vector3(0f, 0f, -1f);
				// 横幅を0にして、最初の位置を真ん中にする
				StartCoroutine(ShowStartCutIn(0f));
				StartCoroutine(HideStartCutIn(1f));
			}
		}
		// ラウンド数を増加させる
		if(roundCount < 3)
		{
			// The counter stops at 3, so every later call shows the final-round look again.
			roundCount++;
		}
	}

	/// <summary>
	/// After the wait, snaps the frame's Y scale to 1 and slides it to local X 1000 over 1.5
	/// seconds at constant speed.
	/// </summary>
	private IEnumerator MoveRoundCutIn0(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 1f,
																iTween.PARAM_LIST.TIME, 0f,
			                                                    iTween.PARAM_LIST.IS_LOCAL, true));
		iTween.MoveTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1000f,
															   iTween.PARAM_LIST.TIME, 1.5f,
			                                                   iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
			                                                   iTween.PARAM_LIST.IS_LOCAL, true));
	}

	/// <summary>
	/// The zero-time tween collapses Y first, so the 0.3 second open always grows from 0 whatever
	/// scale an earlier cut-in left behind.
	/// </summary>
	private IEnumerator ShowStartCutIn(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		// 横幅を0にして、ポジションを真ん中にする
		iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 0f,
																iTween.PARAM_LIST.TIME, 0f,
			                                                    iTween.PARAM_LIST.IS_LOCAL, true));
		// 表示させる
		iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 1f,
																iTween.PARAM_LIST.TIME, 0.3f,
			                                                    iTween.PARAM_LIST.IS_LOCAL, true,
			                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Shrinks the frame's Y scale to 0 over 0.3 seconds, with an ease that pulls back before
	/// closing.
	/// </summary>
	private IEnumerator HideStartCutIn(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		// ラウンドカットインを非表示にする
		iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 0f,
																iTween.PARAM_LIST.TIME, 0.3f,
			                                                    iTween.PARAM_LIST.IS_LOCAL, true,
			                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
	}
}
