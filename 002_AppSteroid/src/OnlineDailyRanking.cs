/*
 * Runs a one-shot dialog that lists daily win-count rankings for today or yesterday and marks
 * where the current user stands. Show(bool, ...) fills the list, the date and the rank text, then
 * calls Show(int, float), which opens the dialog after a delay; Hide shrinks it, and HideInvoke
 * destroys the whole object. Update counts updateInterval down as a cooldown, and the day-switch
 * buttons ignore clicks until it reaches 0. showOkFlg and deleteOkFlg keep an open and a close
 * from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineDailyRanking : MonoBehaviour {

	// 変数 ------------------------------
	// Inspectorで設定
    public Color[] RankingColor;
    public Color[] DialogColor;
	
    [SerializeField] private OnlineSetRanking onlineSetRanking;
    [SerializeField] public ScrollRect scrollRect;
    public OnlineRanking onlineRanking;
    [SerializeField] private GameObject dialog;
    [SerializeField] private GameObject Frame;
    [SerializeField] public OnlineRankingUser user;
    private NiftyNetwork.UserData[] userList;
    [SerializeField] private tk2dSprite titleText;
    [SerializeField] private Text dayText;
    [SerializeField] private Text numText;
    /// <summary>
    /// Holds the current user's 1-based rank in the last list, or -1 until it is found.
    /// </summary>
    private int myNum = -1;

    private bool deleteOkFlg;
    private bool showOkFlg = true;

    /// <summary>
    /// Starts at 1 s, so the day buttons do nothing right after the object appears.
    /// </summary>
    private float updateInterval = 1.0f;

    // Inspectorで設定以外の変数
	private int add;

    [SerializeField] private GameObject yesterdayBt;
    [SerializeField] private GameObject todayBt;

    [SerializeField] private Image imageDialog;

	// private 関数 ---------------------------
	// Use this for initialization
	void Start () 
	{
	    dialog.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
	{
        if(updateInterval > 0)
        {
            updateInterval -= Time.deltaTime;
        }else{
            updateInterval = 0;
        }
	}

    public void Show(bool toDay, NiftyNetwork.UserData[] value)
    {
        // DialogColor index 0 is for today and 1 for yesterday, and add is also the number of days
        // subtracted for the date line. Only the button for the other day is shown.
        if(toDay){
            imageDialog.color = DialogColor[0];
            add = 0;
            titleText.SetSprite("font_today_win_num");
            yesterdayBt.SetActive(true);
            todayBt.SetActive(false);
        }else{
            imageDialog.color = DialogColor[1];
            add = 1;
            titleText.SetSprite("font_yesterday_win_num");
            yesterdayBt.SetActive(false);
            todayBt.SetActive(true);
        }

        userList = value;

        myNum = -1;

        for (int i = 0; i < value.Length; i++)
        {
            onlineSetRanking.SetData(value);
            // Matches the user by id; if the id appears more than once, the last position wins.
            if(value[i].userId == SingletonCustom<NiftyNetwork>.Instance.myData.userId){
                myNum = i+1;
            }
        }

        Show(add,0.3f);

        onlineSetRanking.max = value.Length;
        onlineSetRanking.OnPostSetupItems();

        var clock = SingletonCustom<NiftyNetwork>.Instance.GetClock().AddDays(-add);

        dayText.text = clock.ToString("yyyy年M月d日");

        // When the user is not in the list, myNum becomes 1 so that the offset below still places
        // the list at its first row.
        if(myNum == -1){
            numText.text = "あなたの順位：ランク外";
            myNum = 1;
        }else{
            numText.text = "あなたの順位："+myNum+"位";
        }

        // Shifts the list up 80 units per rank; for example, rank 5 gives y = 400.
        onlineSetRanking.transform.localPosition = new Vector3(onlineSetRanking.transform.localPosition.x,myNum*80,onlineSetRanking.transform.localPosition.z);

        scrollRect.decelerationRate = 0.135f;
    }

    public void ShowUser(int index,int number)
    {
        user.Show(userList[index],number);
    }

    public void ClickToDayDaily()
    {
        if(updateInterval > 0)
        {
            return;
        }

        if(user.showFlg)
        {
            return;
        }

        onlineRanking.toDayFlg = true;
        onlineRanking.GetDairyRanking();
        
    }

    public void ClickYesterdayDaily()
    {
        if(updateInterval > 0)
        {
            return;
        }

        if(user.showFlg)
        {
            return;
        }

        onlineRanking.toDayFlg = false;
        onlineRanking.GetDairyRanking();
        
    }

    public void Show(int _add, float time = (float)0)
    {
        if(!showOkFlg)
        {
            return;
        }

        Frame.SetActive(true);

        add = _add;
        deleteOkFlg = false;
        showOkFlg = false;
        updateInterval = 0.8f;

        // showOkFlg stays false until HideInvoke, so a second Show before the dialog has closed is
        // ignored.
        Invoke("ShowInvoke", time);
    }
    
    public void ShowInvoke()
    {
        dialog.transform.localScale = new Vector3(0 , dialog.transform.localScale.y , dialog.transform.localScale.z); 
        iTween.ScaleTo(dialog, iTween.Hash("x",1, "time",0.2f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));

        dialog.SetActive(true);
        // Hide is refused until 0.2 s after the grow tween starts, which matches the tween's
        // length.
        Invoke("DeleteOk", 0.2f);
    }


    private void DeleteOk()
    {
        deleteOkFlg = true;
    }

    public void Hide()
    {
        if(!deleteOkFlg)
        {
            return;
        }

        if(user.showFlg)
        {
            return;
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON,false);

        iTween.ScaleTo(dialog, iTween.Hash("x",0, "time",0.2f, "islocal",true, "easetype",iTween.EaseType.easeOutQuad));
        Frame.SetActive(false);

        user.Hide();

        // The 0.3 s delay lets the 0.2 s shrink finish before the dialog is switched off and the
        // object destroyed.
        Invoke("HideInvoke", 0.3f);
        scrollRect.StopMovement();
    }

    public void HideInvoke()
    {
        dialog.SetActive(false);

        showOkFlg = true;

        Destroy(this.gameObject);
    }
}
