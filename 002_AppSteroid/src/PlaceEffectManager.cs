/*
 * Keeps one lazily created PlaceEffect per place type under this object and forwards play, timing
 * and hide calls to the most recently played one. Prefab and instance arrays are indexed by the
 * StopPlaceType value, so prefab order must match that enum.
 */
using UnityEngine;

public class PlaceEffectManager : MonoBehaviour {
	/// <summary>
	/// PlaceEffect writes each value as two digits into the fairway texture name, so the order of
	/// the values matters.
	/// </summary>
	public enum FairwayTyp {
		NORMAL=0,
		PENCASE_BLUE,
		PENCASE_RED,
		DESKPAD_BLUE,
		DESKPAD_RED,
		NOTE_ENGLISH,
		NOTE_NATIONAL_LANGUAGE,
		NOTE_SCIENCE,
		NOTE_MATH,
		SOCIAL_STUDIES,
		RULER,
		ROAD,
		COLOR_BOX_COVER,
		COLOR_BOX,
		ICE_POND,
		ICE_BLOCK,
		SKETCHBOOK_ORANGE,
		SKETCHBOOK_BLUE,
		ICEBERG,
		DESKPAD_GREEN,
		DESKPAD_PINK,
		LAVA,
		CONTROL_TOWER,
	}

	[SerializeField, Header( "場所エフェクト" )]
	private PlaceEffect[] placeEffectPref;

	private PlaceEffect[] placeEffect;
	private int playEffectNo;

	public GameDataParams.StopPlaceType	testPlace;
	public FairwayTyp	testFairwayType;

	private void Awake() {
		placeEffect = new PlaceEffect[placeEffectPref.Length];
	}

	private void Update() {
	}

	public void PlayEffect( GameDataParams.StopPlaceType _place , FairwayTyp _fairwayTyp) {
		playEffectNo = (int)_place;
		// The first play of a type instantiates its prefab at this position and parents it here;
		// later plays reuse that instance.
		if ( placeEffect[(int)_place] == null ) {
			placeEffect[(int)_place] = Instantiate( placeEffectPref[(int)_place], this.transform.position, Quaternion.identity ) as PlaceEffect;
			placeEffect[(int)_place].transform.parent = this.transform;
		}
		placeEffect[(int)_place].gameObject.SetActive( true );
		placeEffect[(int)_place].PlayEffect( _fairwayTyp );
	}

	/// <summary>
	/// These getters and Hide act on the type last passed to PlayEffect.
	/// </summary>
	public float GetProductionTime() {
		return placeEffect[playEffectNo].GetProductionTime();
	}

	public float GetAppearTime() {
		return placeEffect[playEffectNo].GetAppearTime();
	}

	public float GetShowTIme() {
		return placeEffect[playEffectNo].GetShowTime();
	}

	/// <summary>
	/// ResetEffect also deactivates the effect.
	/// </summary>
	public void Hide() {
		placeEffect[playEffectNo].ResetEffect();
	}

}
