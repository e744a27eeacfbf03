using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the challenge ranking list. Ranks 1–3 show a medal image in place of the number.
/// </summary>
public class ChallengeRankBase : MonoBehaviour
{
	//==========================================
	//　メンバ変数-public-(インスペクター表示)
	//==========================================
	/// <summary> 枠画像 </summary>
	[SerializeField]
	private Image imageFrame;
	/// <summary> 順位テキスト </summary>
	[SerializeField]
	private Text numText;
	/// <summary> 名前テキスト </summary>
	[SerializeField]
	private Text nameText;
	/// <summary> 打数テキスト </summary>
	[SerializeField]
	private Text strokesText;
	/// <summary> 順位画像 </summary>
	[SerializeField]
	private Image numImage;
	/// <summary> 1位画像 </summary>
	[SerializeField]
	private Sprite gold;
	/// <summary> 2位画像 </summary>
	[SerializeField]
	private Sprite silver;
	/// <summary> 3位画像 </summary>
	[SerializeField]
	private Sprite bronze;

	//==========================================
	//　メンバ変数-private-
	//==========================================
	/// <summary> 順位(0始まり) </summary>
	private int number;
	/// <summary> リスト内の番号 </summary>
	private int index;

	//==========================================
	//　public関数
	//==========================================
	/// <summary>
	/// データを設定する
	/// </summary>
	/// <param name="ind">リスト内の番号</param>
	/// <param name="num">順位</param>
	/// <param name="name">名前</param>
	/// <param name="_strokes">打数</param>
	/// <param name="myFlg">自分かどうか</param>
	public void SetData(int ind, int num, string name, int _strokes, bool myFlg)
	{
		index = ind;
		numText.text = num + "位";
		nameText.text = name;
		// Positive stroke counts get a leading "+". Zero and negatives are shown without a sign.
		strokesText.text = (_strokes <= 0 ? string.Empty : "+") + _strokes;
		// num is 1-based; number converts it to 0-based, so 0–2 are the medal ranks.
		number = num - 1;
		if (number == 0 || number == 1 || number == 2)
		{
			numText.gameObject.SetActive(false);
			numImage.gameObject.SetActive(true);
			// The scale is reset on each medal, because list rows may be reused for other ranks.
			if (number == 0)
			{
				numImage.sprite = gold;
				numImage.rectTransform.localScale = Vector3.one;
			}
			if (number == 1)
			{
				numImage.sprite = silver;
				numImage.rectTransform.localScale = Vector3.one;
			}
			if (number == 2)
			{
				numImage.sprite = bronze;
				numImage.rectTransform.localScale = Vector3.one;
			}
		}
		else
		{
			numText.gameObject.SetActive(true);
			numImage.gameObject.SetActive(false);
		}
		// 自分の枠は色を変える
		if (myFlg)
		{
			imageFrame.color = Color.cyan;
		}
		else
		{
			imageFrame.color = Color.white;
		}
	}

	/// <summary>
	/// 押された時
	/// </summary>
	public void Click()
	{
		if (SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
}
