using UnityEngine;

/// <summary>
/// Fills in a two-player match result: each player's win count, a win, lose or draw sprite for each
/// side, and the matching result effect. It also exposes anchors for the score board and frame.
/// </summary>
public class ResultDataMatchPlay : MonoBehaviour
{
	[SerializeField]
	[Header("勝利数")]
	TextMesh[]			winNumText;			//勝利数
	[Header("勝利結果")]
	[SerializeField]
	tk2dSpriteController[]		resultTextSprite;	//勝利結果
	[SerializeField]
	[Header("スコア表アンカー")]
	Transform					scoreBoardAnchor;	//スコア表アンカー
	[Header("フレームアンカー")]
	[SerializeField]
	Transform					frameAnchor;		//フレームアンカー
	[Header("2P用画像")]
	[SerializeField]
	tk2dSpriteController		playerText2p;		//2P専用画像使用
	[Header("リザルトエフェクト")]
	[SerializeField]
	GameObject[]				resultEffect;		//リザルトエフェクト

	void Start()
	{
	}

	/// <summary>
	/// _winNum needs an entry for each win-count text and at least two entries, because only
	/// indices 0 and 1 decide the outcome.
	/// </summary>
	public void SetResultData(int[] _winNum)
	{
		for(int i = 0; i < winNumText.Length; i++)
		{
			winNumText[i].text = _winNum[i] + "勝";
		}

		// Equal wins mark every result sprite as a draw and use effect 0. Otherwise the higher
		// count wins, so [3,1] makes player one the winner, and either outcome uses effect 1.
		if(_winNum[0] == _winNum[1])
		{
			for(int i = 0; i < resultTextSprite.Length; i++)
			{
				resultTextSprite[i].TextureName = "text_draw";
			}
			resultEffect[0].SetActive(true);
		}
		else if(_winNum[0] > _winNum[1])
		{
			resultTextSprite[0].TextureName = "text_win";
			resultTextSprite[1].TextureName = "text_lose";
			resultEffect[1].SetActive(true);
		}
		else
		{
			resultTextSprite[0].TextureName = "text_lose";
			resultTextSprite[1].TextureName = "text_win";
			resultEffect[1].SetActive(true);
		}
		//プレイヤー
		playerText2p.TextureName = "text_win_" + GameDataParams.GetPlayerRelaTexName(1);
	}

	public Transform GetScoreBoardAnchor()
	{
		return scoreBoardAnchor;
	}

	public Transform GetFrameAnchor()
	{
		return frameAnchor;
	}
}
