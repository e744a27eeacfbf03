using UnityEngine;

/// <summary>
/// スクロールバー(スライダー)管理
/// The value runs 0..1 from the left end to the right end of the bar. Touching the knob and
/// dragging moves it; GetIsKnobSlide is true while the knob is held.
/// </summary>
public class ScrollBarManager : MonoBehaviour
{
	[SerializeField, Header("つまみ")]
	private GameObject knob;
	[SerializeField, Header("バーの長さ")]
	private float barLength = 500.0f;

	private float mValue;
	private bool mKnobSlideFlg;

	void Update()
	{
		TouchManager touch = SingletonCustom<TouchManager>.Instance;
		if( touch.CheckTouchDown( 0 ) && touch.CheckHitObject( knob ) )
		{
			mKnobSlideFlg = true;
		}
		if( !touch.TouchFlg( 0 ) )
		{
			mKnobSlideFlg = false;
		}
		if( mKnobSlideFlg )
		{
			SetKnobValue( ( touch.GetTouchPos( TouchManager.TOUCH_TYPE.MAX ).x - transform.position.x ) / barLength + 0.5f );
		}
	}

	public bool GetIsKnobSlide()
	{
		return mKnobSlideFlg;
	}

	public float GetScrollValue()
	{
		return mValue;
	}

	public void SetKnobValue( float _value )
	{
		mValue = Mathf.Clamp01( _value );
		if( knob != null )
		{
			knob.transform.SetLocalPositionX( ( mValue - 0.5f ) * barLength );
		}
	}
}
