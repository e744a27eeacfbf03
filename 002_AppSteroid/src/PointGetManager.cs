/*
 * Manages the points dialog and keeps the displayed point balance in step with the ad service.
 * Update polls for reward points once a second. While the dialog is fully open it also refreshes
 * the balance text and the video ad button's opacity; while the dialog is closed it only polls,
 * and only in the listed menu scenes. Opening and closing scale the dialog over 0.5 s, and
 * coroutines set the shown flag and the active state to match those tweens. A finished video ad
 * grants 100 points and restarts the menu music.
 */
using UnityEngine;
using System.Collections;

public class PointGetManager : SingletonCustom<PointGetManager>
{
    [SerializeField]
    private GameObject mDialogAnchor;

    [SerializeField]
    private TextMesh mHavePointText;                    // テキスト

    [SerializeField]
    private GameObject mTouchBlock;                     // ブロック

    private bool mDialogShowFlg = false;

    [SerializeField] private GameObject offerWallButton;

    [SerializeField] private tk2dSprite videoAdButton;

    /// <summary>
    /// ポイント更新
    /// </summary>
    /// <param name="_value"></param>
    public void UpdatePoint(int _value)
    {
        // Credits saved data first. The label changes only when the dialog is fully open, since at
        // other times it is hidden or still animating.
        GameSaveData.AddHavePoint(_value, true);
        if (mDialogShowFlg)
        {
            mHavePointText.text = GameSaveData.GetHavePoint() + "P";
        }
    }

    // Update is called once per frame
    private float mPointCheckInterval = 0.0f;

    void Update()
    {
        mPointCheckInterval -= Time.deltaTime;
        // The timer starts at 0, so the first check runs on the first frame; after every check it
        // is reset to 1 s.
        if (mPointCheckInterval <= 0)
        {
            // ポイント更新
            if (mDialogShowFlg)
            {
                AdManager.Instance.GetRewardPoint(UpdatePoint);
                mHavePointText.text = GameSaveData.GetHavePoint() + "P";

                if (AdManager.Instance.IsCanPlayVideoAds()) {
                    videoAdButton.color = new Color(1f,1f,1f, 1f);
                } else {
                    videoAdButton.color = new Color(1f,1f,1f, 0.6f);
                }
            }

            // While the dialog is opening or closing, the anchor is active but the shown flag is
            // false, so no poll happens in that window.
            if(mDialogAnchor.activeSelf == false) {
                if (SceneManager.Instance.CheckNowScene(SceneManager.SceneType.TITLE) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.AREA_SELECT) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.CLUB_SELECT) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.MODE_SELECT) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.EDIT_MODE_SELECT) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.EDIT_COURSE_SELECT) ||
                    SceneManager.Instance.CheckNowScene(SceneManager.SceneType.GACHA)
                    ) {
                    AdManager.Instance.GetRewardPoint(UpdatePoint);
                }
            }

            mPointCheckInterval = 1.0f;
        }
    }

    // ダイアログを開いているか
    public bool IsOpenDialog()
    {
        return mDialogAnchor.activeSelf;
    }

    // ダイアログを開く
    public void OpenDialog()
    {
        mTouchBlock.SetActive(true);
        mDialogAnchor.SetActive(true);
        // CalcManager.mCalcVector3 is reused here: first as (1,1,1), then reset to (0,0,1) as the
        // starting scale, so the dialog grows from nothing with z kept at 1.
        CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = CalcManager.mCalcVector3.z = 1.0f;
        mDialogAnchor.transform.localScale = CalcManager.mCalcVector3;

        mHavePointText.text = GameSaveData.GetHavePoint() + "P";

        CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
        CalcManager.mCalcVector3.z = 1.0f;

        if (AdManager.Instance.IsCanPlayVideoAds()) {
            videoAdButton.color = new Color(1f,1f,1f, 1f);
        } else {
            videoAdButton.color = new Color(1f,1f,1f, 0.6f);
        }

        mDialogAnchor.transform.localScale = CalcManager.mCalcVector3;
        // A zero-time scale to 0 pins the start size before the 0.5 s easeOutBack grow to full
        // size.
        iTween.ScaleTo(mDialogAnchor, iTween.Hash(iTween.PARAM_LIST.X, 0.0f,
                                                    iTween.PARAM_LIST.Y, 0.0f,
                                                    iTween.PARAM_LIST.TIME, 0.0f));

        iTween.ScaleTo(mDialogAnchor, iTween.Hash(iTween.PARAM_LIST.X, 1f,
                                                    iTween.PARAM_LIST.Y, 1f,
                                                    iTween.PARAM_LIST.TIME, 0.5f,
                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
        StartCoroutine(_OpenDialogFinish());
    }

    public IEnumerator _OpenDialogFinish()
    {
        // Matches the 0.5 s open tween, so polling and label refresh begin only once the dialog is
        // at full size.
        yield return new WaitForSeconds(0.5f);
        mDialogShowFlg = true;
    }

    // ダイアログを収める
    public void DialogContract()
    {
        iTween.ScaleTo(mDialogAnchor, iTween.Hash(iTween.PARAM_LIST.X, 0.0f,
                                                    iTween.PARAM_LIST.Y, 0.0f,
                                                    iTween.PARAM_LIST.TIME, 0.5f,
                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));

        // Cleared at once so Update stops touching the dialog during the shrink. DialogClose
        // deactivates the dialog and the touch block when the 0.5 s tween ends.
        mDialogShowFlg = false;
        StartCoroutine(DialogClose());
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    // ダイアログを消す
    public IEnumerator DialogClose()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("DialogClose");
        mDialogAnchor.SetActive(false);
        mTouchBlock.SetActive(false);
    }

    public void ClickRewardButton()
    {
        AdManager.Instance.ShowTapjoyOfferWall();
        Debug.Log("ClickRewardButton");
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickMovieAdButton() {
        if (AdManager.Instance.IsCanPlayVideoAds()) {
            if (AudioManager.Instance != null) {
                AudioManager.Instance.BgmStop();
            }
            // Music is stopped before the ad. CompleteVideoAd restarts the menu BGM afterwards if
            // sound is enabled, whether or not the ad succeeded.
            AdManager.Instance.PlayVideoAds(this.CompleteVideoAd);

            Debug.Log("ClickMovieAdButton");
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
    }

    private void CompleteVideoAd(bool _success) {
        if (_success) {
            GameSaveData.AddHavePoint(100, true);
            mHavePointText.text = GameSaveData.GetHavePoint() + "P";
            PointGetProduction.Instance.Start(100);
        }

        if (AudioManager.Instance != null && AudioManager.Instance.IsSound()) {
            AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0f, GameDataParams.BGM_VOLUME, 1f);
        }
    }
}
