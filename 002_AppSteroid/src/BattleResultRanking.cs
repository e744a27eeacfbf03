/*
 * Shows the battle result: finishing places beside each player's name, or a DRAW image in place of
 * the places when the saved battle ranking is a draw. Start picks which of the two layouts to use.
 * Either layout hides the name slots past the saved member count. It then measures the shown text
 * meshes and shifts rankingShowAnchor so the row sits centred. CalcManager.mCalcVector3 holds the
 * measured values, so its contents change each time either method runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResultRanking : MonoBehaviour {

	[Header("プレイヤー")]
	[SerializeField]
	TextMesh[]					                        playerText = null;			//プレイヤー
	[Header("順位")]
	[SerializeField]
	TextMesh[]				                        rankingText;				//順位
	[Header("DRAW画像")]
	[SerializeField]
	GameObject			                                drawTex;                    //DRAW画像
	[Header("順位表示アンカー")]
	[SerializeField]
	Transform							                rankingShowAnchor;			//順位表示アンカー
	[Header("DRAW表示アンカー")]
	[SerializeField]
	Transform							                drawShowAnchor;				//DRAW表示アンカー
	private bool				                        isDraw = true;				//ドロー
	private int					                        scoreTemp = -999;			//前回のスコア

    //テスト
    List<Vector3> testPos = new List<Vector3>();

	void Start()
	{
		//ドローか
		if(GameSaveData.IsDrawBattleRanking())
		{
			ShowDraw();
			return;
		}
			
		ShowRanking();
	}

	public void ShowRanking()
	{
		//テスト表示
		for(int i = 0; i < playerText.Length; i++)
		{
			// Slots from the member count onward are hidden. The last index used below is member
			// count minus one, so at least one member is needed.
			if(i >= GameSaveData.GetMemberNum())
				playerText[i].gameObject.SetActive (false);
			else
				rankingText[i].text = GameSaveData.GetBattleRanking(i) + "位";
		}

		//長さを調べる
        CalcManager.mCalcVector3.x = rankingText[GameSaveData.GetMemberNum() - 1].transform.position.x - playerText[0].transform.position.x + (playerText[0].GetComponent<MeshRenderer>().bounds.size.x +
            rankingText[GameSaveData.GetMemberNum() - 1].GetComponent<MeshRenderer>().bounds.size.x) * 0.5f;

        // The width just computed runs from the left edge of the first name to the right edge of
        // the last place text. It is the centre gap plus half of each mesh's width. For example, a
        // gap of 300 with widths 100 and 60 gives 300 + 80 = 380.
        Vector3 anchorPos = rankingShowAnchor.position;
        // The anchor position before and after adding that width is recorded for OnDrawGizmos to
        // mark.
        testPos.Add(anchorPos);
        anchorPos.x = anchorPos.x + CalcManager.mCalcVector3.x;
        testPos.Add(anchorPos);

        // Moving the anchor left by half the width centres the row on its parent. A width of 380
        // gives a local x of -190.
        rankingShowAnchor.SetLocalPositionX(-CalcManager.mCalcVector3.x * 0.5f); 
	}

	public void ShowDraw()
	{
        CalcManager.mCalcVector3.x = playerText[0].GetComponent<MeshRenderer>().bounds.size.x;
		for(int i = 0; i < playerText.Length; i++)
		{
			
			if(i < GameSaveData.GetMemberNum()){
                // Names are spaced 1.5 times the first name's width apart, counting from the first
                // name's local x. With a width of 100 they sit at +0, +150 and +300.
                playerText[i].transform.SetLocalPositionX(playerText[0].transform.localPosition.x + CalcManager.mCalcVector3.x * 1.5f * i);
				rankingText[i].gameObject.SetActive (false);
			}
			else
				playerText[i].gameObject.SetActive (false);
		}

        CalcManager.mCalcVector3.y = playerText[GameSaveData.GetMemberNum() - 1].GetComponent<MeshRenderer>().bounds.size.x;
        // These are world positions read after the respacing, so z is the distance between the
        // first and last shown names.
        CalcManager.mCalcVector3.z = playerText[GameSaveData.GetMemberNum() - 1].transform.position.x - playerText[0].transform.position.x;
        // Half that distance is subtracted from drawShowAnchor's x, so the names centre on the
        // DRAW anchor.
        rankingShowAnchor.SetLocalPositionX(drawShowAnchor.localPosition.x - CalcManager.mCalcVector3.z * 0.5f);

        drawTex.SetActive (true);
	}

    void OnDrawGizmos()
    {
        // In the editor, red spheres of radius 20 mark the positions recorded by ShowRanking.
        Gizmos.color = Color.red;
        for (int i = 0; i < testPos.Count; ++i)
            Gizmos.DrawSphere(testPos[i], 20.0f);
    }
}
