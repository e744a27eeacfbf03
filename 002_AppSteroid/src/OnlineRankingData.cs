/*
 * Fills one row of a profile ranking chart: SetData shows the 0-based rank as 1-based text, looks
 * up the item name in the address, club or subject list chosen by the serialized ChartType, and
 * picks an up, down or equal arrow sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineRankingData : MonoBehaviour {

	public enum RANK_TYPE
	{
		UP,
		DOWN,
		EQUAL
	};

	[SerializeField]
	private OnlineChart.CHART_TYPE ChartType;	//グラフの種類

	[SerializeField]
	private Text			rankText;			//順位のテキスト
	[SerializeField]
	private Text			itemText;			//アイテムのテキスト
	[SerializeField]
	private Image			rankImage;			//ランクの画像
	[SerializeField]
	private Image			backImage;			//背景の画像
	[SerializeField]
	private Sprite			upSprite;			//上昇スプライト
	[SerializeField]
	private Sprite			downSprite;			//下落スプライト
	[SerializeField]
	private Sprite			equalSprite;		//同列スプライト
	// Use this for initialization
	void Start () 
	{
		rankText.text						= "";
		itemText.text						= "";
	}
	/// <summary>
	/// データの設定
	/// </summary>
	/// <param name="rank">Rank.</param>
	/// <param name="item">Item.</param>
	/// <param name="color">Color.</param>
	public void SetData( int rank, int item, Color color, RANK_TYPE type )
	{
		// rank is 0-based: a rank of 0 is shown as 1位.
		int i				= rank + 1;
		rankText.text		= "" + i + "位";

		if ( ChartType == OnlineChart.CHART_TYPE.ADDRESS )
		{
			// An item index past the end of its list shows the first entry; a ChartType other than
			// these three leaves itemText unchanged.
			if ( OnlineUserData.AddressList.Length <= item )
			{
				item = 0;
			}
			itemText.text		= OnlineUserData.AddressList[item];
		}
		if ( ChartType == OnlineChart.CHART_TYPE.CLUB )
		{
			if ( OnlineUserData.ClubList.Length <= item )
			{
				item = 0;
			}
			itemText.text		= OnlineUserData.ClubList[item];
		}
		if ( ChartType == OnlineChart.CHART_TYPE.SUBJECT )
		{
			if ( OnlineUserData.SubjectList.Length <= item )
			{
				item = 0;
			}
			itemText.text		= OnlineUserData.SubjectList[item];
		}

		// Resets the tint to opaque white so the arrow sprite shows in its own colours.
		rankImage.color								= new Color ( 1f, 1f, 1f, 1f );
		if ( type == RANK_TYPE.UP )
		{
			rankImage.sprite							= upSprite;
		}
		else
		if ( type == RANK_TYPE.DOWN )
		{
			rankImage.sprite							= downSprite;
		}
		else
		{
			rankImage.sprite							= equalSprite;
		}
	}
}
