/*
 * Fills one result-table row with a 1-based rank, a per-player name sprite and a signed score, and
 * returns the sprite height that the panels use as their row-spacing unit.
 */
using UnityEngine;

public class ResultRankingData : MonoBehaviour {

	[SerializeField] [Header("順位")]
	TextMesh rankingText;

	[SerializeField] [Header("プレイヤー")]
	tk2dSpriteController playerNo;

	[SerializeField] [Header("スコア")]
	TextMesh scoreText;

	public void SetRankingData(int _ranking, int _playerNo, int _score) {
		rankingText.text = (_ranking + 1).ToString() + "位";
		playerNo.TextureName = "text_win_" + GameDataParams.GetPlayerRelaTexName(_playerNo);
		scoreText.text = GameDataParams.ConverScoreSigned(_score);
	}

	public float GetHeight() {
		return playerNo.GetSize().y;
	}
}
