/*
 * Plays a one-shot shot-result text in which letters fade in one after another and then fade out.
 * NICE_SHOT letters also pop up and scale in, and DUFF_SHOT letters fall and spin as they fade to
 * black, while attached particles start alongside. Awake gathers the letters for the current
 * language and records their transparent colours, rest positions and scales. PlayEffect resets to
 * those and queues iTween animations, and Update deactivates the object when the countdown
 * expires; activating it is left to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShotEffect : MonoBehaviour {

	/// <summary>
	/// Selects the pop-in, fall-and-spin or plain fade variant in PlayEffect and the particle
	/// delays.
	/// </summary>
	[SerializeField, Header( "ショットタイプ" )]
	private ShotEffectManager.ShotType shotType;

	private Color colorTemp;

	[SerializeField, Header("エフェクト時間")]
	private float APPEAR_TIME = 1.0f;
	[SerializeField, Header("文字毎のずれ")]
	private float INTERVAL_TIME = 0.2f;

	[SerializeField, Header( "ショット文字" )]
	private tk2dSpriteController[] shotTextJP;
	[SerializeField, Header( "Shot文字" )]
	private tk2dSpriteController[] shotTextEN;
	/// <summary>
	/// The three lists below hold, at each letter's index, its transparent colour, rest position
	/// and rest scale.
	/// </summary>
	private List<tk2dSpriteController> shotTextList = new List<tk2dSpriteController>();
	private List<Color> shotTextColor = new List<Color>();
	private List<Vector3> shotTextLocalPosDef = new List<Vector3>();
	private List<Vector3> shotTextLocalScaleDef = new List<Vector3>();

	[SerializeField, Header( "付属エフェクト" )]
	private ParticleSystem[] optionEffect;

	[SerializeField, Header("エフェクト表示時間")]
	private float SHOW_TIME = 0.5f;

	private float hideTime;

	private void Awake() {
		if ( Define.IsEnglishLanguage() ) {
			for ( int i = 0; i < shotTextEN.Length; ++i ) {
				shotTextList.Add( shotTextEN[i] );
			}
		} else {
			for ( int i = 0; i < shotTextJP.Length; ++i ) {
				shotTextList.Add( shotTextJP[i] );
			}
		}

		for ( int i = 0; i < shotTextList.Count; ++i ) {
			colorTemp = shotTextList[i].Color;
			// Stored colours have alpha 0 and serve both as start state and fade-out target.
			colorTemp.a = 0;
			shotTextList[i].Color = colorTemp;
			shotTextColor.Add( shotTextList[i].Color );
			shotTextLocalPosDef.Add( shotTextList[i].transform.localPosition );
			shotTextLocalScaleDef.Add( shotTextList[i].transform.localScale );
		}

	}

	/// <summary>
	/// Restores each letter after stopping its tweens; the object stays active and particles are
	/// left running.
	/// </summary>
	public void ResetEffect() {
		for ( int i = 0; i < shotTextList.Count; ++i ) {
			iTween.Stop( shotTextList[i].gameObject );
			shotTextList[i].Color = shotTextColor[i];
			shotTextList[i].transform.localPosition = shotTextLocalPosDef[i];
			shotTextList[i].transform.localScale = shotTextLocalScaleDef[i];
			shotTextList[i].transform.SetLocalEulerAnglesZ(0);
		}
	}


	/// <summary>
	/// エフェクトを再生
	/// </summary>
	public void PlayEffect() {

		// Reset first so the Y values read below are rest heights.
		ResetEffect();

		for ( int i = 0; i < shotTextList.Count; ++i ) {

			if ( shotType == ShotEffectManager.ShotType.NICE_SHOT ) {
				// The letter rises 20 units over half APPEAR_TIME, then the second MoveTo, delayed
				// by that half, brings it back to rest while it grows from zero scale.
				iTween.MoveTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME * 0.5f,
					iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME,
					iTween.PARAM_LIST.Y, shotTextList[i].transform.localPosition.y + 20,
					iTween.PARAM_LIST.IS_LOCAL, true,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
					) );
				iTween.MoveTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME + APPEAR_TIME * 0.5f,
					iTween.PARAM_LIST.Y, shotTextList[i].transform.localPosition.y,
					iTween.PARAM_LIST.IS_LOCAL, true
					) );
				iTween.ScaleFrom( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME,
					iTween.PARAM_LIST.X, 0,
					iTween.PARAM_LIST.Y, 0,
					iTween.PARAM_LIST.IS_LOCAL, true,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBackPowerful
					) );
			}
			colorTemp = shotTextColor[i];
			colorTemp.a = 1;
			iTween.ColorTo( shotTextList[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME,
				iTween.PARAM_LIST.COLOR, colorTemp
				) );

			if ( shotType == ShotEffectManager.ShotType.DUFF_SHOT ) {
				// DUFF_SHOT letters fade to transparent black while dropping 20, 40 or 60 units,
				// since the integer Random.Range(1, 4) yields 1 to 3.
				colorTemp = Color.black;
				colorTemp.a = 0;
				iTween.ColorTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, shotTextList.Count * INTERVAL_TIME + SHOW_TIME, 
					iTween.PARAM_LIST.COLOR, colorTemp
					) );
				iTween.MoveTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, shotTextList.Count * INTERVAL_TIME + SHOW_TIME, 
					iTween.PARAM_LIST.Y, shotTextList[i].transform.localPosition.y - 20.0f * Random.Range( 1, 4 ),
					iTween.PARAM_LIST.IS_LOCAL, true,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
					) );
				// Spins 720 to 900 degrees; integer Random.Range(0, 2) yields 0 or 1, which picks
				// the direction.
				iTween.RotateTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, shotTextList.Count * INTERVAL_TIME + SHOW_TIME,
					iTween.PARAM_LIST.Z, Random.Range( 720f, 900f ) * ( Random.Range( 0, 2 ) != 0 ? 1 : -1 ),
					iTween.PARAM_LIST.IS_LOCAL, true,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
					) );
			} else {
				// Other types fade back to the stored transparent colour.
				iTween.ColorTo( shotTextList[i].gameObject, iTween.Hash(
					iTween.PARAM_LIST.TIME, APPEAR_TIME,
					iTween.PARAM_LIST.DELAY, shotTextList.Count * INTERVAL_TIME + SHOW_TIME,
					iTween.PARAM_LIST.COLOR, shotTextColor[i]
					) );
			}

		}

		for ( int i = 0; i < optionEffect.Length; ++i ) {

			// NICE_SHOT staggers particles by INTERVAL_TIME per index, while other types start
			// them all after one INTERVAL_TIME.
			if ( shotType == ShotEffectManager.ShotType.NICE_SHOT ) {
				optionEffect[i].startDelay = i * INTERVAL_TIME;
			} else {
				optionEffect[i].startDelay = INTERVAL_TIME;
			}
			optionEffect[i].Play();
		}
		// With 3 letters and defaults: (1.0 + 0.6) * 2 + 0.5 * 2 = 4.2 s before deactivation.
		hideTime = ( APPEAR_TIME + INTERVAL_TIME * shotTextList.Count ) * 2 + SHOW_TIME*2;
	}

	private void Update() {
		hideTime -= Time.deltaTime;
		if ( hideTime <= 0 ) {
			this.gameObject.SetActive( false );
		}
	}
}
