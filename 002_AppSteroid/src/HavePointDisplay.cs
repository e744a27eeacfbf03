/*
 * Shows the saved point total, and after UpdateDisplay reloads it, steps the shown number toward
 * the new total once per frame.
 */
using UnityEngine;

public class HavePointDisplay : MonoBehaviour
{
	[Header("所持ポイント")]
	[SerializeField]
	TextMesh havePointText;
	private int havePoint;
	private int showHavePoint;


	private float UPDATE_INTERVAL;
	private float updateInterval;
	bool IS_UN_TIMESCALE;

	void OnEnable()
	{
		showHavePoint = havePoint = GameSaveData.GetHavePoint();
		havePointText.text = showHavePoint.ToString();
	}

	void Update()
	{
		if (showHavePoint != havePoint)
		{
			if (IS_UN_TIMESCALE)
			{
				updateInterval -= Time.unscaledDeltaTime;
			}
			else
			{
				updateInterval -= Time.deltaTime;
			}

			if (showHavePoint < havePoint)
			{
				// Steps by 9 while the gap is at least 9, then by 1, so going from 100 to 125
				// shows 109, 118, then 119 up to 125.
				if (havePoint - showHavePoint >= 9)
				{
					showHavePoint += 9;
				}
				else
				{
					showHavePoint += 1;
				}
			}
			else
			{
				if (showHavePoint - havePoint >= 9)
				{
					showHavePoint -= 9;
				}
				else
				{
					showHavePoint -= 1;
				}
			}

			havePointText.text = showHavePoint.ToString();
		}
	}

	public void UpdateDisplay()
	{
		havePoint = GameSaveData.GetHavePoint();
	}

	public void ClickDebug()
	{

	}
}
