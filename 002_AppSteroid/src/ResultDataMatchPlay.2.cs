/*
 * Builds and toggles the final match-play result panel. The first SetResultData call stacks one
 * ResultRankingData row per member under a shared CommonFrame, fills rows for the winning side and
 * turns on a win or lose effect. ShowResultData switches that frame between the ranking view and
 * the stroke score board. It resizes the frame each time and moves whichever of the two buttons is
 * visible. isCreateRanking and isCreateScoreBoard make each layout step run only once.
 */
using UnityEngine;

public class ResultDataMatchPlay : MonoBehaviour {

	/// <summary>
	/// Spacing unit for frame padding and button placement; twice this value, 200, is taken off the
	/// frame height before centring.
	/// </summary>
	float CHANGE_BTN_OFFSET = 100f;

	[SerializeField] [Header("順位データ")]
	ResultRankingData resultRankingDataPref;
	ResultRankingData[] resultRankingData;

	[SerializeField] [Header("スコア表アンカー")]
	Transform scoreBoardAnchor;

	bool isCreateRanking;
	bool isCreateScoreBoard;

	[SerializeField] [Header("フレームアンカー")]
	Transform[] frameAnchor;

	[SerializeField] [Header("フレーム")]
	CommonFrame commonFrame;

	[SerializeField] [Header("スコア表ボタン")]
	GameObject lookScoreButton;
	
	[SerializeField] [Header("戻る")]
	GameObject returnButton;

	bool isPlayerWin;

	[SerializeField] [Header("リザルトエフェクト")]
	GameObject[] resultEffect;

	public void SetResultData(int _winCnt) {
		if (!isCreateRanking) {
			// The array exists before ShowResultData runs, so on the first call its elements are
			// still null, which is why ShowResultData checks each entry.
			resultRankingData = new ResultRankingData[GameSaveData.GetMemberNum()];
		}

		ShowResultData(true);

		if (!isCreateRanking) {
			// 表示管理_枠
			CalcManager.mCalcVector3 = commonFrame.transform.position;
			// Start below the frame's top area: a 2-member frame of height 515 moves y down by
			// (515 - 200) * 0.5 + 50 = 207.5 from the frame centre.
			CalcManager.mCalcVector3.y -= (commonFrame.FrameSize().y - CHANGE_BTN_OFFSET * 2f) * 0.5f + 50f;
			
			// 勝負登場順
			CalcManager.mCalcFloat = (resultRankingDataPref.GetHeight() + resultRankingDataPref.GetHeight() * 0.5f) * (resultRankingData.Length - 1);
			CalcManager.mCalcVector3.y += CalcManager.mCalcFloat * 0.5f;

			for (int i = 0; i < resultRankingData.Length; i++) {
				resultRankingData[i] = Instantiate(resultRankingDataPref, CalcManager.mCalcVector3, Quaternion.identity) as ResultRankingData;
				resultRankingData[i].transform.parent = transform;
				CalcManager.mCalcVector3.y -= resultRankingDataPref.GetHeight() + resultRankingDataPref.GetHeight() * 0.5f;
			}
			
			// Winning at least as many holes as were selected counts as a player win and selects
			// effect 1 below.
			if (_winCnt >= GameSaveData.GetSelectHoleNum()) {
				isPlayerWin = true;
			}
			
			int resultViewNo = 0;
			int winnerNo = -1;
			// A positive win count lists the members ranked 1, otherwise those ranked 2; matching
			// members fill rows in member order and each gets winnerNo as its rank and _winCnt as
			// its score.
			if (_winCnt > 0) {
				winnerNo = 0;
			} else {
				winnerNo = 1;
			}
			for (int j = 0; j < resultRankingData.Length; j++) {
				if (GameSaveData.GetBattleRanking(j) == winnerNo + 1) {
					resultRankingData[resultViewNo].SetRankingData(winnerNo, j, _winCnt);
					resultViewNo++;
				}
			}
			
			isCreateRanking = true;
			
			if (isPlayerWin) {
				resultEffect[1].gameObject.SetActive(true);
			} else {
				resultEffect[0].gameObject.SetActive(true);
			}
		}
	}

	public Transform GetScoreBoardAnchor() {
		return scoreBoardAnchor;
	}

	/// <summary>
	/// The default index is member count minus 2, so 2 members use anchor 0 and 4 members use
	/// anchor 2.
	/// </summary>
	public Transform GetFrameAnchor(int _no = -1) {
		if (_no < 0) {
			_no = GameSaveData.GetMemberNum() - 2;
		}

		return frameAnchor[_no];
	}

	public void ClickLookScoreButton(bool _show) {
		ShowResultData(_show);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	void ShowResultData(bool _showRanking) {
		lookScoreButton.SetActive(_showRanking);
		returnButton.SetActive(!_showRanking);

		// The frame snaps back to the anchor for the member count before resizing, so repeated
		// toggles start from the same point.
		commonFrame.transform.position = frameAnchor[GameSaveData.GetMemberNum() - 2].position;
		if (_showRanking) {  // 順位表情報を表示する時
			// Only 2, 3 or 4 members set a height; any other count keeps the previous frame size.
			switch (GameSaveData.GetMemberNum()) {
			case 2:
				commonFrame.SetFrameSize(-1f, 515f);
				break;
			case 3:
				commonFrame.SetFrameSize(-1f, 640f);
				break;
			case 4:
				commonFrame.SetFrameSize(-1f, 765.5f);
				break;
			}

			GetScoreBoardAnchor().gameObject.SetActive(false);
		} else {
		
			if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE) && !isCreateScoreBoard) {
				SingletonCustom<GUIManager>.Instance.ShowScoreBoard(ScoreBoardManager.ShowLocation.RESULT, true);
			}
			// In the score board view the frame is the board area height plus 300 for the button
			// strip.
			commonFrame.SetFrameSize(-1f, SingletonCustom<GUIManager>.Instance.GetScoreBoardAreaHeigh() + CHANGE_BTN_OFFSET * 3f);

			// The board is placed once, (frameHeight - 200) * 0.5 + 80 below the frame centre, at
			// the anchor's depth.
			if (!isCreateScoreBoard) {
				CalcManager.mCalcVector3 = commonFrame.transform.position;
				CalcManager.mCalcVector3.z = GetScoreBoardAnchor().position.z;
				CalcManager.mCalcVector3.y -= (commonFrame.FrameSize().y - CHANGE_BTN_OFFSET * 2f) * 0.5f + CHANGE_BTN_OFFSET * 0.8f;
				SingletonCustom<GUIManager>.Instance.SetScoreBoardPos(CalcManager.mCalcVector3);
			}
			isCreateScoreBoard = true;

		}

		if (resultRankingData != null) {
			for (int i = 0; i < resultRankingData.Length; i++) {
				if (resultRankingData[i] != null) {
					resultRankingData[i].gameObject.SetActive(_showRanking);
				}
			}
		}
		
		if (_showRanking) {
			// The visible button goes one frame height minus 100 below the frame centre; a frame
			// at y 0 with height 515 puts it at -415.
			lookScoreButton.transform.SetPositionY(commonFrame.transform.position.y - commonFrame.FrameSize().y + CHANGE_BTN_OFFSET);
		} else {
			returnButton.transform.SetPositionY(commonFrame.transform.position.y - commonFrame.FrameSize().y + CHANGE_BTN_OFFSET);
		}
	}
}
