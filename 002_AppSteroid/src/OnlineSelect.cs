/*
 * Runs a paged picker of unlocked clubs for the online profile. Show gathers the unlocked club
 * indices into openPenList, works out pageMax and the page holding the current kindPen, and then
 * ChangePage fills the slots with 12 clubs per page. The arrow handlers move between pages and
 * wrap around at either end. A click on a slot runs ChangeColor and then CreateSelectPen, which
 * shows one large preview, writes kindPen and refreshes the stat displays. workPen keeps the
 * kindPen from Show time so ClickReturn can put it back, while ClickChange keeps the new choice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class OnlineSelect : MonoBehaviour
{
	[SerializeField] private GameObject Frame;
	[SerializeField] private Scene_Online sceneOnline;
	/// <summary>
	/// Slots in on-page order. ChangePage maps slot i to entry i + page * 12, and ClickList0 to
	/// ClickList11 read slots 0 to 11 by position.
	/// </summary>
	[SerializeField] private OnlineSelectList[] onlineSelectList;
	/// <summary>
	/// Club indices unlocked in their base color, in ascending index order. The list is rebuilt on
	/// every Show.
	/// </summary>
	public List<int> openPenList;
	/// <summary>
	/// kindPen as it was when Show ran. ClickReturn writes it back.
	/// </summary>
	private int workPen = 0;
	private int page;
	/// <summary>
	/// Highest zero-based page index, set in Show as (Count - 1) / 12.
	/// </summary>
	private int pageMax;
	/// <summary>
	/// Marker placed over the slot whose club equals kindPen. It is disabled whenever that club is
	/// not on the current page.
	/// </summary>
	[SerializeField] private MeshRenderer selectObjRenderer; 
	/// <summary>
	/// Cache of large previews with one entry per club index. An entry is filled on first selection
	/// and then only shown or hidden, never rebuilt.
	/// </summary>
	private GameObject[] selectPenObj = new GameObject[GameDataParams.CLUB_PEN_NUM];
	[SerializeField] private GameObject textFrame;
	[SerializeField] private GameObject eraserFrame;
	[SerializeField] private GameObject selectFrame;
	[SerializeField] private GameObject buttonFrame;
	[SerializeField] private Transform selectPenAnchor;
	[SerializeField] private ClubListManager clubListManager;
    [Header("パワー")]
    [SerializeField] private TextMesh power;
	[Header("ゲージ")]
	[SerializeField] private ParamGauge impactGauge;
	[SerializeField, Header("カーソル速度")] private ParamGauge cursor;
    [SerializeField, Header("アビリティ")] private TextMesh ability;
    [SerializeField, Header("アビリティ説明ボタン")] private GameObject abilityButton;
    // プレイヤータイプ
    private enum PLAYER_TYPE
	{
		NONE = -1,
		PLAYER_1,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
	};

	/// <summary>
	/// Leaves without keeping the change: kindPen goes back to its value from Show time. While the
	/// network access flag is set, only the button sound plays.
	/// </summary>
	private void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) { return; }
        sceneOnline.myData.kindPen = workPen;
        sceneOnline.ToProfile(0.5f);
	}

	/// <summary>
	/// Leaves and keeps the kindPen and penColor already written by the slot clicks.
	/// </summary>
	private void ClickChange()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) { return; }
        sceneOnline.ToProfile(0.5f);
	}

	private void ClickArrowRight()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// Steps one page forward and wraps from pageMax back to 0.
		page++;
        if (page > pageMax)
        {
            page = 0;
        }
        ChangePage();
    }
    /// <summary>
    /// Jumps two pages, stopping at the last page before wrapping. With pageMax 4, page 3 goes to
    /// 5, which is past the end, and since 3 is not the last page it lands on 4. From page 4 the
    /// jump gives 6, and because it started on the last page it wraps to 0.
    /// </summary>
    private void ClickArrowRight2()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        int p = page;
        page += 2;
        if (page > pageMax)
        {
            if (p == pageMax)
            {
                page = 0;
            }
            else
            {
                page = pageMax;
            }
        }
        ChangePage();
    }

    private void ClickArrowLeft()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        // Steps one page back and wraps from 0 to pageMax.
        page--;
        if (page < 0)
        {
            page = pageMax;
        }
        ChangePage();
    }
    /// <summary>
    /// Mirrors ClickArrowRight2. From page 1, -1 is below zero but 1 is not the first page, so it
    /// lands on 0. From page 0 it wraps to pageMax.
    /// </summary>
    private void ClickArrowLeft2()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        int p = page;
        page -= 2;
        if (page < 0)
        {
            if (p == 0)
            {
                page = pageMax;
            }
            else
            {
                page = 0;
            }
        }
        ChangePage();
    }

    /// <summary>
    /// Each slot starts hidden and is shown only when its entry exists in both openPenList and
    /// EraserTable. Page 1, slot 3 reads entry 15.
    /// </summary>
    private void ChangePage()
    {
        // The marker is hidden first and turned back on only if a visible slot holds kindPen, so
        // it never stays over a slot from a previous page.
        selectObjRenderer.enabled = false;
        for (int i = 0; i < onlineSelectList.Length; i++)
        {
            onlineSelectList[i].gameObject.SetActive(false);
            int n = i + page * 12;
            if (OnlineEraserSetting.EraserTable.Length > n)
            {
                if (openPenList.Count > n)
                {
                    onlineSelectList[i].gameObject.SetActive(true);
                    onlineSelectList[i].SetClub(openPenList[n]);

                    if (onlineSelectList[i].index == sceneOnline.myData.kindPen)
                    {
                        Debug.Log("index:" + n);
                        selectObjRenderer.enabled = true;
                        // Moves the marker in x and y only and keeps its own z, so its depth
                        // against the slot previews does not change.
                        selectObjRenderer.transform.position = new Vector3(onlineSelectList[i].transform.position.x, onlineSelectList[i].transform.position.y, selectObjRenderer.transform.position.z);
                    }
                }
            }
        }
    }

    public void Show()
    {
        Frame.SetActive(true);
        ShowInit();
        // Frames are placed off screen at once, and the slide-in starts 0.5 s later.
        Invoke("ShowInvoke", 0.5f);
        // Keeps the previous scene state before switching to SELECT.
        sceneOnline.StateTypeBefore = sceneOnline.StateType;
        sceneOnline.StateType = Scene_Online.STATE_TYPE.SELECT;
        workPen = sceneOnline.myData.kindPen;
        //獲得済みのクラブを取得
        openPenList = new List<int>();
        for (int i = 0; i < GameDataParams.CLUB_PEN_NUM; i++)
        {
            if (GameSaveData.IsClubUnlock(i, GameSaveData.CLUB_COLOR_TYPE.COLOR_0))
            {
                openPenList.Add(i);
            }
        }
        // Integer division gives the last page index: 25 clubs give 24 / 12 = 2, so pages 0 to 2.
        // An empty list gives -1 / 12 = 0, because division truncates toward zero.
        pageMax = (openPenList.Count - 1) / 12;
        for (int i = 0; i < openPenList.Count; i++)
        {
            if (openPenList[i] == sceneOnline.myData.kindPen)
            {
                // The page is taken from the club's position in the list, not its club index:
                // position 13 is on page 1. If kindPen is not in the list, page keeps its earlier
                // value.
                page = i / 12;
            }
        }
        ChangePage();
        //選択クラブを生成
        CreateSelectPen(sceneOnline.myData.kindPen);
    }
    /// <summary>
    /// These off-screen offsets are the same as Hide's targets, so the slide-in and slide-out cover
    /// the same distance.
    /// </summary>
    private void ShowInit()
    {
        textFrame.transform.localPosition = new Vector3(0, 400, textFrame.transform.localPosition.z);
        eraserFrame.transform.localPosition = new Vector3(0, 640, eraserFrame.transform.localPosition.z);
        selectFrame.transform.localPosition = new Vector3(0, -800, selectFrame.transform.localPosition.z);
        buttonFrame.transform.localPosition = new Vector3(0, -300, buttonFrame.transform.localPosition.z);
    }
    private void ShowInvoke()
    {
        // Each frame tweens to its local origin over 0.4 s.
        iTween.MoveTo(textFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(eraserFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(selectFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// time only sets when Frame is turned off. The tweens always run for 0.4 s, so a shorter time
    /// cuts the slide off when Frame is deactivated.
    /// </summary>
    public void Hide(float time)
    {
        iTween.MoveTo(textFrame, iTween.Hash("x", 0, "y", 400f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(eraserFrame, iTween.Hash("x", 0, "y", 640f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(selectFrame, iTween.Hash("x", 0, "y", -800f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        Invoke("HideInvoke", time);
    }

    private void HideInvoke()
    {
        Frame.SetActive(false);
    }

    private void ClickList0()
    {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        // ChangeColor must run before CreateSelectPen. It compares the clicked index with the old
        // kindPen, so a second click on the selected club toggles its color. CreateSelectPen then
        // overwrites kindPen and reads the new penColor.
        ChangeColor(onlineSelectList[0].GetIndex());
        CreateSelectPen(onlineSelectList[0].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[0].transform.position.x, onlineSelectList[0].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList1()
    {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[1].GetIndex());
        CreateSelectPen(onlineSelectList[1].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[1].transform.position.x, onlineSelectList[1].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList2()
    {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[2].GetIndex());
        CreateSelectPen(onlineSelectList[2].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[2].transform.position.x, onlineSelectList[2].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList3()
    {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[3].GetIndex());
        CreateSelectPen(onlineSelectList[3].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[3].transform.position.x, onlineSelectList[3].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList4()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[4].GetIndex());
        CreateSelectPen(onlineSelectList[4].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[4].transform.position.x, onlineSelectList[4].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList5()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[5].GetIndex());
        CreateSelectPen(onlineSelectList[5].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[5].transform.position.x, onlineSelectList[5].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList6()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[6].GetIndex());
        CreateSelectPen(onlineSelectList[6].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[6].transform.position.x, onlineSelectList[6].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList7()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[7].GetIndex());
        CreateSelectPen(onlineSelectList[7].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[7].transform.position.x, onlineSelectList[7].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList8()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[8].GetIndex());
        CreateSelectPen(onlineSelectList[8].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[8].transform.position.x, onlineSelectList[8].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList9()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[9].GetIndex());
        CreateSelectPen(onlineSelectList[9].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[9].transform.position.x, onlineSelectList[9].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList10()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[10].GetIndex());
        CreateSelectPen(onlineSelectList[10].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[10].transform.position.x, onlineSelectList[10].transform.position.y, selectObjRenderer.transform.position.z);
    }
    private void ClickList11()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ChangeColor(onlineSelectList[11].GetIndex());
        CreateSelectPen(onlineSelectList[11].GetIndex());
        selectObjRenderer.transform.position = new Vector3(onlineSelectList[11].transform.position.x, onlineSelectList[11].transform.position.y, selectObjRenderer.transform.position.z);
    }

    /// <summary>
    /// penColor becomes 0 when the club's second color is locked or when a different club is
    /// clicked. It flips between 0 and 1 only when the current club is clicked again and its second
    /// color is unlocked.
    /// </summary>
    private void ChangeColor(int index)
	{
        //カラー2
        if (!GameSaveData.IsClubUnlock(index, GameSaveData.CLUB_COLOR_TYPE.COLOR_1))
        {
            //本体
            sceneOnline.myData.penColor = 0;
            return;
        }

        if (index == sceneOnline.myData.kindPen)
        {
            //カラー変更
            if (sceneOnline.myData.penColor == 0)
            {
                //マル色
                sceneOnline.myData.penColor = 1;
            }
            else
            {
                //無色
                sceneOnline.myData.penColor = 0;
            }
        }
        else
        {
            //本体
            sceneOnline.myData.penColor = 0;
        }
    }
    /// <summary>
    /// クラブ生成
    /// </summary>
	private void CreateSelectPen(int _no)
	{
		// The first request for a club creates its preview under the anchor at scale 250.
		if (selectPenObj[_no] == null)
		{
			selectPenObj[_no] = clubListManager.InstantiateObj<GameObject>(_no, selectPenAnchor.position, Quaternion.identity);
			selectPenObj[_no].transform.parent = selectPenAnchor;
			selectPenObj[_no].transform.SetLocalScale(250, 250, 250);
		}
		// Rotation is reset from the club data on every call, including when a cached preview is
		// reused.
		selectPenObj[_no].transform.SetEulerAngles(GameDataParams.GetClubData(_no).eulerAngles.x
											   ,   GameDataParams.GetClubData(_no).eulerAngles.y
											   ,   GameDataParams.GetClubData(_no).eulerAngles.z);

		selectPenObj[_no].GetComponent<ClubScript>().ChangeColor(sceneOnline.myData.penColor);

		// Only the requested preview stays active. Slots that were never created are skipped.
		for (int i = 0; i < selectPenObj.Length; i++)
		{
			if (selectPenObj[i] != null)
			{
				if (i == _no)
				{
					selectPenObj[i].SetActive(true);
				}
				else
				{
					selectPenObj[i].SetActive(false);
				}
			}
		}
		// The selection is saved at once. ClickReturn is what undoes it.
		sceneOnline.myData.kindPen = _no;
		//クラブのステータスを表示
        power.text = GameDataParams.GetClubData(_no).power.ToString();
		impactGauge.SetData(GameDataParams.GetClubData(_no).impactGauge.niceRange, GameDataParams.GetClubData(_no).impactGauge.badRange);
		cursor.SetData(GameDataParams.GetClubData(_no).GetBarSpeed(true), GameDataParams.MIN_BAR_SPEED, GameDataParams.MAX_BAR_SPEED);
        // The ability array is indexed by penColor, so the two colors of one club can show
        // different abilities.
        ability.text = GameDataParams.GetClubAbilityName(GameDataParams.GetClubData(_no).ability[sceneOnline.myData.penColor]);
        //アビリティボタン
        if (GameDataParams.GetClubAbilityName(GameDataParams.GetClubData(_no).ability[sceneOnline.myData.penColor]) != "なし")
        {
            // The help button is shown only when the ability name differs from the literal "なし".
            abilityButton.SetActive(true);
        }
        else
        {
            abilityButton.SetActive(false);
        }
    }

    public void ClickAbilityHelpButton()
    {
        // Ignored while the scene is fading. Otherwise it opens a text dialog with the description
        // of the ability for the current kindPen and penColor.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) { return; }
        SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT,
            GameDataParams.GetClubAbilityDesc(GameDataParams.GetClubData(sceneOnline.myData.kindPen).ability[sceneOnline.myData.penColor]));
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public bool IsActive()
    {
        // Reports whether the picker is on screen through Frame's active flag.
        return Frame.activeSelf;
    }
}
