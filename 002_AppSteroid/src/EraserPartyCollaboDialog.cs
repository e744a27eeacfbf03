/*
 * Popup dialog that opens by itself on Start, dimming a background sprite and popping the dialog
 * in. It closes by reversing both animations and then telling SceneManager that the close is done.
 * The isDialogAnimation flag blocks closing while either animation runs. IsOpen reports the
 * background's active state, so Open is refused until a previous close has fully finished. All
 * tweens ignore time scale, and one button sends the player to a store page in English or
 * Japanese.
 */
using UnityEngine;

public partial class EraserPartyCollaboDialog : MonoBehaviour
{

    [SerializeField, Header("ヘルプ開閉時間")]
    private float OPEN_TIME = 0.5f;

    [SerializeField, Header("背景フェードAlpha値")]
    private float FADE_ALPHA = 0.5f;

    [SerializeField, Header("背景")]
    private tk2dSpriteController backGround;

    [SerializeField, Header("ダイアログ")]
    private GameObject dialog;

    [SerializeField, Header("ライト")]
    private GameObject directionalLight;

    private Color colorTemp;

    private bool isDialogAnimation = false;

    void Start()
    {
        Open();
    }

    #region レイヤークローズ関連

    /// <summary>
    /// Registered as the current layer's close callback, so a layer close request passes through
    /// the same guards as the return button and is dropped mid-animation.
    /// </summary>
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        ClickReturnButton();
    }

    private void OpenLayer()
    {
        SceneManager.Instance.AddNowLayerCloseCallBack(this.LayerEnd);
    }
    #endregion

    /// <summary>
    /// 開く
    /// </summary>
    public void Open()
    {
        if (IsOpen())
        {
            return;
        }
        
        OpenLayer();

        isDialogAnimation = true;

        // The background fades to FADE_ALPHA in half of OPEN_TIME, so it settles while the dialog
        // is still scaling; with the defaults it reaches 0.5 alpha after 0.25 s.
        iTween.Stop(backGround.gameObject);
        colorTemp = backGround.SpriteColor;
        colorTemp.a = this.FADE_ALPHA;
        backGround.gameObject.SetActive(true);
    	iTween.ColorTo(backGround.gameObject, iTween.Hash(iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true,
                                                        iTween.PARAM_LIST.COLOR, colorTemp,
                                                        iTween.PARAM_LIST.TIME, this.OPEN_TIME * 0.5f));


        iTween.Stop(this.dialog);
        this.dialog.transform.SetLocalScale(0, 0, 1);
        this.dialog.SetActive(true);
        // iTween calls OpenComplete by name on this object when the scale finishes. Renaming that
        // method would leave isDialogAnimation stuck at true and block every close.
        iTween.ScaleTo(this.dialog, iTween.Hash(iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true,
                                                iTween.PARAM_LIST.X, 1f,
                                                iTween.PARAM_LIST.Y, 1f,
                                                iTween.PARAM_LIST.TIME, this.OPEN_TIME,
                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
                                                iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
                                                iTween.PARAM_LIST.CALL_END_METHOD, "OpenComplete"));

        directionalLight.SetActive(true);
    }
    
    
    
    public void OpenComplete()
    {
        this.isDialogAnimation = false;

        Debug.Log("OpenComplete");
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public void ClickReturnButton()
    {
        if (!this.IsActive())
        {
            return;
        }

        if (!IsOpen() || isDialogAnimation)
        {
            return;
        }

        Close();
    }
    
    public void Close()
    {
        // Set before the tweens start, so a second return press during the shrink is refused.
        this.isDialogAnimation = true;

        iTween.Stop(backGround.gameObject);
        colorTemp = backGround.SpriteColor;
        colorTemp.a = 0f;
        iTween.ColorTo(backGround.gameObject, iTween.Hash(iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true,
                                                            iTween.PARAM_LIST.COLOR, colorTemp,
                                                            iTween.PARAM_LIST.TIME, this.OPEN_TIME));


        iTween.Stop(this.dialog);
        this.dialog.transform.SetLocalScale(1, 1, 1);
        iTween.ScaleTo(this.dialog, iTween.Hash(iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true,
                                                iTween.PARAM_LIST.X, 0f,
                                                iTween.PARAM_LIST.Y, 0f,
                                                iTween.PARAM_LIST.TIME, this.OPEN_TIME,
                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
                                                iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
                                                iTween.PARAM_LIST.CALL_END_METHOD, "CloseComplete"));
    }
    
    
    private void CloseComplete()
    {
        // Reached only through the iTween end callback, by its string name. Deactivating the
        // background here is what makes IsOpen false and lets Open run again.
        this.backGround.gameObject.SetActive(false);

        this.isDialogAnimation = false;

        directionalLight.SetActive(false);

        SceneManager.Instance.CloseComplete();
    }
    
    /// <summary>
    /// 開いているか
    /// </summary>
    /// <returns></returns>
    public bool IsOpen()
    {
        // The background's active state doubles as the open flag: it turns on at the start of Open
        // and turns off only in CloseComplete.
        return this.backGround.gameObject.activeSelf;
    }


    /// <summary>
    /// ストアページを開く
    /// </summary>
    public void ClickDLEraserParty()
    {
        if (!this.IsActive())
        {
            return;
        }

        // The store page is the same either way; only the language parameter changes.
        if (Define.IsEnglishLanguage()) {
            Application.OpenURL("market://details?id=jp.co.dravito.lormerio.eraserparty&hl=en");
        } else {
            Application.OpenURL("market://details?id=jp.co.dravito.lormerio.eraserparty&hl=jp");
        }
    }
}
