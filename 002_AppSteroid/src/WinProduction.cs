/*
 * Plays the WIN or DRAW banner at the end of a match. Play collects every player ranked 1, chooses
 * the WIN or DRAW text, sets and places one name sprite per winner, colours the confetti by
 * winner, and then scales the text anchor in from zero. Awake stores each confetti system's
 * starting colour so confetti can be recoloured by player index, and in test mode it plays the
 * serialized test ranking at once. The holeEnd flag suppresses the particle effects and confetti
 * but still shows the text and plays the sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// WIN演出
/// </summary>
public class WinProduction : MonoBehaviour
{
	[SerializeField][Header("プレイヤー名")]
    tk2dSpriteController[] playerNo;				//!< プレイヤーナンバー

	public int[]			testRanking;			//!< テスト用順位
	public bool				isTestDraw;				//!< テスト用引き分けフラグ
	public bool				isHoleEnd;				//!< テスト用ホール終了フラグ
	/// <summary>
	/// Holds the indices of the players ranked 1, in player order; each Play call adds to it.
	/// </summary>
	List<int>				winPlayer = new List<int>();			//!< 勝ったプレイヤーリスト
	[SerializeField][Header("WIN文字")]
	tk2dSpriteController	winText;				//!< WIN文字
	[Header("DRAW文字")]
	[SerializeField]
	tk2dSpriteController	drawText;				//!< DRAW文字
	/// <summary>
	/// Points at winText or drawText once Play has chosen between them.
	/// </summary>
	tk2dSpriteController	resultText;				//!< ドロー文字orWIN文字
	Transform				resultTextPos;			//!< 勝敗文字位置

	[SerializeField][Header("文字アンカー")]
	Transform				textAnchor;				//!< 文字アンカー
	[SerializeField][Header("紙吹雪エフェクト")]
	ParticleSystem[]		confettiEffect;			//!< 紙吹雪エフェクト
	[SerializeField][Header("オフセットアンカー")]
	Transform[]				offsetAnchor;			//!< オフセットアンカー
	[SerializeField][Header("勝ちエフェクト")]
	ParticleSystem			winEffect;				//!< 勝ちエフェクト
	[Header("引き分けエフェクト")]
	[SerializeField]
	ParticleSystem			drawEffect;				//!< 引き分けエフェクト

	[SerializeField][Header("１人勝ち用オフセット")]
	Vector2 ONE_POS_OFFEST = new Vector2(-291.5f, 0.0f);				//!< 一人勝ち用オフセット
	[Header("４人勝ち用オフセット")]
	[SerializeField]
	Vector2 FOUR_POS_OFFEST = new Vector2(-90, 60);						//!< 四人勝ち用オフセット

	/// <summary>
	/// Filled in Awake: entry i holds the starting colour of confettiEffect[i] and is used as
	/// player i's colour.
	/// </summary>
	Color[] CONFETTI_EFFECT_COLOR;				//!< 紙吹雪エフェクト色

	public bool IS_TEST;		//!< テストフラグ

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		CONFETTI_EFFECT_COLOR = new Color[confettiEffect.Length];
		for(int i=0; i<CONFETTI_EFFECT_COLOR.Length; i++)
		{
			CONFETTI_EFFECT_COLOR[i]                 = confettiEffect[i].startColor;
		}
		if(IS_TEST && testRanking != null) Play(testRanking, isTestDraw, isHoleEnd);
	}

	public void Play(int[] _ranking, bool _draw, bool _holeEnd)
    {
		for(int i=0; i<_ranking.Length; i++)
		{
			// Ties for first place give several winners; rankings {1, 2, 1, 3} make players 0 and
			// 2 winners.
			if(_ranking[i] == 1) winPlayer.Add(i);
		}

		if(_draw)//引き分け演出
		{
			if(!_holeEnd) drawEffect.Play();
			resultText = drawText;
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SHOT_BAD, false);
		}
        else//勝利演出
		{
			if(!_holeEnd) winEffect.Play();
			resultText = winText;
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHEER, false);
		}
		winText.gameObject.SetActive(!_draw);
		drawText.gameObject.SetActive(_draw);

		//文字表示位置の変更
		switch(winPlayer.Count)
		{
		//１人
		case 1:
			// With one winner the text is rescaled and moved to the first offset anchor. Two and
			// four winners use the WIN text position, and three use the DRAW text position.
			resultText.SetScale();
			resultText.transform.position = offsetAnchor[0].transform.position;
			break;
		//２人
		case 2:
			resultText.transform.position = winText.transform.position;
			break;
		//３人
		case 3:
			resultText.transform.position = drawText.transform.position;
			resultText.SetScale();
			break;
		//４人
		case 4:
			resultText.transform.position = winText.transform.position;
			break;
		}

		for(int i=0; i<playerNo.Length; i++)
		{
			// Sprites past the number of winners are hidden. The rest show each winner's name
			// texture, shrunk to 0.7 on a draw unless there are three winners.
			if(i >= winPlayer.Count)
			{
				Debug.Log("プレイヤー : " + i);
				playerNo[i].gameObject.SetActive(false);
				continue;
			}
            playerNo[i].TextureName = "text_win_" + GameDataParams.GetPlayerRelaTexName(winPlayer[i]);
			if(_draw && winPlayer.Count != 3) playerNo[i].SetScale(0.7f, 0.7f);
        }

		int j;
		switch(winPlayer.Count)
		{
		//１人
		case 1:
			playerNo[0].SetScale();
			// With one winner, the name sprite and the WIN text both move to the first anchor,
			// then the name shifts by minus the x offset, which is +291.5 with the default value.
			playerNo[0].transform.position = playerNo[0].transform.position = winText.transform.position = offsetAnchor[0].transform.position;
			playerNo[0].transform.AddPositionX(-ONE_POS_OFFEST.x);
			break;
		//２人
		case 2:
			for(j=0; j<playerNo.Length; j++)
			{
				playerNo[j].transform.position = offsetAnchor[1].transform.position;
				// With the default x of -90, sprite 0 moves right by 90 and the others move left
				// by 90, or by 81 on a draw. Three winners get no placement in this switch.
				playerNo[j].transform.AddPositionX(FOUR_POS_OFFEST.x * (j == 0 ? -1 : 1) * (_draw ? 0.9f : 1));
			}
			break;
		//４人
		case 4:
			for(j=0; j<playerNo.Length; j++)
			{
				playerNo[j].transform.position = offsetAnchor[1].transform.position;
				// With the defaults, sprites 0 to 3 land at (+90, +60), (-90, +60), (+90, -60) and
				// (-90, -60) from the second anchor; on a draw the x values become 81.
				playerNo[j].transform.AddPositionX(FOUR_POS_OFFEST.x * (j%2 != 0 ? 1 : -1) * (_draw ? 0.9f : 1));
				playerNo[j].transform.AddPositionY(FOUR_POS_OFFEST.y * (j >= 2 ? -1 : 1));
			}
			break;
		}

		if(!_holeEnd) SetConfettiEffectColor(winPlayer.ToArray());

		// Scales textAnchor from zero up to its current scale over 0.5 with an ease-out-back
		// curve.
		iTween.ScaleFrom(textAnchor.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0,iTween.PARAM_LIST.Y, 0,  iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
    }

	/// <summary>
	/// 紙吹雪の色を変更する
	/// </summary>
	/// <param name="_winPlayer">勝ったプレイヤー</param>
    void SetConfettiEffectColor(int[] _winPlayer)
    {
		switch(_winPlayer.Length)
		{
		//1人勝ち
		case 1:
			// With one winner, every confetti system except the last takes that winner's colour.
			for(int i=0; i<confettiEffect.Length-1; i++)
			{
				confettiEffect[i].startColor = CONFETTI_EFFECT_COLOR[_winPlayer[0]];
				confettiEffect[i].Play();
			}
			break;
		//２人
		case 2:
			for(int i=0; i<_winPlayer.Length; i++)
			{
				// With two winners, winner i colours systems 2i and 2i+1, so four systems are
				// used.
				for(int j=i*_winPlayer.Length; j<i*_winPlayer.Length + _winPlayer.Length; j++)
				{
					confettiEffect[j].startColor = CONFETTI_EFFECT_COLOR[_winPlayer[i]];
					confettiEffect[j].Play();
				}
			}
			break;
		//３人or四人
		case 3:
		case 4:
			// With three or four winners, system i takes winner i's colour and is cleared before
			// it plays.
			for(int i=0; i<_winPlayer.Length; i++)
			{
				confettiEffect[i].startColor = CONFETTI_EFFECT_COLOR[_winPlayer[i]];
				confettiEffect[i].Clear();
				confettiEffect[i].Play();
			}
			break;
		}
	}
}
