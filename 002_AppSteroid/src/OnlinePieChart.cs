using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pie chart of one ranking category: piece i is a radial-filled image showing rank i's share of
/// the total, turned to start where piece i-1 ends (clockwise from the top).
/// </summary>
public class OnlinePieChart : MonoBehaviour
{
    // 変数 ------------------------------
	// Inspectorで設定
    [SerializeField] private Image[] pieces;

    /// <summary>
    /// rank holds the value of each piece, rankAll their total. A total of 0 draws nothing.
    /// </summary>
    public void Init(float[] rank, int rankAll)
    {
        float start = 0f;
        for (int i = 0; i < pieces.Length; i++)
        {
            float share = (rankAll > 0 && i < rank.Length) ? rank[i] / rankAll : 0f;
            pieces[i].fillAmount = share;
            pieces[i].transform.localEulerAngles = new Vector3(0, 0, -360f * start);
            start += share;
        }
    }

    public void Delete()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].fillAmount = 0f;
        }
    }
}
