/*
 * Pulses the object's scale around its scale at enable time, and restores that scale on disable.
 */
using UnityEngine;

/// <summary>
/// オブジェクトを拡縮させて目立たせる(有効な間)
/// </summary>
public class ObjectStress : MonoBehaviour
{
	[SerializeField, Header("拡縮の幅")]
	private float scaleRange = 0.05f;
	[SerializeField, Header("1往復の時間")]
	private float cycleTime = 1.0f;

	private Vector3 mDefScale;
	private float mTime;

	void OnEnable()
	{
		mDefScale = transform.localScale;
		mTime = 0.0f;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		// With a range of 0.05, the scale swings between 0.95 and 1.05 times the default, one sine
		// cycle per cycleTime.
		transform.localScale = mDefScale * ( 1.0f + scaleRange * Mathf.Sin( mTime / cycleTime * Mathf.PI * 2.0f ) );
	}

	void OnDisable()
	{
		transform.localScale = mDefScale;
	}
}
