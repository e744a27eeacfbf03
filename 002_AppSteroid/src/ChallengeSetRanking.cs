/*
 * Fills the rows of an infinitely scrolling challenge ranking from an array of user entries.
 * SetData must store the array before any row is updated, because OnUpdateItem reads it by row
 * index. OnPostSetupItems subscribes OnUpdateItem to the scroller and sizes the content for max
 * rows. Indexes outside zero to max minus one are hidden, and a row whose creator id matches the
 * local one is flagged as the player's own.
 */
using UnityEngine;
using UnityEngine.EventSystems;


[RequireComponent(typeof(InfiniteScroll))]
public class ChallengeSetRanking : UIBehaviour, IInfiniteScrollSetup{

	 NiftyNetwork.ChallengeUserData[] challengeUser;

	[SerializeField]
	UnityEngine.UI.ScrollRect scrollRect;

	/// <summary>アイテムの数</summary>
	[SerializeField, Range(1, 999)]
	public int max = 30;
	
	//InfiniteScroll.OnPostSetupItems()実行時に呼ばれる
	public void OnPostSetupItems()
	{
		InfiniteScroll infinite = GetComponent<InfiniteScroll>();

		infinite.onUpdateItem.AddListener(OnUpdateItem);
		//最大数分の高さを確保する
		scrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Elastic;

		RectTransform rect = GetComponent<RectTransform> ();
		Vector2 size = rect.sizeDelta;
		// The height is row size times max, so an ItemScale of 80 with max 30 gives 2400.
		size.y = infinite.ItemScale * max;
		rect.sizeDelta = size;
	 
	}
 

	//アイテム生成時に呼ばれる
	public void OnUpdateItem(int rankCount, GameObject obj) {
		//最大値に満たなかったら非表示
		if (rankCount < 0 || rankCount >= max) {
			obj.SetActive(false);
			return;
		}

		//表示
		obj.SetActive(true);

		ChallengeRankBase rankBase = obj.GetComponentInChildren<ChallengeRankBase>();

		//自分の場合は、色替え+呼び出し先の画面をマイスコア表示にする
		bool isMe = false;
		string creatorId =	SingletonCustom<NiftyNetwork>.Instance.GetCreatorId();

		if (challengeUser[rankCount].creatorId == creatorId) {
			isMe = true;
		}
	
		rankBase.SetData (	rankCount,
		              	challengeUser [rankCount].num,
		              	challengeUser [rankCount].userName,
		              	challengeUser [rankCount].stroke,
		                isMe);
	}

	//ランキングデータの設定
	public void SetData (NiftyNetwork.ChallengeUserData[] value) {
		challengeUser = value;
	}
}
