/*
 * Drives a selection screen of four frames that slide in from off-screen offsets and back out,
 * together with a wrapping page counter and twelve list buttons. The arrow handlers move the page
 * by one or two and then call ChangePage. Each list button passes its entry's index to ChangeColor
 * and CreateSelectEraser, then moves the selectobj marker over that entry. ShowInit places the
 * frames at the same offsets that Hide sends them back to, ShowInvoke slides them to the origin,
 * and Hide switches Frame off after the given delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineEdit : MonoBehaviour
{
	
    [SerializeField] private GameObject Frame;
    [SerializeField] private Scene_Online sceneOnline;

    private GameObject mSelectEraserObj = null;
    [SerializeField]private GameObject mSelectEraserAnchor;

    [SerializeField] private OnlineSelectList[] onlineSelectList;

    public List<int> openEraserList;
    private int workEraser;
    private int workColor;
    private string workEditData;
    
    /// <summary>
    /// Current page, which the arrow handlers keep within 0..pageMax.
    /// </summary>
    int page;
    int pageMax;
    [SerializeField] private GameObject selectobj;
    [SerializeField] private GameObject textFrame;
    [SerializeField] private GameObject eraserFrame;
    [SerializeField] private GameObject selectFrame;
    [SerializeField] private GameObject buttonFrame;

    //エフェクト
    private GameObject onlineRewardEffect;

    //消しゴムのキャラを表示できるプレイヤー種別
    private enum PLAYER_TYPE
    {
        NONE     = -1,
        PLAYER_1 = 0,
        PLAYER_2 = 1,
        PLAYER_3 = 2,
        PLAYER_4 = 3,
    }

    private GameObject[] createObjList;


    // Use this for initialization
    void Start()
    {
        
    }

    private void ClickReturn()
    {
        
    }

    private void ClickSelect()
    {
        
    }

    private void ClickChange()
    {

    }

    /// <summary>
    /// Steps one page forward and wraps from pageMax to 0; with pageMax = 3, page 3 becomes 0.
    /// </summary>
    private void ClickArrowRight()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);
        
        page++;
        if(page > pageMax){
            page = 0;
        }
        ChangePage();
    }
    
    /// <summary>
    /// Jumps two pages forward but never skips past the end: with pageMax = 5, page 4 goes to 5
    /// instead of 6, and only a jump from page 5 itself wraps to 0.
    /// </summary>
    private void ClickArrowRight2()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        // _back holds the page before the jump, so an overshoot can tell a jump from the last page
        // (which wraps) from one that only passes it (which clamps).
        int _back = page;

        page += 2;

        if(page > pageMax){
            if(_back == pageMax){
                page = 0;
            }else{
                page = pageMax;
            }
        }

        ChangePage();
    }

    /// <summary>
    /// Steps one page back and wraps from 0 to pageMax.
    /// </summary>
    private void ClickArrowLeft()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        page--;
        if(page < 0){
            page = pageMax;
        }
        ChangePage();
    }
    
    /// <summary>
    /// Works like ClickArrowRight2 in reverse: page 1 stops at 0 rather than -1, and only page 0
    /// wraps to pageMax.
    /// </summary>
    private void ClickArrowLeft2()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        int _back = page;

        page -= 2;

        if(page < 0){

            if(_back == 0){
                page = pageMax;
            }else{
                page = 0;
            }
        }

        ChangePage();
    }

    void ChangePage()
    {
        
    }

    public void Show()
    {

    }

    /// <summary>
    /// These are the off-screen starts for the slide-in: the text and eraser frames sit above (y =
    /// 400 and 640), and the select and button frames sit below (y = -800 and -300). x is reset to
    /// 0 and z is kept.
    /// </summary>
    private void ShowInit()
    {
        textFrame.transform.localPosition = new Vector3(0,400,textFrame.transform.localPosition.z);
        eraserFrame.transform.localPosition = new Vector3(0,640,eraserFrame.transform.localPosition.z);
        selectFrame.transform.localPosition = new Vector3(0,-800,selectFrame.transform.localPosition.z);
        buttonFrame.transform.localPosition = new Vector3(0,-300,buttonFrame.transform.localPosition.z);
    }

    /// <summary>
    /// All four frames move to local (0, 0) together over 0.4 s.
    /// </summary>
    private void ShowInvoke()
    {
        iTween.MoveTo(textFrame, iTween.Hash("x",0, "y", 0, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(eraserFrame, iTween.Hash("x",0, "y", 0, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(selectFrame, iTween.Hash("x",0, "y", 0, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x",0, "y", 0, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// Sends each frame back to the offsets ShowInit uses, so a later ShowInit and ShowInvoke
    /// repeat the same motion. The tweens take 0.4 s, so a time shorter than that turns Frame off
    /// before they finish.
    /// </summary>
    public void Hide(float time)
    {
        iTween.MoveTo(textFrame, iTween.Hash("x",0, "y", 400f, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(eraserFrame, iTween.Hash("x",0, "y", 640f, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(selectFrame, iTween.Hash("x",0, "y", -800f, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x",0, "y", -300f, "time",0.4f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));

        // Invoke by name calls HideInvoke after the delay; that only deactivates Frame, and the
        // frames stay at their hidden offsets.
        Invoke("HideInvoke", time);
    }

    private void HideInvoke()
    {
        Frame.SetActive(false);
    }

    /// <summary>
    /// Every ClickList handler follows the same order: a sound, then the color change and eraser
    /// creation from the index the list entry reports, then the marker move. The number in the name
    /// is the array slot it reads.
    /// </summary>
    private void ClickList0()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[0].GetIndex());
        CreateSelectEraser(onlineSelectList[0].GetIndex());
        // Only the entry's world x and y are copied; the marker keeps its own z, so its depth does
        // not change.
        selectobj.transform.position = new Vector3(onlineSelectList[0].transform.position.x,onlineSelectList[0].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList1()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);
        
        ChangeColor(onlineSelectList[1].GetIndex());
        CreateSelectEraser(onlineSelectList[1].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[1].transform.position.x,onlineSelectList[1].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList2()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[2].GetIndex());
        CreateSelectEraser(onlineSelectList[2].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[2].transform.position.x,onlineSelectList[2].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList3()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[3].GetIndex());
        CreateSelectEraser(onlineSelectList[3].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[3].transform.position.x,onlineSelectList[3].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList4()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[4].GetIndex());
        CreateSelectEraser(onlineSelectList[4].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[4].transform.position.x,onlineSelectList[4].transform.position.y,selectobj.transform.position.z);
    }

    /// <summary>
    /// Slots 0 through 5 are handled above and 6 through 11 below, and each handler touches only
    /// its own slot.
    /// </summary>
    private void ClickList5()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[5].GetIndex());
        CreateSelectEraser(onlineSelectList[5].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[5].transform.position.x,onlineSelectList[5].transform.position.y,selectobj.transform.position.z);
    }
    private void ClickList6()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[6].GetIndex());
        CreateSelectEraser(onlineSelectList[6].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[6].transform.position.x,onlineSelectList[6].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList7()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[7].GetIndex());
        CreateSelectEraser(onlineSelectList[7].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[7].transform.position.x,onlineSelectList[7].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList8()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);
        
        ChangeColor(onlineSelectList[8].GetIndex());
        CreateSelectEraser(onlineSelectList[8].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[8].transform.position.x,onlineSelectList[8].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList9()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[9].GetIndex());
        CreateSelectEraser(onlineSelectList[9].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[9].transform.position.x,onlineSelectList[9].transform.position.y,selectobj.transform.position.z);
    }

    private void ClickList10()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[10].GetIndex());
        CreateSelectEraser(onlineSelectList[10].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[10].transform.position.x,onlineSelectList[10].transform.position.y,selectobj.transform.position.z);
    }

    /// <summary>
    /// This last handler reads slot 11, so using all twelve handlers needs at least twelve entries
    /// in onlineSelectList.
    /// </summary>
    private void ClickList11()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        ChangeColor(onlineSelectList[11].GetIndex());
        CreateSelectEraser(onlineSelectList[11].GetIndex());
        selectobj.transform.position = new Vector3(onlineSelectList[11].transform.position.x,onlineSelectList[11].transform.position.y,selectobj.transform.position.z);
    }

    private void ChangeColor(int index)
    {

    }


    void CreateSelectEraser(int _no)
    {
   

    }

}
