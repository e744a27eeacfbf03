/*
 * Shows a paged help overlay, using the English sprite set or the Japanese one. ShowHelp opens
 * page 0 and registers CloseHelp as the scene's layer-close callback; ClickHelp advances one page
 * per click and, past the last page, hides everything and calls CloseComplete. CloseHelp hides the
 * overlay early and calls CloseComplete unless the close comes from a scene change. mHelpNo is
 * shared by all three as the index into the sprite array and the page icons.
 */
using UnityEngine;


public class Scene_Help : SingletonCustom<Scene_Help> {
    [SerializeField]
    private Sprite[] helpSpriteJp;
    [SerializeField]
    private Sprite[] helpSpriteEn;
    [SerializeField]
    SpriteRenderer spriteRenderer;
    [SerializeField]
    GameObject mSelectedIcon;
    [SerializeField]
    GameObject[] mSelectedIconList;
    [SerializeField]
    GameObject mReturnButton;
    [SerializeField]
    public GameObject mBackGround;

    /// <summary>
    /// Current page; it indexes both the sprite array and mSelectedIconList, so the icon list needs
    /// an entry for every page of the active language.
    /// </summary>
    private int mHelpNo;

    public void ShowHelp()
    {
        var mng = SceneManager.Instance;
        mng.AddNowLayerCloseCallBack(CloseHelp);

        mHelpNo = 0;
        mReturnButton.SetActive(true);
        mBackGround.SetActive(true);
        mSelectedIcon.SetActive(true);
        spriteRenderer.gameObject.SetActive(true);

        // The English set is also used when tk2dLocalizer.isDebug is on.
        if (Define.IsEnglishLanguage() || tk2dLocalizer.isDebug)
        {
            spriteRenderer.sprite = helpSpriteEn[mHelpNo];
            mSelectedIconList[mHelpNo].SetActive(true);
        }
        else
        {
            spriteRenderer.sprite = helpSpriteJp[mHelpNo];
            mSelectedIconList[mHelpNo].SetActive(true);
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

    }

    /// <summary>
    /// The background's active flag serves as the open or closed state of the whole overlay.
    /// </summary>
    public bool IsShowHelp()
    {

      return mBackGround.activeSelf;
    }

    public void ClickCloseHelp()
    {
        CloseHelp();

        // 戻る SE
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    /// <summary>
    /// Hides the current icon, then advances. With three sprites, clicks move pages 0, 1, 2; the
    /// click on page 2 makes mHelpNo 3, which is past the last index, so the overlay closes and
    /// mHelpNo returns to 0 for the next ShowHelp.
    /// </summary>
    public void ClickHelp()
    {
        mSelectedIconList[mHelpNo].SetActive(false);

        mHelpNo++;
        if (Define.IsEnglishLanguage() || tk2dLocalizer.isDebug)
        {
            if (mHelpNo <= helpSpriteEn.Length - 1)
            {
                spriteRenderer.sprite = helpSpriteEn[mHelpNo];
                mSelectedIconList[mHelpNo].SetActive(true);
            }
            else
            {
                spriteRenderer.gameObject.SetActive(false);
                mReturnButton.SetActive(false);
                mBackGround.SetActive(false);
                mSelectedIcon.SetActive(false);

                // シーンのレイヤを消す
                SingletonCustom<SceneManager>.Instance.CloseComplete();

                mHelpNo = 0;
            }
        }
        else
        {
            if (mHelpNo <= helpSpriteJp.Length - 1)
            {
                spriteRenderer.sprite = helpSpriteJp[mHelpNo];
                mSelectedIconList[mHelpNo].SetActive(true);
            }
            else
            {
                spriteRenderer.gameObject.SetActive(false);
                mReturnButton.SetActive(false);
                mBackGround.SetActive(false);
                mSelectedIcon.SetActive(false);

                // シーンのレイヤを消す
                SingletonCustom<SceneManager>.Instance.CloseComplete();

                mHelpNo = 0;
            }
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    /// <summary>
    /// The early return makes a repeated call harmless, for example a layer close after ClickHelp
    /// has already hidden the overlay. mHelpNo still holds the page on screen, so the icon turned
    /// off is the one shown.
    /// </summary>
    public void CloseHelp(SceneManager.LayerCloseType _closeType = SceneManager.LayerCloseType.NORMAL)
    {
        if (!spriteRenderer.gameObject.activeSelf) {
            return;
        }

        spriteRenderer.gameObject.SetActive(false);
        mSelectedIconList[mHelpNo].SetActive(false);
        mReturnButton.SetActive(false);
        mBackGround.SetActive(false);
        mSelectedIcon.SetActive(false);

        // On CHANGE_SCENE CloseComplete is skipped; the overlay is only hidden.
        if (_closeType != SceneManager.LayerCloseType.CHANGE_SCENE) {
            // シーンのレイヤを消す
            var mng = SceneManager.Instance;
            mng.CloseComplete();
        }
    }
}
