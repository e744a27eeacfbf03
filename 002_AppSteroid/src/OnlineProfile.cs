using UnityEngine;

/// <summary>
/// プロフィール画面. The form itself is OnlineProfileUser; this screen fills it from
/// sceneOnline.myData, signs the player up (first time) or saves the changes, and deletes the
/// profile. Name, gender, age, subject, club and address can be changed again only 7 days after a
/// change (NiftyNetwork.myData.editableTime); tactics and titles any time.
/// </summary>
public class OnlineProfile : MonoBehaviour
{
	[SerializeField] private Scene_Online sceneOnline;
	[SerializeField] private OnlineProfileUser onlineProfileUser;
	[SerializeField] private GameObject Frame;
	[SerializeField] private GameObject touchBlock;		// 操作できない時に前に出すブロック

	// 表示
	public void Show()
	{
		Frame.SetActive(true);
		Interactable(true);
		OnlineUserData my = sceneOnline.myData;
		onlineProfileUser.SetPen(my.kindPen, my.penColor);
		// Back from the pen select only the pen changes; the rest of the form keeps its input.
		if (sceneOnline.StateType == Scene_Online.STATE_TYPE.SELECT)
		{
			onlineProfileUser.CommitEraser();
			return;
		}
		onlineProfileUser.SetName(my.name);
		onlineProfileUser.SetGender(my.gender);
		onlineProfileUser.SetAge(my.age);
		onlineProfileUser.SetSubject(my.subject);
		onlineProfileUser.SetClub(my.club);
		onlineProfileUser.SetAddrress(my.address);
		onlineProfileUser.SetTactics(my.tactics);
		onlineProfileUser.SetAchieve1(my.achieve1);
		onlineProfileUser.SetAchieve2(my.achieve2);
		onlineProfileUser.SetAchieveLink(my.achieveLink);
		onlineProfileUser.Commit();
	}

	// 非表示
	public void Hide(float time)
	{
		Invoke("HideInvoke", time);
	}

	private void HideInvoke()
	{
		Frame.SetActive(false);
	}

	public bool IsActive()
	{
		return Frame.activeSelf;
	}

	// 未登録か
	private bool IsFirst()
	{
		return PlayerPrefs.GetInt(NiftyNetwork.DEFINE_SIGN_UP, 0) == 0;
	}

	/// <summary>
	/// 制限のある項目を変更できるか. Always before the first sign-up.
	/// </summary>
	public bool GetEditOkFlg()
	{
		if (IsFirst())
		{
			return true;
		}
		// editableTime is stored in UTC; the clock runs in Japan time (UTC+9).
		return SingletonCustom<NiftyNetwork>.Instance.GetClock().AddHours(-9) >= SingletonCustom<NiftyNetwork>.Instance.myData.editableTime;
	}

	// 制限のある項目を変更したか
	private bool IsEditLimited()
	{
		OnlineUserData my = sceneOnline.myData;
		return onlineProfileUser.workName != my.name || onlineProfileUser.gender != my.gender || onlineProfileUser.workAge != my.age || onlineProfileUser.subject != my.subject
			|| onlineProfileUser.club != my.club || onlineProfileUser.address != my.address;
	}

	// 操作の可否
	public void Interactable(bool _flg)
	{
		touchBlock.SetActive(!_flg);
	}

	// 決定ボタン
	private void ClickEntry()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) { return; }
		onlineProfileUser.NameCheck();
		if (onlineProfileUser.textErrorFlg)
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "名前は1～7文字で入力してください",
				DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
				DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
				DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
			return;
		}
		Interactable(false);
		// The confirmation's OK calls Entry; a change of the limited items is confirmed first,
		// and refused during their wait.
		if (IsFirst())
		{
			sceneOnline.editableDialog.Show(OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_FIRST_CHECK);
		}
		else if (IsEditLimited())
		{
			sceneOnline.editableDialog.Show(GetEditOkFlg() ? OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_CHECK : OnlineEditableDialog.DIALOG_TYPE.EDITABLE_EDIT_NO);
		}
		else
		{
			Entry();
		}
	}

	// 削除ボタン
	private void ClickDelete()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		Interactable(false);
		sceneOnline.editableDialog.Show(OnlineEditableDialog.DIALOG_TYPE.EDITABLE_DELETE);
	}

	// ペン選択ボタン
	private void ClickSelect()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		sceneOnline.ToSelect(0.5f);
	}

	// 戻るボタン（未登録ならタイトルへ）
	private void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) { return; }
		if (IsFirst())
		{
			sceneOnline.ToTitle();
			return;
		}
		sceneOnline.ToMain(0.5f);
	}

	/// <summary>
	/// 登録. Signs up the first time, else saves the profile; the limited items restart their
	/// 7-day wait only when one of them changed.
	/// </summary>
	public void Entry()
	{
		bool editFlg = IsEditLimited();
		onlineProfileUser.SetMyData();
		OnlineUserData my = sceneOnline.myData;
		NiftyNetwork nifty = SingletonCustom<NiftyNetwork>.Instance;
		sceneOnline.accessDialog.Show(false);
		if (IsFirst())
		{
			nifty.CallSignUp(my.name, my.kindPen, my.penColor, my.gender, my.age, my.subject, my.club, my.address, my.tactics, my.achieve1, my.achieve2, my.achieveLink, CallbackEntry);
			return;
		}
		nifty.myData.userName = my.name;
		nifty.myData.kindPen = my.kindPen;
		nifty.myData.color = my.penColor;
		nifty.myData.gender = my.gender;
		nifty.myData.age = my.age;
		nifty.myData.subject = my.subject;
		nifty.myData.club = my.club;
		nifty.myData.address = my.address;
		nifty.myData.tactics = my.tactics;
		nifty.myData.achieve1 = my.achieve1;
		nifty.myData.achieve2 = my.achieve2;
		nifty.myData.achieveLink = my.achieveLink;
		nifty.CallUpdateUserData(editFlg, CallbackEntry);
	}

	private void CallbackEntry(NiftyNetwork.ReturnData _data)
	{
		sceneOnline.accessDialog.Hide();
		if (_data.result != NiftyNetwork.RESULT.SUCCESS)
		{
			sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.NONE);
			return;
		}
		sceneOnline.ToMain(0.5f);
	}

	/// <summary>
	/// プロフィール削除. The player is signed out on this device; the next visit signs up anew.
	/// </summary>
	public void DeleteData()
	{
		PlayerPrefs.SetInt(NiftyNetwork.DEFINE_SIGN_UP, 0);
		PlayerPrefs.DeleteKey(NiftyNetwork.DEFINE_USER_ID);
		PlayerPrefs.Save();
		sceneOnline.ToTitle();
	}
}
