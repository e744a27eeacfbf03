/*
 * Shows the point result of the mini game. Open drops the result panel in, adds the points to the
 * saved total, and picks sound, effects and a caddie face from the exact score. Enabling the
 * object registers a layer-close callback that acts like the title button, and the title, Twitter
 * and LINE buttons each do nothing unless IsActive holds. The share texts read getPointNum set by
 * Open, so Open has to run before any share click.
 */
using UnityEngine;

public partial class Pleasure_ResultManager : MonoBehaviour 
{
    [SerializeField]
    [Header("所持ポイント表示")]
    HavePointDisplay havePointDisplay;

    //! 獲得ポイント加算
    [SerializeField]
    [Header("獲得ポイント")]
    private TextMesh getPoint;
    /// <summary>
    /// Points from the last Open call, used in the share texts.
    /// </summary>
    private int getPointNum;

    [SerializeField]
    private GameObject resultObj;

    [SerializeField]
    private GameObject confettiEffectObj;
    [SerializeField]
    private GameObject badEffectObj;

    [SerializeField]
    private ParticleSystem shineEffect;


    [SerializeField]
    Transform caddieAnchor;

    private void OnEnable()
    {
        OpenLayer();
    }

    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        // Closing the layer goes through the same IsActive-guarded path as pressing the title
        // button.
        ClickTitleButton();
    }

    private void OpenLayer()
    {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    public void Open(int _getPoint)
    {
        ShowResultObj();

        SingletonCustom<CaddieManager>.Instance.SetRandomChara();
        getPoint.text = _getPoint.ToString() + "Pt";
        // Adds the points to the saved total before HavePointUpdate refreshes the display at the
        // end.
        GameSaveData.AddHavePoint(_getPoint,true);
        getPointNum = _getPoint;

        // Branches on exact values only. 300 adds confetti, shine and one to both 300-point
        // achievement counters; 100 adds shine; 50 plays applause; 0 shows the bad effect object.
        // Each of these four shows the caddie with its own face, while any other score only plays
        // applause.
        switch (_getPoint)
        {
            case 300:
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHEER);
                confettiEffectObj.SetActive(true);
                shineEffect.gameObject.SetActive(true);
                OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_10, 1);
                OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_20, 1);
                SingletonCustom<CaddieManager>.Instance.Show(GameSaveData.GetCaddieSelectNo(), caddieAnchor.position,
                   CaddieManager.FaceType.SP_0, 0.7f, true, 0.5f);
                break;

            case 100:
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHEER);
                shineEffect.gameObject.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(GameSaveData.GetCaddieSelectNo(), caddieAnchor.position,
                  CaddieManager.FaceType.SP_2, 0.7f, true, 0.5f);
                break;

            case 50:
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.APPLAUSE);
                SingletonCustom<CaddieManager>.Instance.Show(GameSaveData.GetCaddieSelectNo(), caddieAnchor.position,
                   CaddieManager.FaceType.SP_3, 0.7f, true, 0.5f);
                break;

            case 0:
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.DISCOURAGEMENT);
                badEffectObj.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(GameSaveData.GetCaddieSelectNo(), caddieAnchor.position,
                   CaddieManager.FaceType.SP_5, 0.7f, true, 0.5f);
                break;

            default:
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.APPLAUSE);
                break;
        }
        //! 所持ポイントの更新
        HavePointUpdate();
    }

    void ShowResultObj()
    {
        //　とりあえず	位置、回転のみのアニメーション
        float posY = resultObj.transform.localPosition.y;
        // The panel is pushed 1000 units up and tweened back to its stored local y over 1 s with a
        // bouncing ease, while a 5-degree Z rotation punch starts after 0.35 s.
        resultObj.transform.AddLocalPositionY(1000);
        iTween.MoveTo(resultObj, iTween.Hash("y", posY,
            "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
        iTween.PunchRotation(resultObj, iTween.Hash("z", 5f, "time", 1f, "delay", 0.35f));
    }

    void HavePointUpdate()
    {
        havePointDisplay.UpdateDisplay();
    }

    #region ボタン系
    public void ClickTitleButton()
    {
        if (!IsActive())
        {
            return;
        }
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickTwitterButton()
    {
        if (!IsActive())
        {
            return;
        }
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        // The share text reads getPointNum, so it reports 0 until Open has run.
        PostShare.ToTwitter("お楽しみモードで" + getPointNum + "ポイントゲット！", string.Empty);
    }

    public void ClickLineButton()
    {
        if (!IsActive())
        {
            return;
        }
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        PostShare.ToLINE("お楽しみモードで" + getPointNum + "ポイントゲット！");
    }
    #endregion
}
