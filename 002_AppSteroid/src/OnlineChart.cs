/*
 * Fills a row of ranking entries and a pie chart from one category of an online profile ranking,
 * then slides the rows into place. Show picks the address, club or subject arrays by kind twice:
 * once in SetRankingData to label each row, and again to build the chart values. Delete clears the
 * chart and moves the rows back to x = 700, where the next Show starts its slide-in.
 */
using UnityEngine;

public class OnlineChart : MonoBehaviour
{
    
    // 変数 ------------------------------
	// Inspectorで設定
    [SerializeField] private OnlineRanking onlineRanking;
    public CHART_TYPE ChartType;

    //ランキングリスト
    [SerializeField] private OnlineRankingData[] rankList;

    //PieChart
    [SerializeField] private OnlinePieChart pieChart;

    // 列挙型、定数 宣言 ------------------------

    public enum CHART_TYPE
    {
        ADDRESS,       //住所
        CLUB,       //部活
        SUBJECT,    //科目
    }

    public void Delete()
    {
        pieChart.Delete();
        
        for (int i = 0; i < rankList.Length; i++)
        {
            // x = 700 is the same start position Show uses, so after Delete the rows sit where the
            // next slide-in begins.
            rankList[i].gameObject.transform.localPosition = new Vector3(700,rankList[i].gameObject.transform.localPosition.y,rankList[i].gameObject.transform.localPosition.z);
        }
    }

    public void Show(NiftyNetwork.RANKING_KIND kind, NiftyNetwork.ReturnData.ProfileRanking ranking)
    {
        SetRankingData(kind,ranking);

        // Address data is the default, and any kind outside the three cases keeps it.
        NiftyNetwork.ProfileData[] addressRankArray = ranking.addressRankArray;
        int addressRankAll = ranking.addressRankAll;

        switch (kind)
        {
            case NiftyNetwork.RANKING_KIND.ADDRESS:
                    addressRankArray = ranking.addressRankArray;
                    addressRankAll = ranking.addressRankAll;
                break;
            case NiftyNetwork.RANKING_KIND.CLUB:
                    addressRankArray = ranking.clubRankArray;
                    addressRankAll = ranking.clubRankAll;
                break;
            case NiftyNetwork.RANKING_KIND.SUBJECT:
                    addressRankArray = ranking.subjectRankArray;
                    addressRankAll = ranking.subjectRankAll;
                break;
        }

        // There are six slots but only the first five are filled, so the sixth stays 0, and the
        // chosen array must hold at least five entries. Each count and the total are both
        // multiplied by 100, which keeps their ratio: a count of 3 out of 12 becomes 300 out of
        // 1200.
        float[] _addressRank = new float[6];

        for (int i = 0; i < 5; i++)
        {
            _addressRank[i] = addressRankArray[i].count * 100f;
        }

        int _addressRankAll = addressRankAll * 100;

        pieChart.Init(_addressRank, _addressRankAll);

        for (int i = 0; i < rankList.Length; i++)
        {
            rankList[i].gameObject.transform.localPosition = new Vector3(700,rankList[i].gameObject.transform.localPosition.y,rankList[i].gameObject.transform.localPosition.z);

            // The rows start one after another: row 0 moves at 0.5 s, row 1 at 0.65 s and row 3 at
            // 0.95 s, and each takes 0.3 s to reach local x = 0.
            float _time = i*0.15f + 0.5f;

            iTween.MoveTo(rankList[i].gameObject, iTween.Hash("x",0, "time",0.3f, "islocal",true, "delay",_time , "easetype",iTween.EaseType.easeOutQuad));
        }
    }

    private void SetRankingData(NiftyNetwork.RANKING_KIND kind, NiftyNetwork.ReturnData.ProfileRanking ranking)
    {
        NiftyNetwork.ProfileData[] addressRankArray = ranking.addressRankArray;

        switch (kind)
        {
            case NiftyNetwork.RANKING_KIND.ADDRESS:
                    addressRankArray = ranking.addressRankArray;
                break;
            case NiftyNetwork.RANKING_KIND.CLUB:
                    addressRankArray = ranking.clubRankArray;
                break;
            case NiftyNetwork.RANKING_KIND.SUBJECT:
                    addressRankArray = ranking.subjectRankArray;
                break;
        }

        // Each row i needs an entry i in the chosen array and in onlineRanking.RankingColor; the
        // rank-change marker is always EQUAL here.
        for (int i = 0; i < rankList.Length; i++)
        {
            OnlineRankingData.RANK_TYPE changeRank = OnlineRankingData.RANK_TYPE.EQUAL;
            
            rankList[i].SetData(i , addressRankArray[i].index, onlineRanking.RankingColor[i],changeRank);
        }

    }


}
