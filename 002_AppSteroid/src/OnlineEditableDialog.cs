/*
 * Shows one of several confirmation dialogs for editing or deleting a profile, scaling the chosen
 * one in and out while a shared Frame covers the screen. The dialog array is indexed by the
 * DIALOG_TYPE value, so its order must follow the enum. Deleting takes two steps: ClickDeleteOk
 * sets checkFlg and hides the first dialog with Frame left on. HideInvoke then opens
 * EDITABLE_DELETE_CHECK, whose OK button calls onlineProfile.DeleteData.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineEditableDialog : MonoBehaviour {

	// 変数 ------------------------------
	// Inspectorで設定
    public DIALOG_TYPE dialogType;
    [SerializeField] private OnlineProfile onlineProfile;
    [SerializeField] private GameObject[] dialog;
    [SerializeField] private Text check_text;
    [SerializeField] private Text first_check_text;
    [SerializeField] private Text no_text;
	[SerializeField] private GameObject Frame;
    private bool checkFlg;

	// 列挙型、定数 宣言 ------------------------
    public enum DIALOG_TYPE
    {
        EDITABLE_EDIT_CHECK,
        EDITABLE_EDIT_NO,
        EDITABLE_TEXT,
        EDITABLE_DELETE,
        EDITABLE_DELETE_CHECK,
        EDITABLE_EDIT_FIRST_CHECK,
    }

	// private 関数 ---------------------------
	// Use this for initialization
	void Start () 
	{

        for (int i = 0; i < dialog.Length; i++)
        {
            dialog[i].SetActive(false);
        }

        Frame.SetActive(false);
	    
	}

	// public 関数 ----------------------------

    public void Show(DIALOG_TYPE type)
    {
        dialogType = type;
        // The flag is reset on every Show, so the delete chain only continues when ClickDeleteOk
        // sets it after this point.
        checkFlg = false;

        if(dialogType == DIALOG_TYPE.EDITABLE_EDIT_CHECK){
            InitEditCheck();

        }
        
        if(dialogType == DIALOG_TYPE.EDITABLE_EDIT_NO){
            InitEditNo();
        }

        if(dialogType == DIALOG_TYPE.EDITABLE_DELETE_CHECK){
            checkFlg = true;
        }

        Frame.SetActive(true);
        Invoke("ShowInvoke", 0.1f);
    }
    
    public void ShowInvoke()
    {
        // Grows from zero size on both axes to full size over 0.2 s, starting 0.1 s after Frame
        // appears.
        dialog[(int)dialogType].transform.localScale = new Vector3(0,0, dialog[(int)dialogType].transform.localScale.z); 
        iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x",1, "y",1, "time",0.2f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));

        dialog[(int)dialogType].SetActive(true);
    }

    public void ClickHide()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);
        Hide();
    }

    public void Hide()
    {
        iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x",0, "y",0, "time",0.2f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));

        // During the first delete step Frame stays on, so the screen stays covered until the check
        // dialog opens.
        if(checkFlg == true && dialogType == DIALOG_TYPE.EDITABLE_DELETE){
            
        }else{
            Frame.SetActive(false);
        }

        Invoke("HideInvoke", 0.3f);

        // Profile controls are re-enabled on every hide, including the one between the two delete
        // steps.
        onlineProfile.Interactable(true);
    }

    public void HideInvoke()
    {
        for (int i = 0; i < dialog.Length; i++)
        {
            dialog[i].SetActive(false);
        }

        if(checkFlg == true && dialogType == DIALOG_TYPE.EDITABLE_DELETE){
            Show(DIALOG_TYPE.EDITABLE_DELETE_CHECK);
        }
    }

    private void InitEditCheck()
    {
        var nowTime = SingletonCustom<NiftyNetwork>.Instance.GetClock();
        
        // The next allowed edit date is seven days after the clock; a clock on the 28th of a
        // 30-day month gives the 5th of the next month. Only the month and day are shown, in red.
        var deadTime = nowTime.AddDays(7);

        check_text.text = "<color=#FF5050FF>"+deadTime.Month+"月"+deadTime.Day+ "日</color>に再度変更できます。";
    }

    private void InitEditNo()
    {
        var deadTime = SingletonCustom<NiftyNetwork>.Instance.myData.editableTime;
        
        no_text.text = "<color=#FF5050FF>"+deadTime.Month+"月"+deadTime.Day+ "日</color>に再度変更できます。";
    }

    private void ClickOk()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        onlineProfile.Entry();

        Hide();
    }
    
    private void ClickDeleteOk()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        checkFlg = true;
        
        Hide();
    }

    private void ClickDeleteCheckOk()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        Hide();

        onlineProfile.DeleteData();
    }
}
