/*
 * Shows one ranked user's profile in a popup. Show clamps the user's indexes, fills the text
 * fields, and after 0.1 seconds ShowInvoke grows the dialog. After another 0.25 seconds
 * CreateSelectPen shows that user's pen and only then allows closing. ClickHide and Hide shrink
 * the dialog, and after 0.3 seconds HideInvoke deactivates it and allows the next Show. Two flags
 * enforce this order: showOkFlg drops any Show made before the previous close has finished, and
 * deleteOkFlg drops any close made before the pen appears.
 */
using UnityEngine;

public class OnlineRankingUser : MonoBehaviour {
	[SerializeField] TextMesh textAchieve;	// 称号
	[SerializeField] TextMesh textName;		// 名前
	[SerializeField] TextMesh textGender;	// 性別
	[SerializeField] TextMesh textAge;	// 年齢
	[SerializeField] TextMesh textSubject;	// 得意科目
	[SerializeField] TextMesh textClub;	// 部活
	[SerializeField] TextMesh textAddress;	// 住所
	[SerializeField] TextMesh textBattle;	// 戦績
	[SerializeField] TextMesh textNum;	// 順位
	/// <summary>
	/// Cache of pen objects indexed by pen number. Each one is created on first use and reused on
	/// later shows.
	/// </summary>
	GameObject[] selectPenObj = new GameObject[GameDataParams.CLUB_PEN_NUM];
	int color;

	[SerializeField] Transform selectPenAnchor;	//筆のアンカー
	[SerializeField] ClubListManager clubListManager;
	[SerializeField] Scene_Online sceneOnline;

	GameObject onlineRewardEffect;
	[SerializeField] GameObject dialog;	// ダイアログ
	[SerializeField] GameObject Frame;	// 枠
	[SerializeField] tk2dSprite nameFrame;	// 名前枠
	int kindPen;	//筆の色番号
	public bool showFlg = false;

	/// <summary>
	/// Set false by Show and true at the end of CreateSelectPen, so ClickHide does nothing while
	/// the open sequence is still running.
	/// </summary>
	bool deleteOkFlg = false;

	/// <summary>
	/// Cleared by Show and restored only by HideInvoke, so a second Show made before the close has
	/// finished is ignored.
	/// </summary>
	bool showOkFlg = true;

	void Start () {
		dialog.SetActive (false);
		Frame.SetActive (false);
	}

	// 表示
	public void Show(NiftyNetwork.UserData user, int index) {

		if (!showOkFlg)
		{
			return;
		}

		Frame.SetActive (true);
		deleteOkFlg = false;
		showOkFlg = false;

		// If any of the three achievement indexes runs past its table, all three are reset
		// together. achieve1 becomes a default computed from the win count, and achieve2 and
		// achieveLink become 0. For example, with 10 title rows and achieve2 = 12, the title falls
		// back to that default.
		if (OnlineUserData.AchiveList.GetLength(0) <= user.achieve1)
		{

			user.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (user.battleWin);
			user.achieve2 = 0;
			user.achieveLink = 0;
		}
		if (OnlineUserData.AchiveList.GetLength(0) <= user.achieve2)
		{
			user.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (user.battleWin);
			user.achieve2 = 0;
			user.achieveLink = 0;
		}
		if (OnlineUserData.AchiveLinkList.Length <= user.achieveLink)
		{

			user.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (user.battleWin);
			user.achieve2 = 0;
			user.achieveLink =0;
		}
		// The title joins the first column of the achieve1 row, the link text, and the first
		// column of the achieve2 row.
		string text = OnlineUserData.AchiveList [user.achieve1, 0] + OnlineUserData.AchiveLinkList [user.achieveLink] + OnlineUserData.AchiveList [user.achieve2, 0];
		textAchieve.text = text;

        textName.text = user.userName;

		// Gender, subject, club and address each fall back to the first entry (0) when the index
		// is past the end of its list.
		if (OnlineUserData.GenderList.Length <= user.gender) {
			user.gender = 0;
		}
		textGender.text = OnlineUserData.GenderList [user.gender];

		// Age is shown as given, with no range check.
		textAge.text = user.age.ToString () + "才";

		if (OnlineUserData.SubjectList.Length <= user.subject) {
			user.subject = 0;
		}
		textSubject.text = OnlineUserData.SubjectList [user.subject];

		if (OnlineUserData.ClubList.Length <= user.club) {
			user.club = 0;
		}
		textClub.text = OnlineUserData.ClubList [user.club];

		if (OnlineUserData.AddressList.Length <= user.address) {
			user.address = 0;
		}
		textAddress.text = OnlineUserData.AddressList [user.address];

		// Two lines: wins and losses, then draws. For example, 12 wins, 3 losses and 1 draw gives
		// "12勝3敗" and then "1引き分け".
		textBattle.text = user.battleWin + "勝" + user.battleLose + "敗" + System.Environment.NewLine + user.battleDraw + "引き分け";
		// index is zero-based, so index 0 is shown as "1位".
		textNum.text = (index + 1) + "位";

		// Kept in a field because CreateSelectPen runs later through Invoke and takes no
		// arguments.
		kindPen = user.kindPen;

		Invoke ("ShowInvoke", 0.1f);
	}

	// 表示
	public void ShowInvoke() {
		showFlg = true;
		// z is kept and x and y start at 0, so the tween grows the dialog from nothing to full
		// size.
		dialog.transform.localScale = new Vector3 (0, 0, dialog.transform.localScale.z);
		iTween.ScaleTo (dialog, iTween.Hash (
			"x", 1,
			"y", 1,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));

		dialog.SetActive (true);
	
		// Any pen left from the previous user is hidden first. The new pen is created after 0.25
		// seconds, just after the 0.2 second grow has finished.
		HideSelectPen ();
		Invoke ("CreateSelectPen", 0.25f);
	}
	// 閉じるボタン
	public void ClickHide() {
		// Closing is refused until CreateSelectPen has run.
		if(!deleteOkFlg)
		{
			return;
		}

		showFlg = false;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
		Hide ();
	}
	// 非表示
	public void Hide() {
		Frame.SetActive (false);
		iTween.ScaleTo (dialog, iTween.Hash (
			"x", 0,
			"y", 0,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));

		// The 0.3 second delay outlasts the 0.2 second shrink, so the dialog is not switched off
		// mid-animation.
		Invoke ("HideInvoke", 0.3f);
	}
	// 閉じる
	public void HideInvoke() {
		dialog.SetActive (false);
		showOkFlg = true;
	}

	void CreateSelectPen()
	{
		int num = kindPen;

		// Each pen is instantiated only once, under the anchor and at scale 200. Later shows only
		// reuse it.
		if(selectPenObj[num] == null)
		{
			selectPenObj[num] = clubListManager.InstantiateObj<GameObject>( 
				num, selectPenAnchor.position, Quaternion.identity);	// 部活用の筆をインスタンス化	
			selectPenObj[num].transform.parent = selectPenAnchor;	
			selectPenObj[num].transform.SetLocalScale(200, 200, 200);
		}

		// The rotation from that pen's club data is applied again on every show.
		selectPenObj[num].transform.SetEulerAngles(GameDataParams.GetClubData(num).eulerAngles.x,
				GameDataParams.GetClubData(num).eulerAngles.y, 
				GameDataParams.GetClubData(num).eulerAngles.z);

		// Only the pen for num stays active. Pens cached for other users are switched off.
		for(int i = 0; i < selectPenObj.Length; i++)
		{
			if(selectPenObj[i] != null)
			{
				selectPenObj[i].SetActive(i == num);
			}
		}
		deleteOkFlg = true;
	}

	void HideSelectPen()
	{
		for(int i = 0; i < selectPenObj.Length; i++)
		{
			if(selectPenObj[i] != null)
			{
				selectPenObj[i].SetActive(false);
			}
		}
	}
}
