/*
 * Drives the near-pin screen's UI. It shows and hides the help dialog with its start and title
 * buttons, and opens results and shot effects. The result and shot-effect managers are created
 * from prefabs on first use, parented under this object and reused afterwards. The help dialog
 * scales in with easeOutBack and scales out with easeInBack. Only when the scale-out ends does
 * HidePleasureHelp deactivate it, so IsShowPleasureHelp stays true during the closing animation.
 */
using UnityEngine;

//===============================================================================
// GUIマネージャー.
//===============================================================================
public class Pleasure_GUIManager : SingletonCustom<Pleasure_GUIManager> {
	[SerializeField, Header("リザルト")]
	Pleasure_ResultManager resultManagerPref;
	Pleasure_ResultManager resultManager;

	[SerializeField, Header("ショットエフェクト")]
	ShotEffectManager shotEffectManagerPref;
	ShotEffectManager shotEffectManager;

	[SerializeField, Header("ヘルプダイアログ")]
	GameObject pleasureHelp;
	[SerializeField, Header("スタートボタン")]
	GameObject startButton;
	[SerializeField, Header("タイトルボタン")]
	GameObject titleButton;

	[Header("ヘルプ表示時間"), SerializeField]
	private float helpShotTime;

	[Header("通信中ダイアログ"), SerializeField]
	private OnlineAccessDialog accessDialog;


	//===========================================================================
	// 初期化.
	//===========================================================================
	void Start() {
		// Help and both buttons begin hidden until ShowPleasureHelp is called.
		pleasureHelp.SetActive( false );
		startButton.SetActive( false );
		titleButton.SetActive( false );
	}

	//===========================================================================
	// ヘルプの表示.
	//===========================================================================
	public void ShowPleasureHelp() {
		pleasureHelp.SetActive( true );

		// The tween runs from whatever scale the dialog currently has. After a previous close that
		// scale is zero, so the dialog grows from nothing.
		iTween.ScaleTo( pleasureHelp, iTween.Hash(
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.TIME, helpShotTime,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
		) );

		// The buttons appear at once, while the dialog is still scaling.
		startButton.SetActive( true );
		titleButton.SetActive( true );
	}

	//===========================================================================
	// ヘルプの非表示.
	//===========================================================================
	public void HidePleasureHelp() {
		pleasureHelp.SetActive( false );
		startButton.SetActive( false );
		titleButton.SetActive( false );
	}

	//===========================================================================
	// ヘルプボタンを押した.
	//===========================================================================
	public void ClickPleasureHelpButton() {
		// Hiding is deferred to the tween's end callback, so the buttons remain active while the
		// dialog shrinks.
		iTween.ScaleTo( pleasureHelp, iTween.Hash(
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.TIME, helpShotTime,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.CALL_END_METHOD, new System.Action( HidePleasureHelp )
		) );
	}

	//===========================================================================
	// ヘルプが表示中か.
	//===========================================================================
	public bool IsShowPleasureHelp() {
		return pleasureHelp.activeSelf;
	}

	//===========================================================================
	// リザルト表示.
	//===========================================================================
	public void ShowResult( int _getPoint ) {
		if ( resultManager == null ) {
			// The prefab's own position is used as an offset from this manager. The same instance
			// is reopened on later calls.
			resultManager = Instantiate( resultManagerPref, transform.position + resultManagerPref.transform.position, Quaternion.identity ) as Pleasure_ResultManager;
			resultManager.transform.parent = transform;
		}

		resultManager.Open( _getPoint );
	}

	//===========================================================================
	// ショットエフェクト再生.
	//===========================================================================
	public void PlayShotEffect( ShotEffectManager.ShotType _typ ) {
		if ( shotEffectManager == null ) {
			// Created lazily on the first shot, then reused for every later effect.
			shotEffectManager = Instantiate( shotEffectManagerPref, transform.position + shotEffectManagerPref.transform.position, Quaternion.identity ) as ShotEffectManager;
			shotEffectManager.transform.parent = transform;
		}

		shotEffectManager.PlayEffect( _typ );
	}

	//===========================================================================
	// アクセスダイアログ.
	//===========================================================================
	public void ShowAccessDialog() {
		// Visibility is left entirely to the dialog component.
		accessDialog.Show( false );
	}
	public void HideAccessDialog() {
		accessDialog.Hide();
	}
}
