/*
 * Shows one selectable club model with its stats, and turns it under the player's touch.
 * CreateClub builds each club number's instance on first request and reuses it after that, leaving
 * only the chosen instance active. It also resets the club's angles and colour and fills the
 * power, gauge and ability displays. Update rotates the active club while a touch that began on
 * the hit area is held, or spins it slowly after a short delay until the first touch. CreateClub
 * must run before a touch reaches Update, because the rotation uses the selected slot.
 */
using UnityEngine;

public class ClubSelectManager : MonoBehaviour {

	[Header("クラブリスト")]
	[SerializeField] private ClubListManager clubListManager; 

	[Header("クラブ生成アンカー")]
	[SerializeField] private Transform clubCreateAnchor; 
	[Header("パワー")]
	[SerializeField] private TextMesh power;

	[Header("ゲージ")]
	[SerializeField] private ParamGauge impactGauge;
	[Header("カーソル速度")]
	[SerializeField] private ParamGauge cursor;
	[Header("弾道")]
	[SerializeField] private ParamGauge trajectory;

	[Header("アビリティ")]
	[SerializeField] private TextMesh ability;
	[Header("アビリティ説明ボタン")]
	[SerializeField] private GameObject abilityButton;

	[Header("回転速度")]
	[SerializeField] private float ROT_SPEED = 0.5f;


	private GameSaveData.CLUB_COLOR_TYPE clubColor;
	private int selectClubNo;
	private float rotIntervalTime;

	[Header("タッチ範囲")]
	[SerializeField] private GameObject hitCheckArea;
	private bool isTouch;
	private bool isAutoRot;
	/// <summary>
	/// Cached instances indexed by club number, so club numbers must stay below 50; instances are
	/// hidden and never destroyed.
	/// </summary>
	private GameObject[] clubObj = new GameObject[50];


	public void CreateClub( int _no, GameSaveData.CLUB_COLOR_TYPE _color ){
		selectClubNo = _no;
		clubColor = _color;

		// Only the first request for a number instantiates; the new club is parented to the anchor
		// and scaled to 320.
		if( clubObj[selectClubNo] == null ){
			clubObj[selectClubNo] = clubListManager.InstantiateObj<GameObject>( selectClubNo, clubCreateAnchor.position, Quaternion.identity );
			clubObj[selectClubNo].transform.parent = clubCreateAnchor;
			clubObj[selectClubNo].transform.SetLocalScale( 320, 320, 320 );
		}
		// Angles are reset to the club's stored values on every call, so turning left over from
		// the last viewing is discarded.
		clubObj[selectClubNo].transform.SetEulerAngles( GameDataParams.GetClubData( _no ).eulerAngles.x, GameDataParams.GetClubData( _no ).eulerAngles.y, GameDataParams.GetClubData( _no ).eulerAngles.z );

		clubObj[selectClubNo].GetComponent<ClubScript>().ChangeColor( (int)_color );
			
		// Hides every other cached club; GetSelectClubNo depends on exactly this club being
		// active.
		for( int i = 0; i < clubObj.Length; i++ ){
			if( clubObj[i] != null ){
				clubObj[i].SetActive( i == selectClubNo );
			}
		}

		// Gives a one-second pause before the auto spin starts; Update counts it down.
		rotIntervalTime = 1;
		isAutoRot = true;


		power.text = GameDataParams.GetClubData( _no ).power.ToString();

		impactGauge.SetData ( GameDataParams.GetClubData( _no ).impactGauge.niceRange, GameDataParams.GetClubData( _no ).impactGauge.badRange );
		cursor.SetData( GameDataParams.GetClubData( _no ).GetBarSpeed( true ), GameDataParams.MIN_BAR_SPEED, GameDataParams.MAX_BAR_SPEED );
		trajectory.SetData( GameDataParams.GetClubData( _no ).GetTrajectory( true ), GameDataParams.MIN_TRAJECTORY, GameDataParams.MAX_TRAJECTORY );

		// Abilities are indexed by colour, so the same club can have a different ability in each
		// colour.
		ability.text = GameDataParams.GetClubAbilityName( GameDataParams.GetClubData( _no ).ability[ (int)_color ] );
		// The explanation button appears only when the ability name is something other than "なし".
		if( GameDataParams.GetClubAbilityName( GameDataParams.GetClubData( _no ).ability[ (int)_color ] ) != "なし" ){
			abilityButton.SetActive( true );
		}else{
			abilityButton.SetActive( false );
		}
	}

	void Update(){
		// タッチ判定
		if( SingletonCustom<TouchManager>.Instance.TouchFlg( 0 ) ){
			// タッチ判定エリア無ければ引っかからない
			if( SingletonCustom<TouchManager>.Instance.CheckHitObject( hitCheckArea, 0 ) ){
				// タッチしている
				isTouch = true;
				// Once set, isTouch stays true until release even if the finger leaves the area,
				// and the auto spin stays off until the next CreateClub.
				isAutoRot = false;
			}
		}else{
			isTouch = false;
		}

		// 回転
		if( isTouch ){
			// Vertical drag tilts the club about world X and horizontal drag turns it about world
			// Y with the sign flipped, using the deltas directly as degrees.
			CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
			CalcManager.mCalcVector3.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
			CalcManager.mCalcVector3.z = 0;

			clubObj[selectClubNo].transform.Rotate( CalcManager.mCalcVector3, Space.World );
		}


		if( isAutoRot ){
			// After the countdown the club turns ROT_SPEED degrees per frame, so its speed depends
			// on frame rate (0.5 at 60 fps gives 30 degrees per second).
			if( rotIntervalTime >= 0 ){
				rotIntervalTime -= Time.deltaTime;
			}else{
				clubObj[ selectClubNo ].transform.Rotate( 0, ROT_SPEED, 0, Space.World );
			}
		}

	}

	// ----------------------------------------------------------------------------------------------------
	// 決定したクラブを返す
	// ----------------------------------------------------------------------------------------------------
	public int GetSelectClubNo(){
		// Returns the lowest index with an active instance, and falls back to 0 when none is
		// active.
		for( int i = 0; i < clubObj.Length; i++ ){
			if( clubObj[i] != null && clubObj[i].activeSelf ) return i;
		}

		return 0;
	}
	public GameSaveData.CLUB_COLOR_TYPE GetSelectClubColor(){
		return clubColor;
	}




}
