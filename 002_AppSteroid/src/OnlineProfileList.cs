/*
 * Runs one pop-up picker for a single profile field of OnlineProfileUser. Show turns the list
 * index into a LIST_TYPE, refuses the address, club and subject lists when the profile is not
 * editable, fills the title and rows, opens the dialog with a scale tween and scrolls to the
 * current choice. A row click goes through ClickList, which stores the choice with the matching
 * OnlineProfileUser setter and then calls Hide. HideInvoke later re-enables the profile screen and
 * destroys this object, so each instance serves one pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineProfileList : MonoBehaviour {

	/// <summary>
	/// The member order must match titleList and the index callers pass to Show, since Show casts
	/// that index straight to this enum and also uses it to pick the title.
	/// </summary>
	public enum LIST_TYPE
	{
		ADDRESS,	//住所
		CLUB,		//部活
		SUBJECT,	//好きな教科
		TACTICS,	//戦術
		ACHIEVELINK	//接続詞
	};

	public LIST_TYPE		StateType;
	public Color[]			ProfileColor;

	[SerializeField]
	public Scene_Online		sceneOnline;
	public OnlineProfile	onlineProfile;
	public OnlineProfileUser	onlineProfileUser;
	[SerializeField]
	public ScrollRect		scrollRect;	

	[SerializeField]
	private GameObject		dialog;
	[SerializeField]
	private GameObject		Frame;

	[SerializeField]
	private OnlineSetProfileList	profileList;

	[SerializeField]
	private Text				titleText;			//ラベルのテキスト

	/// <summary>
	/// One title per LIST_TYPE, in enum order; an index of 5 or more passed to Show throws when the
	/// title is looked up.
	/// </summary>
	private string[]		titleList = {	"出身地を選んでください",
											"部活を選んでください",
											"好きな教科を選んでください",
											"作戦を選んでください",
											"助詞を選んでください" };
	// Use this for initialization
	void Start () {

	}
	public void Show( int index )
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		onlineProfile.Interactable ( false );

		// TACTICS and ACHIEVELINK open even when GetEditOkFlg is false; the other three show the
		// not-editable dialog instead and skip the list.
		StateType = ( LIST_TYPE )index;
		if ( StateType != LIST_TYPE.TACTICS && StateType != LIST_TYPE.ACHIEVELINK && !onlineProfile.GetEditOkFlg() )
		{
			sceneOnline.editableDialog.Show ( OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_NO );
			return;
		}

		Frame.SetActive ( true );

		titleText.text						= titleList[index];
		profileList.SetListType ( ( LIST_TYPE )index, onlineProfileUser );
		
		dialog.transform.localScale			= new Vector3 ( 0, dialog.transform.localScale.y, dialog.transform.localScale.z );
		// The opening scale is 1 on x, as in ShowInvoke.
		iTween.ScaleTo ( dialog, iTween.Hash ( "x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog.SetActive ( true );

		int		ind = 0;
		int		max = 0;
		if ( StateType == LIST_TYPE.ADDRESS )
		{
			ind		= onlineProfileUser.address;
			max 	= OnlineUserData.AddressList.Length;
		}
		if ( StateType == LIST_TYPE.CLUB )
		{
			ind		= System.Array.IndexOf ( OnlineUserData.ClubList, OnlineUserData.ClubList[ onlineProfileUser.club ] );
			max 	= OnlineUserData.ClubList.Length;
		}
		if ( StateType == LIST_TYPE.SUBJECT )
		{
			ind		= onlineProfileUser.subject;
			max 	= OnlineUserData.SubjectList.Length;
		}
		if ( StateType == LIST_TYPE.TACTICS )
		{
			ind		= onlineProfileUser.tactics;
			max 	= OnlineUserData.TacticsList.Length;
		}
		if ( StateType == LIST_TYPE.ACHIEVELINK )
		{
			ind		= onlineProfileUser.achievelink;
			max 	= OnlineUserData.AchiveLinkList.Length;
		}

		// Scrolls so the current choice sits near the top, at 80 units per row: pos is clamped to
		// the end of the list, and anything past 710 gets an extra 355. For example, choice 20 of
		// 47 gives 1680, under the limit of 80*47-710 = 3050, so it becomes 1680+355 = 2035;
		// choice 3 gives 320 and is left as is.
		float	pos					= ind * 80f + 80f;
		float	maxPos				= 80f * max - 710f;
		if ( pos > maxPos )
		{
			pos						= maxPos;
		}
		if ( pos > 710f ){ 
			pos						+= 355f;
		}
		profileList.transform.localPosition		= new Vector3 ( profileList.transform.localPosition.x, pos, profileList.transform.localPosition.z );
		Debug.Log ( "profileList.transform.localPosition" + profileList.transform.localPosition );
	}
	/// <summary>
	/// 表示のインボーク
	/// </summary>
	private void ShowInvoke()
	{
		dialog.transform.localScale			= new Vector3 ( 0, dialog.transform.localScale.y, dialog.transform.localScale.z );
		iTween.ScaleTo ( dialog, iTween.Hash ( "x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog.SetActive ( true );
	}
	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		// seInterval belongs to OnlineProfileUser, whose Update counts it down, so two closes
		// within 0.2 seconds play the sound only once.
		if ( onlineProfileUser.seInterval <= 0f )
		{
			SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
			onlineProfileUser.seInterval		= 0.2f;
		}
		iTween.ScaleTo ( dialog, iTween.Hash ( "x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive ( false );
		// HideInvoke waits 0.3 seconds so the 0.2 second shrink tween can finish before the object
		// is removed.
		Invoke ( "HideInvoke", 0.3f );
	}
	/// <summary>
	/// 非表示のインボーク
	/// </summary>
	public void HideInvoke()
	{
		dialog.SetActive ( false );
		onlineProfile.Interactable ( true );
		// Destroys the whole list object, so OnlineProfileUser creates a new instance every time a
		// list is shown.
		Destroy ( this.gameObject );
	}
	/// <summary>
	/// ページリストがクリックされたとき
	/// </summary>
	/// <param name="index">Index.</param>
	public void ClickList( int index )
	{
		// Each setter resets an index past the end of its list to 0 and refreshes the shown text,
		// so the dialog closes on a valid choice.
		if ( StateType == LIST_TYPE.ADDRESS )
		{
			onlineProfileUser.SetAddrress ( index );
		}
		if ( StateType == LIST_TYPE.CLUB )
		{
			onlineProfileUser.SetClub ( index );
		}
		if ( StateType == LIST_TYPE.SUBJECT )
		{
			onlineProfileUser.SetSubject ( index );
		}
		if ( StateType == LIST_TYPE.TACTICS )
		{
			onlineProfileUser.SetTactics ( index );
		}
		if ( StateType == LIST_TYPE.ACHIEVELINK )
		{
			onlineProfileUser.SetAchieveLink ( index );
		}
		Hide ();
	}
}
