using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the rows of an OnlineProfileList, 80 units apart, one per entry of the chosen list.
/// Clubs are listed in ClubListSort order, but a click passes the club's index in ClubList.
/// </summary>
public class OnlineSetProfileList : MonoBehaviour {

	[SerializeField]
	private OnlineProfileList	profileList;		//クリックを受けるリスト
	[SerializeField]
	private Button				rowPref;			//行（子にテキスト）

	/// <summary>
	/// リストの種類に合わせて行を作る
	/// </summary>
	public void SetListType( OnlineProfileList.LIST_TYPE type, OnlineProfileUser user )
	{
		string[]	list = OnlineUserData.AddressList;
		switch ( type )
		{
		case OnlineProfileList.LIST_TYPE.CLUB:			list = OnlineUserData.ClubListSort;		break;
		case OnlineProfileList.LIST_TYPE.SUBJECT:		list = OnlineUserData.SubjectList;		break;
		case OnlineProfileList.LIST_TYPE.TACTICS:		list = OnlineUserData.TacticsList;		break;
		case OnlineProfileList.LIST_TYPE.ACHIEVELINK:	list = OnlineUserData.AchiveLinkList;	break;
		}
		for ( int i = 0; i < list.Length; i++ )
		{
			int		index = i;
			if ( type == OnlineProfileList.LIST_TYPE.CLUB )
			{
				index	= System.Array.IndexOf ( OnlineUserData.ClubList, list[i] );
			}
			Button	button = Instantiate ( rowPref ) as Button;
			button.transform.parent					= transform;
			button.transform.localPosition			= new Vector3 ( 0, -80f * i, 0 );
			button.GetComponentInChildren<Text> ().text	= list[i];
			button.onClick.AddListener ( () => profileList.ClickList ( index ) );
		}
	}
}
