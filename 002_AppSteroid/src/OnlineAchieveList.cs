using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 称号（目標）の選択リスト. Made by OnlineProfileUser.ShowAchieveList; index 0 picks the first
/// title (achieve1), 1 the second (achieve2). Only titles already opened are listed, one row each,
/// and the dialog destroys itself after the close animation.
/// </summary>
public class OnlineAchieveList : MonoBehaviour {

	public Scene_Online			sceneOnline;
	public OnlineProfile		onlineProfile;
	public OnlineProfileUser	onlineProfileUser;

	[SerializeField]
	private GameObject			dialog;
	[SerializeField]
	private GameObject			Frame;
	[SerializeField]
	private Transform			listParent;			//行の親
	[SerializeField]
	private Button				rowPref;			//行（子にテキスト）

	private int					achieveIndex;		//0:目標１ 1:目標２

	/// <summary>
	/// 表示
	/// </summary>
	public void Show( int index )
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		onlineProfile.Interactable ( false );
		achieveIndex						= index;
		Frame.SetActive ( true );

		// Rows are 80 units apart, like the profile lists.
		int		row = 0;
		for ( int i = 0; i < OnlineUserData.AchiveList.GetLength ( 0 ); i++ )
		{
			if ( !OnlineUserData.CheckOpenAchieve ( i ) )
			{
				continue;
			}
			int		achieve = i;
			Button	button = Instantiate ( rowPref ) as Button;
			button.transform.parent					= listParent;
			button.transform.localPosition			= new Vector3 ( 0, -80f * row, 0 );
			button.GetComponentInChildren<Text> ().text	= OnlineUserData.AchiveList[i,0];
			button.onClick.AddListener ( () => ClickList ( achieve ) );
			row++;
		}

		dialog.transform.localScale			= new Vector3 ( 0, dialog.transform.localScale.y, dialog.transform.localScale.z );
		iTween.ScaleTo ( dialog, iTween.Hash ( "x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog.SetActive ( true );
	}
	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		iTween.ScaleTo ( dialog, iTween.Hash ( "x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive ( false );
		Invoke ( "HideInvoke", 0.3f );
	}
	/// <summary>
	/// 非表示のインボーク
	/// </summary>
	public void HideInvoke()
	{
		dialog.SetActive ( false );
		onlineProfile.Interactable ( true );
		Destroy ( this.gameObject );
	}
	/// <summary>
	/// 行がクリックされたとき
	/// </summary>
	private void ClickList( int achieve )
	{
		if ( achieveIndex == 0 )
		{
			onlineProfileUser.SetAchieve1 ( achieve );
		}
		else
		{
			onlineProfileUser.SetAchieve2 ( achieve );
		}
		Hide ();
	}
}
