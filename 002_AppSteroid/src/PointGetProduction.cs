/*
 * Plays a point-award animation: the point text slides to local x 0 while a particle effect plays,
 * and a second tween later moves it to the mirrored x. The Unity Start caches the text width and
 * anchor position that the public Start overload and ResetProduction use, so the overload must not
 * run before it. The finish callback fires when the slide-in ends.
 */
using UnityEngine;

public class PointGetProduction : SingletonCustom<PointGetProduction>
{
	#region ===変数===
	#region -publicフィールドセレクタ-
	[SerializeField]
	[Header("ポイントアンカー")]
	Transform pointAnchor;
	[SerializeField]
	[Header("獲得ポイント")]
	TextMesh getPoint;
	[SerializeField]
	[Header("テキストアンカー")]
	Transform textAnchor;
	Renderer textRenderer;
	[SerializeField]
	[Header("アニメーション時間")]
	float ANI_TIME = 1.0f;
	[SerializeField]
	[Header("獲得エフェクト")]
	ParticleSystem getEffect;
	#endregion

	#region -privateフィールドセレクタ-
	float wSizeDef;
	Vector3 posDef;
	System.Action finishCallBack;
	#endregion
	#endregion

	#region  ===メソッド===
	#region -MonoBehaviourフィールドセレクタ-
	void Start()
	{
		textRenderer = getPoint.GetComponent<Renderer>();
		wSizeDef = textRenderer.bounds.size.x;
		posDef = pointAnchor.localPosition;
	}
	#endregion

	#region -publicフィールドセレクタ-
	public void Start(int _getPoint, bool _addPoint = false, System.Action _action = null, float _posY = 0, bool _isPlaySe = true)
	{
		getPoint.text = _getPoint.ToString() + "Pt";
		// Shifts the text by half its width change, so text 40 units wider than at startup moves
		// +20 on x.
		textAnchor.transform.SetLocalPositionX((textRenderer.bounds.size.x - wSizeDef) * 0.5f);

		ResetProduction();
		// The Y offset is applied to the cached y on each call, so offsets do not add up.
		pointAnchor.SetLocalPositionY(posDef.y + _posY);

		iTween.MoveTo(
		pointAnchor.gameObject,
		iTween.Hash(
		iTween.PARAM_LIST.X, 0,
		iTween.PARAM_LIST.IS_LOCAL, true,
		iTween.PARAM_LIST.TIME, ANI_TIME,
		iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
		iTween.PARAM_LIST.CALL_END_METHOD, new System.Action(CallBack)
		));

		// Set to begin after twice ANI_TIME and to end at the negative of the starting x.
		iTween.MoveTo(
		pointAnchor.gameObject,
		iTween.Hash(
		iTween.PARAM_LIST.X, -posDef.x,
		iTween.PARAM_LIST.IS_LOCAL, true,
		iTween.PARAM_LIST.TIME, ANI_TIME,
		iTween.PARAM_LIST.DELAY, ANI_TIME * 2.0f
		));

		getEffect.Play();

		// Points are saved only when asked; the text shows either way.
		if (_addPoint) GameSaveData.AddHavePoint(_getPoint);

		if (_isPlaySe)
		{
			if (SingletonCustom<AudioManager>.Instance != null)
			{
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.POINT_GET);
			}
		}

		// Replaces any earlier callback; CallBack reads it when the slide-in ends.
		finishCallBack = _action;
	}

	void CallBack()
	{
		if (finishCallBack != null) finishCallBack();
	}

	public void ResetProduction()
	{
		// Stops tweens and clears particles so a repeated call restarts from the starting x.
		iTween.Stop(pointAnchor.gameObject);
		pointAnchor.SetLocalPositionX(posDef.x);

		getEffect.Stop();
		getEffect.Clear();
	}

	void AniFinish()
	{
		Debug.Log("ポイント獲得演出");
	}

	void Update()
	{

	}
	#endregion
	#endregion
}
