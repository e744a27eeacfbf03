/*
 * Creates at most one ShotEffect per ShotType on first request, parents it here and replays that
 * instance on later requests. The type value is the array index, so prefabs must follow the enum's
 * order.
 */
using UnityEngine;

public class ShotEffectManager : MonoBehaviour {

	public enum ShotType {
		NICE_SHOT=0,
		MISS_SHOT,
		DUFF_SHOT,
	}

	[SerializeField, Header("ショットエフェクト")]
	private ShotEffect[] shotEffectPref;
	private ShotEffect[] shotEffect;

	[Header("テストエフェクト")]
	public ShotType   testEffect;

	private void Awake() {
		shotEffect = new ShotEffect[shotEffectPref.Length];
	}

	private void Update() {
	}

	public void PlayEffect( ShotType _typ ) {
		if ( shotEffect[(int)_typ] == null ) {
			shotEffect[(int)_typ] = Instantiate( shotEffectPref[(int)_typ], this.transform.position, Quaternion.identity ) as ShotEffect;
			shotEffect[(int)_typ].transform.parent = this.transform;
		}
		shotEffect[(int)_typ].gameObject.SetActive( true );
		shotEffect[(int)_typ].PlayEffect();
	}
}
