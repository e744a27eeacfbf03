/*
 * Shows one row of the daily ranking. SetData writes the 1-based rank and the name, swaps the rank
 * text for a gold, silver or bronze image on the first three places, and tints the frame cyan for
 * the player's own row. Click opens the user panel of OnlineDailyRanking for this row, passing its
 * list index and 0-based rank, unless that panel is already open.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineRankBase : MonoBehaviour
{
	[SerializeField]
	private Image			imageFrame;		//フレーム
	[SerializeField]
	private Text			numText;		//順位テキスト
	[SerializeField]
	private Text			nameText;		//名前テキスト
	[SerializeField]
	private Image			numImage;		//順位画像
	[SerializeField]
	private Sprite			gold;			//金
	[SerializeField]
	private Sprite			silver;			//銀
	[SerializeField]
	private Sprite			bronze;			//銅

	[SerializeField]
	private OnlineDailyRanking	onlineDailyRanking;

	private int			number				= 0;		//順位
	private int			index				= 0;		//インデックス

	public void SetData( int ind, int num, string name, bool myFlg )
	{
		index								= ind;
		numText.text						= num + "位";
		nameText.text						= name;

		// Stored 0-based: a num of 2 gives 1, which hides the text and shows the silver image; a
		// num of 4 gives 3 and keeps the text.
		number								= num - 1;

		//１から３位
		if ( number == 0 || number == 1 || number == 2 ) 
		{
			numText.gameObject.SetActive ( false );
			numImage.gameObject.SetActive ( true );
			if ( number == 0 )
			{
				numImage.sprite						= gold;
				numImage.rectTransform.localScale	= Vector3.one;
			}
			if ( number == 1 )
			{
				numImage.sprite						= silver;
				numImage.rectTransform.localScale	= Vector3.one;
			}
			if ( number == 2 )
			{
				numImage.sprite						= bronze;
				numImage.rectTransform.localScale	= Vector3.one;
			}
		}
		else
		{
			numText.gameObject.SetActive ( true );
			numImage.gameObject.SetActive ( false );
		}
		if ( myFlg )
		{
			imageFrame.color					= Color.cyan;
		}
		else
		{
			imageFrame.color					= Color.white;
		}
	}

	public void Click()
	{
		//ユーザー画面が表示されているときは、他が押せないようにする
		if ( onlineDailyRanking.user.showFlg )
			return;
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		onlineDailyRanking.ShowUser( index, number );
	}
}
