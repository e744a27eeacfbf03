/*
 * Builds and toggles the final stroke-play result panel. The first SetResultData call stacks one
 * ResultRankingData row per member and fills the rows in rank order with each member's round
 * total. It then turns on a win or non-win effect. ShowResultData swaps the shared frame between
 * that ranking and the score board, and shows or hides the board through GUIManager on every
 * toggle. debugPos keeps two layout points that OnDrawGizmos draws in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultDataStrokePlay : MonoBehaviour {

	float CHANGE_BTN_OFFSET = 100f;

	/// <summary>
	/// Filled only during the first SetResultData call, with the frame reference point and the
	/// first row position, each drawn as a red sphere of radius 25.
	/// </summary>
	List<Vector3> debugPos = new List<Vector3>();

	[SerializeField] [Header("順位データ")]
	ResultRankingData resultRankingDataPref;
	ResultRankingData[] resultRankingData;

	bool isCreateRanking;

	[SerializeField] [Header("スコア表アンカー")]
	Transform scoreBoardAnchor;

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

	public void SetResultData() {
		ShowResultData(true);
		
		if (!isCreateRanking) {
			// Created after ShowResultData(true), so that first call finds the array null and
			// skips the row-visibility loop.
			resultRankingData = new ResultRankingData[GameSaveData.GetMemberNum()];

			// 表示管理_枠
			CalcManager.mCalcVector3 = commonFrame.transform.position;
			CalcManager.mCalcVector3.y -= (commonFrame.FrameSize().y - CHANGE_BTN_OFFSET * 2f) * 0.5f + 50f;
			debugPos.Add(CalcManager.mCalcVector3);

			// 勝負登場順
			CalcManager.mCalcFloat = (resultRankingDataPref.GetHeight() + resultRankingDataPref.GetHeight() * 0.5f) * (resultRankingData.Length - 1);
			CalcManager.mCalcVector3.y += CalcManager.mCalcFloat * 0.5f;
			debugPos.Add(CalcManager.mCalcVector3);

			for (int i = 0; i < resultRankingData.Length; i++) {
				resultRankingData[i] = Instantiate(resultRankingDataPref, CalcManager.mCalcVector3, Quaternion.identity) as ResultRankingData;
				resultRankingData[i].transform.parent = transform;
				CalcManager.mCalcVector3.y -= resultRankingDataPref.GetHeight() + resultRankingDataPref.GetHeight() * 0.5f;
			}

			int resultViewNo = 0;
			// For each 0-based rank j, members k are scanned in order. Each member matches at most
			// one rank, so rows fill in rank order and resultViewNo never passes the array length.
			// Tied members share a rank and appear in member order.
			for (int j = 0; j < resultRankingData.Length; j++) {
				for (int k = 0; k < resultRankingData.Length; k++) {

					if (GameSaveData.GetBattleRanking(k) == j + 1) {

						if (j == 0) {
							// The top-ranked member counts as a player win when its index is below
							// GetPlayerNum(false).
							if (k < GameSaveData.GetPlayerNum(false)) {
								isPlayerWin = true;
							}
						}

						// The score is member k's total from the start hole through the current
						// play hole.
						resultRankingData[resultViewNo].SetRankingData(j, k, GameSaveData.GetPlayScoreTotal(GameSaveData.GetStartHoleNo(), GameSaveData.GetPlayHoleNo(), k));
						resultViewNo++;
					}
				}
			}

			isCreateRanking = true;

			// A drawn ranking shows effect 0 even when a player placed first.
			if (isPlayerWin && !GameSaveData.IsDrawBattleRanking()) {
				Debug.Log("引き分けではなく、プレイヤー側の勝利");
				resultEffect[1].gameObject.SetActive(true);
			} else {
				resultEffect[0].gameObject.SetActive(true);
			}
		}
	}

	public Transform GetScoreBoardAnchor(int _no = -1) {
		return scoreBoardAnchor;
	}
	
	public Transform GetFrameAnchor(int _no = -1) {
		if (_no < 0) {
			_no = GameSaveData.GetMemberNum() - 2;
		}
		
		return frameAnchor[_no];
	}
	
	void ShowResultData(bool _showRanking) {
		lookScoreButton.SetActive(_showRanking);
		returnButton.SetActive(!_showRanking);
		
		commonFrame.transform.position = frameAnchor[GameSaveData.GetMemberNum() - 2].position;
		if (_showRanking) {  // 順位表情報を表示する時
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
		} else {
			
			// 重い処理なのでリザルト表示時のみスコア表を生成
			if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE) && !isCreateScoreBoard) {
				SingletonCustom<GUIManager>.Instance.ShowScoreBoard(ScoreBoardManager.ShowLocation.RESULT, true);
			}
			commonFrame.SetFrameSize(-1f, SingletonCustom<GUIManager>.Instance.GetScoreBoardAreaHeigh() + CHANGE_BTN_OFFSET * 3f);
			
			if (!isCreateScoreBoard) {
				CalcManager.mCalcVector3 = commonFrame.transform.position;
				CalcManager.mCalcVector3.z = GetScoreBoardAnchor().position.z;
				CalcManager.mCalcVector3.y -= (commonFrame.FrameSize().y - CHANGE_BTN_OFFSET * 2f) * 0.5f + CHANGE_BTN_OFFSET * 0.8f;
				SingletonCustom<GUIManager>.Instance.SetScoreBoardPos(CalcManager.mCalcVector3);
			}
			isCreateScoreBoard = true;
		}
		
		// Unlike match play, the board is shown or hidden on every toggle, not only when it is
		// first created.
		SingletonCustom<GUIManager>.Instance.ShowScoreBoard(!_showRanking);
		
		if (resultRankingData != null) {
			for (int i = 0; i < resultRankingData.Length; i++) {
				resultRankingData[i].gameObject.SetActive(_showRanking);
			}
		}
		
		if (_showRanking) {
			// The visible button goes one frame height minus 100 below the frame centre.
			lookScoreButton.transform.SetPositionY(commonFrame.transform.position.y - commonFrame.FrameSize().y + CHANGE_BTN_OFFSET);
		} else {
			returnButton.transform.SetPositionY(commonFrame.transform.position.y - commonFrame.FrameSize().y + CHANGE_BTN_OFFSET);
		}
	}
	
	public void ClickLookScoreButton(bool _show) {
		ShowResultData(_show);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		for (int i = 0; i < debugPos.Count; i++) {
			Gizmos.DrawSphere(debugPos[i], 25f);
		}
	}
}
