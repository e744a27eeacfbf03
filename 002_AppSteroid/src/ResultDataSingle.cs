/*
 * Shows a single-player result: the score, a best-score line and the points earned. It also
 * decides whether a new record was set and plays the record animation if so. After SetResultData,
 * Update counts the displayed points toward their target. That target moves when UpdateGetPoint is
 * called, or doubles after a rewarded video completes, which also saves the bonus through
 * GameSaveData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultDataSingle : MonoBehaviour {

	[SerializeField]
	[Header("スコア")]
	TextMesh					scoreText;			//スコア
	[Header("ベストスコア")]
	[SerializeField]
	TextMesh					bestScoreText;		//ベストスコア
	[Header("獲得ポイント")]
	[SerializeField]
	TextMesh 					getPointText;		//獲得ポイント
	[SerializeField]
	[Header("スコア表アンカー")]
	Transform					scoreBoardAnchor;	//スコア表アンカー
	[Header("フレームアンカー")]
	[SerializeField]
	Transform					frameAnchor;		//フレームアンカー
	[Header("スコアアンカー")]
	[SerializeField]
	Transform					scoreAnchor;		//スコアアンカー
	[SerializeField]
	[Header("リザルトエフェクト")]
	GameObject[]				resultEffect;		//リザルトエフェクト

	int							getPointNow = 0;	//現在の獲得ポイント
	int							getPoint = 0;		//獲得ポイント

	[SerializeField]
	[Header("新記録マーク")]
	GameObject					newRecordMark;		//新記録マーク
	[Header("新記録エフェクト")]
	[SerializeField]
	GameObject					newRecordEffect;	//新記録エフェクト

	/// <summary>
	/// Starts true and is cleared if any hole in the played range has no recorded score.
	/// </summary>
	bool						isNewRecord = true;	//新記録フラグ
	int							recordScore = 0;
	bool						isButtonActive = false;		//動画広告ボタンフラグ
	bool						isVideoAdPointUp = false;	//動画広告でポイントアップしたかどうか
	[Header("動画広告によるポイントアップエフェクト")]
	[SerializeField]
	ParticleSystem				videoAdPointUpEffect = null;//動画広告によるポイントアップエフェクト
	[Header("動画を見るボタン")]
	[SerializeField]
	ButtonScript				videoAdButton = null;		//動画を見るボタン

	public void SetResultData(int _score,int _bestScore, int _getPoint)
	{
		//新記録かどうか
        int i = GameSaveData.GetStartHoleNo();
        // Sums the stored record for every hole from the start hole to the last played hole,
        // wrapping past the end of the course. With MAX_HOLE_NUM 18, a start at 16 and play ending
        // at 1 visits 16, 17, 0 and 1.
        while(true)
		{
			if (isNewRecord == true)
			{
				CalcManager.mCalcInt = GameSaveData.GetRecordScoreCompare(i);		//新記録比較
                recordScore += CalcManager.mCalcInt;
				//プレイ済みでない
				if(CalcManager.mCalcInt == GameSaveData.NOT_PLAY_SCORE)
				{
					Debug.Log("プレイしていない : No." + i);
					isNewRecord = false;
					break;
				}
			}
			//最後かどうか
			if(i == GameSaveData.GetPlayHoleNo()) break;
			i = (i + 1)%GameDataParams.MAX_HOLE_NUM;
		}

		//新記録かどうか
		if(isNewRecord)isNewRecord = (_score < recordScore);

		//新記録時
		if(isNewRecord)
		{
			//新記録アクション
			newRecordMark.SetActive (true);
			// The mark grows in from 3.5 times its size, spins ten turns and fades in from
			// transparent. All three run 1.5 s after a 0.25 s delay.
			iTween.ScaleFrom(newRecordMark,iTween.Hash(iTween.PARAM_LIST.X, 3.5f,iTween.PARAM_LIST.Y, 3.5f, iTween.PARAM_LIST.TIME, 1.5f,iTween.PARAM_LIST.DELAY,0.25f,iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutExpo));
			iTween.RotateAdd(newRecordMark,iTween.Hash(iTween.PARAM_LIST.Z,-3600.0f,iTween.PARAM_LIST.TIME,1.5f,iTween.PARAM_LIST.DELAY,0.25f));
			iTween.ColorFrom(newRecordMark,iTween.Hash(iTween.PARAM_LIST.COLOR,new Color(1.0f,1.0f,1.0f,0f),iTween.PARAM_LIST.TIME,1.5f,iTween.PARAM_LIST.DELAY,0.25f,iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutExpo));

			StartCoroutine(_PlayNewRecordEffect());
		}

		//表示きちんとする
		resultEffect[isNewRecord ? 1 : 0].SetActive (true);
		// The score gets "±" for zero, otherwise "+" or "-" before its absolute value, so -3 shows
		// as "-3" and 0 as "±0".
		scoreText.text = (_score == 0 ? "±" : (_score > 0 ? "+" : "-")) + Mathf.Abs(_score);
        // The anchor shifts by the digit count minus 20, so a two-digit score moves it -18.
        scoreAnchor.AddLocalPositionX(Mathf.Abs(_score).ToString().Length - 10.0f - 10.0f);
        bestScoreText.text = "(ベストスコア" + (_score == 0 ? string.Empty : (_score > 0 ? "+" : "-")) + Mathf.Abs(_score) + ")";
		// Both the shown and the target points start at the same value, so Update does not count
		// up at first.
		getPointText.text = "獲得ポイント " + (getPointNow = getPoint = _getPoint) + "pt";
	}

	IEnumerator _PlayNewRecordEffect()
	{
		// The record effect appears 1.25 s after this starts, while the mark's 1.75 s animation is
		// still running.
		yield return new WaitForSeconds(1.25f);
		newRecordEffect.SetActive(true);
	}

	//ゲットポイント更新
	public void UpdateGetPoint(int _getPoint)
	{
		getPoint = _getPoint;
	}

	void Update()
	{
		//ポイントの値が異なっていたら
		if(getPointNow != getPoint)
		{
			if(getPointNow > getPoint)
			{
				//数を増やして変更
				getPointNow += (int)Mathf.Min(-1.0f, (getPoint - getPointNow) * 2.0f * Time.deltaTime);

				//オーバーされていたら割る
				if(getPointNow < getPoint)
				{
					getPointNow = getPoint;
				}
			}else
			{
				//数を増やして変更
				getPointNow += (int)Mathf.Max(1.0f, (getPoint - getPointNow) * 2.0f * Time.deltaTime);

				//オーバーされていたら割る
				if(getPointNow > getPoint)
				{
					getPointNow = getPoint;
				}
			}
			//テキスト変更
			getPointText.text = "獲得ポイント " + getPointNow + "pt";
		}
	}

	public void ClickVideoAdButton()
	{
		// Does nothing until SetIsButtonActive(true) has been called, or once a video has already
		// doubled the points.
		if (!isButtonActive || isVideoAdPointUp) { return; }

        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.FINAL_HOLE_END);
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
		AdManager.Instance.PlayVideoAds(VideoAdCallBack, false);
	}

	public void VideoAdCallBack(bool _success)
	{
		// A successful video sets the flag that blocks any further clicks.
		isVideoAdPointUp = _success;
		//終わった時
		if (_success)
		{
			//提示済み
			videoAdButton.Color = Color.grey;
			//イフェクト再生
			videoAdPointUpEffect.Play();
			//ポイントを足す
			GameSaveData.AddHavePoint(getPoint, true);
			//SEを再生
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.POINT_GET, false, 0f, 0.5f);
			//ポイント２倍
			getPoint *= 2;
		}
		//BGMを流す
		if(SingletonCustom<AudioManager>.Instance.IsSound())
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.RESULT, true, 0f, GameDataParams.BGM_VOLUME);
	}

	public Transform GetScoreBoardAnchor()
	{
		return scoreBoardAnchor;
	}

	public void SetIsButtonActive(bool _flg)
	{
		isButtonActive = _flg;
	}


	public Transform GetFrameAnchor()
	{
		return frameAnchor;
	}
}
