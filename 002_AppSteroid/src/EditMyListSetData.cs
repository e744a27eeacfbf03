/*
 * Fills the rows of an infinitely scrolling my-list from a stage-data list stored by SetData.
 * OnPostSetupItems subscribes OnUpdateItem to the scroller and sizes the content for max rows.
 * EditMyList sets max to the list count first, so each shown row index maps to one list entry.
 * Indexes outside zero to max minus one are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


[RequireComponent(typeof(InfiniteScroll))]
public class EditMyListSetData : UIBehaviour, IInfiniteScrollSetup{

	List<NiftyNetwork.StageData> listStageData;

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
		
		EditMyListRowBase rankRow = obj.GetComponentInChildren<EditMyListRowBase>();

		rankRow.SetData (	rankCount,
		              	listStageData[rankCount]);
	}

	//ランキングデータの設定
	public void SetData (List<NiftyNetwork.StageData> value) {
		listStageData = value;
	}
}
