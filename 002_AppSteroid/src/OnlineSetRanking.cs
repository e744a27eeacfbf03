/*
 * Feeds ranking rows to an InfiniteScroll. SetData stores the user array. OnPostSetupItems
 * registers OnUpdateItem and sizes the content for max rows. Each row shows a rank and a name and
 * is marked when its user id matches the local user. SetData has to be called before rows update,
 * because OnUpdateItem reads dailyUser.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InfiniteScroll))]
public class OnlineSetRanking : UIBehaviour, IInfiniteScrollSetup
{
    NiftyNetwork.UserData[] dailyUser;  //ニフティから取得したユーザーデータ

    // 表示する最大行数
    [SerializeField, Range(1, 999)]
	public int max = 30;

    [SerializeField]
    private ScrollRect scrollRect;

    // セットアップが完了したら呼ばれます.
    public void OnPostSetupItems()
    {
        var loop = GetComponent<InfiniteScroll>();

        // アイテムの更新時に呼ばれるイベントを登録
        loop.onUpdateItem.AddListener(OnUpdateItem);

        {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
            var scrollTransform = GetComponent<RectTransform>();
            var sizeDelta = scrollTransform.sizeDelta;
            // The content height covers exactly max rows: 30 rows of ItemScale 100 give 3000.
            sizeDelta.y = loop.ItemScale * max;
            scrollTransform.sizeDelta = sizeDelta;
        }
    }

    /// <summary>
    /// Rows outside 0 to max - 1 are hidden. Any row in range reads dailyUser[rankCount], so the
    /// array needs at least max entries.
    /// </summary>
    public void OnUpdateItem(int rankCount, GameObject obj)
    {
        //表示する最大行数を超えている場合は非表示にする
        if (rankCount < 0 || rankCount >= max)
        {
            obj.SetActive(false);
        }
        else
        {
            //ランキング表示
            obj.SetActive(true);
            //表示データ
            OnlineRankBase dailyRank = obj.GetComponentInChildren<OnlineRankBase>();
            //名前を青色表示(自分の時)
            bool isName = false;
            string userId = SingletonCustom<NiftyNetwork>.Instance.GetUserId();
            if (dailyUser[rankCount].userId == userId) { isName = true; }
            // The shown rank is rankCount + 1, so row 0 shows rank 1.
            dailyRank.SetData(rankCount, rankCount + 1, dailyUser[rankCount].userName, isName);
        }
    }

    /// <summary>
    /// ランキングの生成
    /// </summary>
    public void SetData(NiftyNetwork.UserData[] value)
    {
        dailyUser = value;
    }
}
