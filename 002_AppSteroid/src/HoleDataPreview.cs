/*
 * Fills a hole's number, par, length and best-score text meshes, then lays out the best-score
 * label and value as a pair around an anchor. Show redraws only when the hole differs from the
 * last one shown, unless _init forces it.
 */
using UnityEngine;

/// <summary>
/// ホールデータを表示する
/// </summary>
public class HoleDataPreview : MonoBehaviour {

	[SerializeField][Header("ホール番号")]
	private TextMesh holeNo;	//ホール番号

	[SerializeField][Header("パー数")]
	private TextMesh parNum;	//パー数

	[SerializeField][Header("全長")]
	private TextMesh courseLength;//全長

	[SerializeField][Header("ベストスコア(文字)")]
	private TextMesh bestScore;

	[SerializeField][Header("ベストスコア(数値)")]
	private TextMesh bestScoreValue;

	private float bestScoreWidth;
	private float bestScoreValueWidth;

	[SerializeField][Header("ベストスコアアンカー")]
	private Transform bestScoreAnchor;
	private Vector3 bestScoreAnchorPosDef;

	private Vector3 vec3Temp;

	/// <summary>
	/// Last hole drawn; starting at -1 makes the first Show call always draw.
	/// </summary>
	private int shotNo = -1;
	private int intTemp;

	public void Show(int _holeNo, bool _init = false) {
		if (shotNo != _holeNo || _init) {
			shotNo = _holeNo;

			holeNo.text   = (_holeNo + 1).ToString();	//ホール番号
			parNum.text   = GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(), _holeNo).ToString();	//パー数

			courseLength.text = SingletonCustom<CourseData>.Instance.GetCourseLength(GameSaveData.GetSelectAreaNo(), _holeNo) + "cm";//全長

			intTemp = GameSaveData.GetRecordScore(GameSaveData.GetSelectAreaNo(),_holeNo);
			// NOT_PLAY_SCORE marks a hole with no record, which shows an empty label and "---".
			if(intTemp != GameSaveData.NOT_PLAY_SCORE) {
				GameDataParams.GetCupInName(bestScore, GameSaveData.GetRecordScore(GameSaveData.GetSelectAreaNo(),_holeNo), int.Parse (parNum.text));

				// Sign formatting: 0 gives "（±0）", 3 gives "（+3）", and -2 gives "（-2）" because a
				// negative int already prints its own minus.
				if(intTemp == 0) {
					bestScoreValue.text = "（±" + intTemp + "）";
				} else if(intTemp > 0) {
					bestScoreValue.text = "（+" + intTemp + "）";
				} else {
					bestScoreValue.text = "（" + intTemp + "）";
				}
			} else {
				bestScore.text = string.Empty;
				bestScoreValue.text = "---";
			}
			// The anchor's default position is captured once; a zero vector counts as not yet
			// captured.
			if (bestScoreAnchorPosDef == Vector3.zero) {
				bestScoreAnchorPosDef = bestScoreAnchor.transform.localPosition;
			}
			bestScoreWidth = bestScore.GetComponent<Renderer>().bounds.size.x;
			bestScoreValueWidth = bestScoreValue.GetComponent<Renderer>().bounds.size.x;
			vec3Temp = bestScoreAnchorPosDef;
			// The anchor moves left by half the combined width. For example, a label 2 wide and a
			// value 1 wide shift it 1.5 left of its default.
			vec3Temp.x -= (bestScoreWidth + bestScoreValueWidth) * 0.5f;
			bestScoreAnchor.transform.localPosition = vec3Temp;
			vec3Temp = bestScore.transform.localPosition;
			// The value is placed right after the label by offsetting it by the label's width.
			vec3Temp.x += bestScoreWidth;
			bestScoreValue.transform.localPosition = vec3Temp;
		}
	}
}
