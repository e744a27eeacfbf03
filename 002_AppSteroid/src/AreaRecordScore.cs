/*
 * Shows the best score for the selected area each time the object is enabled, with a short intro
 * animation. OnEnable reads the saved record and writes either the signed score text or a
 * placeholder. It then slides the whole group in from the left while fading the score, its labels
 * and its backing from transparent to opaque. Every tween waits 0.5 s and runs for 0.3 s, so all
 * the parts arrive together.
 */
using UnityEngine;

public class AreaRecordScore : MonoBehaviour
{


    [SerializeField, Header("エリアベストスコア文字")]
    private TextMesh[] areaRecordScoreText;

    [SerializeField, Header("エリアベストスコア")]
    private TextMesh areaRecordScore;

    [SerializeField, Header("エリアベストスコア下地")]
    private tk2dSlicedController areaRecordScoreBack;
    
    private Vector3 areaRecordScoreDefPos;

    private Color colorTemp = new Color();
    
    // Use this for initialization
    void Awake()
    {
        // Captured once, so each slide-in ends at the editor position even if the object is
        // re-enabled while an earlier slide is still moving.
        areaRecordScoreDefPos = this.transform.localPosition;
    }


    void OnEnable()
    {
        iTween.Stop(this.gameObject);

        CalcManager.mCalcInt = GameSaveData.GetAreaRecordScore(GameSaveData.GetSelectAreaNo());

        // NOT_PLAY_SCORE marks an area with no recorded play, which is shown as dashes instead of
        // a number.
        if (CalcManager.mCalcInt != GameSaveData.NOT_PLAY_SCORE) {
            areaRecordScore.text = GameDataParams.ConverScoreSigned(CalcManager.mCalcInt);
        } else {
            areaRecordScore.text = "---";
        }
        
        float time = 0.3f;

        iTween.Stop(this.gameObject);
	    // Starts 150 units left of the rest position; the tween below moves it back linearly.
	    this.gameObject.transform.SetLocalPositionX(areaRecordScoreDefPos.x - 150f);
        iTween.MoveTo(this.gameObject, iTween.Hash(iTween.PARAM_LIST.X, areaRecordScoreDefPos.x,
                                                    iTween.PARAM_LIST.TIME, time,
                                                    iTween.PARAM_LIST.IS_LOCAL, true,
                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                                                    iTween.PARAM_LIST.DELAY, 0.5f));

        iTween.Stop(areaRecordScore.gameObject);
        // Each fade copies the current color, forces its alpha to 0 now and targets the same color
        // at alpha 1, so only transparency animates. Stopping the object's tweens first keeps an
        // older fade from overriding these start values.
        colorTemp = areaRecordScore.color;
        colorTemp.a = 0f;
        areaRecordScore.color = colorTemp;
        colorTemp.a = 1f;
        iTween.ColorTo(areaRecordScore.gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, colorTemp,
                                                    iTween.PARAM_LIST.TIME, time,
                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                                                    iTween.PARAM_LIST.DELAY, 0.5f));

        for(int i = 0; i < areaRecordScoreText.Length; i++)
        {
            iTween.Stop(areaRecordScoreText[i].gameObject);
            colorTemp = areaRecordScoreText[i].color;
            colorTemp.a = 0f;
            areaRecordScoreText[i].color = colorTemp;
            colorTemp.a = 1f;
            iTween.ColorTo(areaRecordScoreText[i].gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, colorTemp,
                                                        iTween.PARAM_LIST.TIME, time,
                                                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                                                        iTween.PARAM_LIST.DELAY, 0.5f));

        }

        iTween.Stop(areaRecordScoreBack.gameObject);
        colorTemp = areaRecordScoreBack.Color;
        areaRecordScoreBack.ColorA = 0f;
        colorTemp.a = 1f;
        iTween.ColorTo(areaRecordScoreBack.gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, colorTemp,
                                                        iTween.PARAM_LIST.TIME, time,
                                                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                                                        iTween.PARAM_LIST.DELAY, 0.5f));
    }
}
