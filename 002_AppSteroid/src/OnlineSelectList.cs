/*
 * One slot in the club picker grid. SetClub records a club index, replaces the slot's small
 * preview with a new instance and shows the color icon when the club's second color is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineSelectList : MonoBehaviour
{
    public int index;
	private GameObject selectPenObj;
	[SerializeField] private ClubListManager clubListManager;
	[SerializeField] private GameObject colorIcon;
	
	public void SetClub(int _index)
    {
        index = _index;
        // The index is stored even when it is out of range, so GetIndex returns it, but the
        // preview and icon are left unchanged.
        if (GameDataParams.CLUB_PEN_NUM <= _index) { return; }
		CreateSelectPen(index);
        if (GameSaveData.IsClubUnlock(_index, GameSaveData.CLUB_COLOR_TYPE.COLOR_1))
        {
            colorIcon.SetActive(true);
        }
        else
        {
            colorIcon.SetActive(false);
        }
    }

    public int GetIndex()
    {
        return index;
    }

   /// <summary>
    /// クラブ生成
    /// </summary>
	private void CreateSelectPen(int _no)
	{
		// The old preview is destroyed first, so each slot holds at most one. The new preview is
		// scaled to 90 and placed at local z -10 in front of the slot.
		if (selectPenObj != null)
		{
			Object.Destroy(selectPenObj);
		}
		
		selectPenObj = clubListManager.InstantiateObj<GameObject>(_no, gameObject.transform.position, Quaternion.identity);
		selectPenObj.transform.parent = gameObject.transform;
		selectPenObj.transform.SetLocalScale(90, 90, 90);
		selectPenObj.transform.SetLocalPositionZ(-10);

        selectPenObj.transform.SetEulerAngles(GameDataParams.GetClubData(_no).eulerAngles.x
											 ,GameDataParams.GetClubData(_no).eulerAngles.y
											 ,GameDataParams.GetClubData(_no).eulerAngles.z);
	}
}
