/*
 * Shows one of several server dialogs chosen by DIALOG_TYPE. The enum's int value indexes the
 * dialog array, so the array order must match the enum order. Show turns Frame on at once and, 0.3
 * s later, grows the chosen dialog from zero scale. Hide shrinks it, turns Frame off immediately
 * and, 0.3 s later, deactivates every dialog. The buttons lead to the scene's start, the title or
 * the store page.
 */
using UnityEngine;

public class OnlineServerDialog : MonoBehaviour
{
    public DIALOG_TYPE dialogType;
    [SerializeField] private Scene_Online sceneOnline;

    [SerializeField] private GameObject[] dialog;
    [SerializeField] private UnityEngine.UI.Text message;
    [SerializeField] private UnityEngine.UI.Text error;

    [SerializeField] private GameObject Frame;
    // ダイアログタイプ
    public enum DIALOG_TYPE
    {
        SERVER_VERSION,     //サーバーとバージョンが合っていない場合
        SERVER_MESSAGE,     //サーバーメッセージ
        SERVER_ERROR,     //サーバーエラー
    };

    void Start()
    {
    }

    public void Show(DIALOG_TYPE type, string text = "")
    {
        dialogType = type;
        // Text is used only by the message and error types. The version dialog ignores it.
        if (dialogType == DIALOG_TYPE.SERVER_MESSAGE) { message.text = text; }
        if (dialogType == DIALOG_TYPE.SERVER_ERROR) { error.text = text; }
        Frame.SetActive(true);
        Invoke("ShowInvoke", 0.3f);
    }
    public void ShowInvoke()
    {
        // Scale is reset to zero in x and y before the pop-in, so each Show animates even if an
        // earlier tween stopped partway.
        dialog[(int)dialogType].transform.localScale = new Vector3(0, 0, dialog[(int)dialogType].transform.localScale.z);
        iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        dialog[(int)dialogType].SetActive(true);
    }

    public void ClickHide()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        Hide();
    }

    public void Hide()
    {
        iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        // Frame goes off before the 0.2 s shrink finishes.
        Frame.SetActive(false);
        Invoke("HideInvoke", 0.3f);
    }

    public void HideInvoke()
    {
        // Hides every dialog, not only the current one, so no earlier type stays active.
        for (int i = 0; i < dialog.Length; i++)
        {
            dialog[i].SetActive(false);
        }
    }

    public void ToStart()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        // The scene switch is requested before the dialog closes.
        sceneOnline.ToStart();
        Hide();
    }
    public void ToTitle()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        sceneOnline.ToTitle();
        Hide();
    }

    public void ToMarket()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        Debug.Log("マーケットへ");
        // Opens the iOS store page on iPhone and a market-scheme store link on every other
        // platform.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/jp/app/id0000000000?l=ja&ls=1&mt=8");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.deskgame");
        }
    }
}
