/*
 * Runs a two-step dialog for an edited course. The first panel shows the course's stage ID; the
 * share step replaces it with a panel showing a preview image and posts to Twitter or LINE. Open
 * blocks touches and scales the ID panel in. ClickShare loads the saved preview PNG for the
 * current edit slot and, after the ID panel shrinks, grows the share panel. ClickBack shrinks the
 * named panel and, after the same tween time, releases the touch block and destroys the dialog.
 * registerCourseId is read in Open and feeds the input field and both share messages, so Open must
 * run before the other calls.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// エディットコースID確認ダイアログクラス
/// </summary>
public class EditIdCheckDialog : MonoBehaviourExtension
{
    /// <summary>
    /// ダイアログ種類
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// This is the default value, so currentType stays IdCheck until ClickShare changes it.
        /// </summary>
        IdCheck = 0,

        ShareConfirm,
    }

    /// <summary>
    /// コースID確認ダイアログ
    /// </summary>
    [SerializeField]
    [Header("コースID確認時オブジェクト")]
    private GameObject objCourseId;

    /// <summary>
    /// 共有時オブジェクト
    /// </summary>
    [SerializeField]
    [Header("共有時オブジェクト")]
    private GameObject objShare;

    /// <summary>
    /// コースID入力欄
    /// </summary>
    [SerializeField]
    [Header("コースID")]
    private InputField inputCourseId;

    /// <summary>
    /// プレビュー描画
    /// </summary>
    [Header("プレビュー描画")]
    [SerializeField]
    private Renderer rendererPreview;

    /// <summary>
    /// タッチ判定用オブジェクト
    /// </summary>
    [Header("タッチ判定用オブジェクト")]
    [SerializeField]
    private GameObject objTouchBlock;

    /// <summary>
    /// 登録コースID
    /// </summary>
    private string registerCourseId;

    /// <summary>
    /// 現在ダイアログ種類
    /// </summary>
    private Type currentType;

    #region Const

    /// <summary>
    /// ダイアログのトゥイーン時間
    /// </summary>
    private readonly float DIALOG_TWEEN_TIME = 0.5f;

    /// <summary>
    /// It is cleared only while BackKey calls ClickBack, so the device back key closes the dialog
    /// without the button sound.
    /// </summary>
    private bool isSePlay = true;

    #endregion
    /// <summary>
    /// ダイアログ開く
    /// </summary>
    public void Open()
    {
        // The touch block stays active until the delayed callback in ClickBack turns it off.
        this.objTouchBlock.SetActive(true);

        registerCourseId = SingletonCustom<NiftyNetwork>.Instance.stageIdList[GameSaveData.GetCurrentEditIdx()];

        // The panel starts at zero scale so the tween grows it to full size; IGNORE_TIME_SCLAE
        // keeps the tween running even when the time scale is zero.
        this.objCourseId.transform.SetLocalScale(0f, 0f, 0f);
        iTween.ScaleTo(
            this.objCourseId,
            iTween.Hash(
                iTween.PARAM_LIST.X, 1f,
                iTween.PARAM_LIST.Y, 1f,
                iTween.PARAM_LIST.Z, 1f,
                iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
                iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true));

        // The field shows the ID fetched above; EditCourseId writes the same value back.
        this.inputCourseId.text = registerCourseId;
    }

    /// <summary>
    /// シェアクリック
    /// </summary>
    public void ClickShare()
    {
        currentType = Type.ShareConfirm;

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f);
        // LoadImage replaces the 0x0 size with the PNG's own dimensions.
        Texture2D tex = new Texture2D(0, 0);
        string path = string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, "edit_preview" + GameSaveData.GetCurrentEditIdx() + ".png");
        // ReadAllBytes throws if edit_preview plus the slot number plus .png is absent from
        // persistentDataPath, so the preview must already have been written for this slot.
        byte[] pngByte = System.IO.File.ReadAllBytes(path);
        tex.LoadImage(pngByte);
        rendererPreview.material.mainTexture = tex;

        iTween.ScaleTo(
            this.objCourseId,
            iTween.Hash(
                iTween.PARAM_LIST.X, 0f,
                iTween.PARAM_LIST.Y, 0f,
                iTween.PARAM_LIST.Z, 0f,
                iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
                iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true));

        // The callback is given the same duration as the shrink tween, so the share panel swaps in
        // after the ID panel's animation.
        WaitAfterExec(DIALOG_TWEEN_TIME, () =>
        {
            this.objCourseId.SetActive(false);
            this.objShare.SetActive(true);

            this.objShare.transform.SetLocalScale(0f, 0f, 0f);
            iTween.ScaleTo(
                this.objShare,
                iTween.Hash(
                    iTween.PARAM_LIST.X, 1f,
                    iTween.PARAM_LIST.Y, 1f,
                    iTween.PARAM_LIST.Z, 1f,
                    iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
                    iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true));
        });
    }

    /// <summary>
    /// 端末のバックキー
    /// </summary>
    public void BackKey()
    {
        this.isSePlay = false;

        // Maps the current step to the name that ClickBack expects.
        switch (this.currentType)
        {
            case Type.IdCheck:
                {
                    this.ClickBack("id_check");
                }
                break;
            case Type.ShareConfirm:
                {
                    this.ClickBack("share");
                }
                break;
        }

        this.isSePlay = true;
    }

    /// <summary>
    /// 戻る
    /// </summary>
    public void ClickBack(string _name)
    {
        if (this.isSePlay)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f);
        }

        // If _name matches neither case, backObject stays null: no shrink tween plays, but the
        // delayed callback below still runs and destroys the dialog.
        GameObject backObject = null;

        bool result = false;

        switch (_name)
        {
            case "id_check":
                {
                    backObject = this.objCourseId;
                    result = true;
                }
                break;
            case "share":
                {
                    backObject = this.objShare;
                    result = true;
                }
                break;
        }

        if (backObject != null)
        {
            iTween.ScaleTo(
                backObject,
                iTween.Hash(
                    iTween.PARAM_LIST.X, 0f,
                    iTween.PARAM_LIST.Y, 0f,
                    iTween.PARAM_LIST.Z, 0f,
                    iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
                    iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true));
        }
        // Uses the same delay as the shrink tween; the touch block is turned off before the dialog
        // object is destroyed.
        WaitAfterExec(DIALOG_TWEEN_TIME, () =>
        {

            this.objTouchBlock.SetActive(false);
            GameObject.Destroy(this.gameObject);

        });
    }

    /// <summary>
    /// ツイッタークリック
    /// </summary>
    public void ClickTwitter()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f);
        string message = "オリジナルコースをエディット！" + System.Environment.NewLine +
            "コースID:" + registerCourseId;
        //filePath
        string filePath = string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, "edit_preview" + GameSaveData.GetCurrentEditIdx() + ".png");
        // This is the same path as the preview loaded in ClickShare, so the posted image matches
        // what the share panel shows.
        PostShare.ToTwitter(message, filePath);
    }

    /// <summary>
    /// 確認時へ
    /// </summary>
    public void EditCourseId()
    {
        // Resets the field to the registered ID, discarding anything that was typed.
        this.inputCourseId.text = registerCourseId;
    }

    /// <summary>
    /// LINEクリック
    /// </summary>
    public void ClickLINE()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f);
        string message = "オリジナルコースをエディット！" + System.Environment.NewLine +
             "コースID:" + registerCourseId;
        // Only the text message is passed to LINE; no image path is given.
        PostShare.ToLINE(message);
    }
}
