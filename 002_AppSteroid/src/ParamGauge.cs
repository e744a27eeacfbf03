/*
 * Draws a club's stat gauges. The two-value overload sizes two stacked coloured bands. The
 * three-value overload moves a marker bar between two anchors and snaps it to one of nine steps.
 */
using UnityEngine;

public class ParamGauge : MonoBehaviour {

	[Header("開始アンカー")]
	[SerializeField] private Transform startAnchor;
	[Header("終了アンカー")]
	[SerializeField] private Transform endAnchor;
	[Header("バー")]
	[SerializeField] private Transform bar;
    [Header("ゲージ")]
	[SerializeField] private tk2dSlicedController[] gauge;

	private float gaugeLength;
	private float gaugeOneLength;

	private const float GAUGE_LENGTH = 308;


	// ----------------------------------------------------------------------------------------------------
	// ゲージデータ設定（つもり戻し）
	// ----------------------------------------------------------------------------------------------------
	public void SetData( float _nice, float _bad ){
		gauge[0].ScaleX = _nice;
		// Band 1 covers nice plus bad, so the bad range shows as the part of band 1 that reaches
		// beyond band 0.
		gauge[1].ScaleX = _nice + _bad;

		gauge[0].Color32 = GameDataParams.GetGaugeColor( 0 );
		gauge[1].Color32 = GameDataParams.GetGaugeColor( 1 );
		// Places band 0 at band 1's x minus half of band 1's scaled width, so both bands start
		// from the same edge.
		gauge[0].transform.SetLocalPositionX( gauge[1].transform.localPosition.x - gauge[1].ScaleX * gauge[1].DimensionsX * 0.5f );
	}
	// ----------------------------------------------------------------------------------------------------
	// ゲージデータ設定
	// ----------------------------------------------------------------------------------------------------
	public void SetData( float _param, float _min, float _max ){
		gaugeLength = ( endAnchor.localPosition.x - startAnchor.localPosition.x );
		gaugeOneLength = gaugeLength / 9f;
		// _param is a fraction of the span and is truncated to a whole step: with length 90 each
		// step is 10, so 0.45 gives 4.05, which becomes 4, putting the bar at start plus 40.
		bar.SetLocalPositionX( startAnchor.localPosition.x + (int)(((endAnchor.localPosition.x - startAnchor.localPosition.x)*_param)/gaugeOneLength) * gaugeOneLength );
	}
}
