/*
 * Runs a golf ball through a cycle of states: appear, standby, stop check, stop, drop and cup-in.
 * Each state pairs a one-time init method with a per-frame body, both handed to SetState from
 * StateBaseClass. Callers drive the cycle through the public ChangeState methods and poll it
 * through the Is methods. Unity physics callbacks switch the ball into drop or cup-in, play
 * surface effects and sounds, and damp its speed by course friction. Downward casts sort the
 * ground into a StopPlaceType and a FairwayTyp that callers read back. A ring search picks a dry
 * reset point when the ball stops in water or lava, or appears with no ground below. Each frame
 * the ball also fades see-through obstacles between itself and the course camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GolfBallScript : StateBaseClass
{
  [SerializeField]
  private ParticleSystem hitEffect;
  [SerializeField]
  private ParticleSystem dropEffect;
  [SerializeField]
  private ParticleSystem appearEffect;
  [SerializeField]
  private ParticleSystem turnEffect;
  [SerializeField]
  private ParticleSystem waterEffect;
  [SerializeField]
  private ParticleSystem sandEffect;
  [SerializeField]
  private ParticleSystem magmaEffect;
  [SerializeField]
  private ParticleSystem cupInEffect;
  [SerializeField]
  private TrailRenderer afterEffect;
  [SerializeField]
  private Material ballMaterialSingle;
  [SerializeField]
  private Material[] ballMaterialMulti;
  [SerializeField]
  [Header("軌跡エフェクト特殊色")]
  private Material[] afterEffectOtherColor;
  /// <summary>
  /// Size unit used everywhere: probe offsets, ring radii, lift heights and the overlap sphere
  /// radius. Changing it rescales every recovery search and the 0.2 reset tolerance checks stay
  /// separate.
  /// </summary>
  public static readonly float BALL_SIZE = 0.2f;
  private static int debugCnt = -1;
  /// <summary>
  /// Seconds, compared against mStateTime, that the appear state waits before AppearBall moves the
  /// ball on to the next state.
  /// </summary>
  private float APPEAR_DELAY = 0.3f;
  /// <summary>
  /// Speed at or below which the ball counts as still. StateStopCheck needs one second of such time
  /// to declare a stop, and StateStop returns to checking when the current player's ball goes above
  /// it.
  /// </summary>
  private float STOP_SPEED = 0.25f;
  /// <summary>
  /// In OnCollisionStay, a ball over water or lava moving at this speed or slower is halted and
  /// hidden; faster balls only trigger the effect.
  /// </summary>
  private float WATER_STOP_SPEED = 1.5f;
  /// <summary>
  /// IsMidstDrop reports true once the absolute vertical speed reaches this value.
  /// </summary>
  private float MIDST_DROP_NUM = 1f;
  private readonly float DOWN_CHECK = 0.5f;
  private readonly float DOWN_CHECK_LONG = 3f;
  private readonly float CHECK_PRECISION = 0.05f;
  /// <summary>
  /// Base wait used by IsConfirmStop, shortened by the shot's moveTime but never below half a
  /// second.
  /// </summary>
  private float CONFIRM_STOP_TIME = 2f;
  /// <summary>
  /// Vertical speed, up or down, at which landing on water, lava or a bunker halts the ball in
  /// OnCollisionEnter.
  /// </summary>
  private float PIERCES_POWER = 0.6f;
  /// <summary>
  /// Holds 32 horizontal offsets that form the ring of candidates tested around a recovery point.
  /// Both recovery searches refill it before use, so its contents from an earlier search never
  /// carry over.
  /// </summary>
  private Vector3[] recoveryPosCalc = new Vector3[32];
  private List<Vector3> recoveryPosList = new List<Vector3>();
  /// <summary>
  /// Period of the friction damping in OnCollisionStay. StateStopCheck counts decelerationInterval
  /// down from this value every frame.
  /// </summary>
  private float DECELERATION_INTERVAL = 0.1f;
  private float BOUNCINESS = 1f;
  /// <summary>
  /// Accumulated slow time during the stop check. It is cleared only when a stop is declared, so
  /// slow moments separated by faster ones still add up toward the one-second threshold.
  /// </summary>
  private float stopCheckTIme;
  private Vector3 resetPos;
  private Vector3 shotPrevPos;
  private int playerNo;
  private bool isBallReset;
  private bool isDropWater;
  private bool isNoObDriver;
  /// <summary>
  /// Surface from before the latest classification. IsWaterHazardType() with its default argument
  /// and CheckStopPlacePrevType read it, so each place that reclassifies copies stopPlace here
  /// first.
  /// </summary>
  private GameDataParams.StopPlaceType stopPlacePrev;
  private GameDataParams.StopPlaceType stopPlace;
  private PlaceEffectManager.FairwayTyp stopRidingFairwayTyp;
  private string stringTemp;
  private string meshName;
  private string materialName;
  private List<GolfBallScript.GIZMO_DATA> mGizmoPos = new List<GolfBallScript.GIZMO_DATA>();
  private List<GolfBallScript.GIZMO_DATA> mGizmoPosSub = new List<GolfBallScript.GIZMO_DATA>();
  private GameDataParams.StopPlaceType stopPlaceTemp;
  private RaycastHit stopPlaceCheck;
  private GameObject stopPlaceCheckObj;
  private float downCheck;
  private float stopTIme;
  private float moveTime;
  private Rigidbody rigidbodyClass;
  private Renderer ballRenderer;
  private float distanceToCup;
  private Vector3 recoveryPos;
  private RaycastHit rootCheck;
  private float decelerationInterval;
  private bool isShowInCamera;
  private SphereCollider ballCollider;
  private RaycastHit[] hitTopObjInfo;
  private RaycastHit[] prevHitTopObjInfo;
  private Camera courseCamera;
  private Vector3 obDopPos;
  /// <summary>
  /// Incremented on each drop, and reset in StateStandbyInit whenever standby begins from a place
  /// other than OB.
  /// </summary>
  private int consecutiveObCnt;
  /// <summary>
  /// Five probe offsets built in Init. Recovery uses them to require non-water ground under the
  /// centre and all four sides of a candidate.
  /// </summary>
  private Vector3[] checkPos;

  public static int gsDebugCnt
  {
    get
    {
      return GolfBallScript.debugCnt;
    }
    set
    {
      GolfBallScript.debugCnt = value;
    }
  }

  public override void Init()
  {
    // Without a PlayerManager this returns before anything is cached, leaving the Rigidbody,
    // collider, renderer, camera and probe offsets null; every state method relies on them.
    if ((UnityEngine.Object) SingletonCustom<PlayerManager>.Instance == (UnityEngine.Object) null)
      return;
    // The spawn position is the first reset point. AppearBall and ReturnBallPos use it until a
    // stop or a recovery replaces it.
    this.SetResetPos(this.transform.position);
    // The effects are moved under the PlayerManager so they live outside the ball. _HideBall
    // deactivates the ball, which would otherwise switch off child effects mid-play, and effect
    // positions set here stay in world space.
    this.hitEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.waterEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.sandEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.magmaEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.dropEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.turnEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.cupInEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
    this.rigidbodyClass = this.GetComponent<Rigidbody>();
    this.ballCollider = this.GetComponent<SphereCollider>();
    this.ballRenderer = this.GetComponent<Renderer>();
    this.rigidbodyClass.velocity = Vector3.zero;
    this.courseCamera = SingletonCustom<CourseManager>.Instance.GetCourseCamera();
    this.checkPos = new Vector3[5];
    this.checkPos[0] = Vector3.zero;
    // With BALL_SIZE 0.2, each side probe sits 0.1 units from the centre on its horizontal axis.
    this.checkPos[1] = Vector3.left * GolfBallScript.BALL_SIZE / 2f;
    this.checkPos[2] = Vector3.right * GolfBallScript.BALL_SIZE / 2f;
    this.checkPos[3] = Vector3.forward * GolfBallScript.BALL_SIZE / 2f;
    this.checkPos[4] = Vector3.back * GolfBallScript.BALL_SIZE / 2f;
  }

  public void ChangeStateAppear(float _delay = 0.0f)
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateAppearInit), new StateBaseClass.StateMethod(this.StateAppear), _delay);
  }

  private void StateAppearInit()
  {
    // Freezing X and Z lets the ball settle only vertically during the appear, so it cannot roll
    // off before the turn begins.
    this.rigidbodyClass.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
    this.turnEffect.startColor = GameDataParams.PLAYER_COLOR[this.playerNo];
    if (GameSaveData.IsSinglePlay())
    {
      this.GetComponent<MeshRenderer>().material = this.ballMaterialSingle;
      GameDataParams.ClubPenEffectColor dataAtColor = GameDataParams.GetPlayerClubDataAtColor(this.playerNo);
      // In single play the trail takes a whole special material for the THREE and RAINBOW colours.
      // Any other colour only tints the trail's emission from CLUB_PEN_EFFECT_COLOR, indexed by
      // the enum value.
      if (dataAtColor == GameDataParams.ClubPenEffectColor.THREE)
      {
        this.afterEffect.material = this.afterEffectOtherColor[0];
      }
      else if (dataAtColor == GameDataParams.ClubPenEffectColor.RAINBOW)
      {
        this.afterEffect.material = this.afterEffectOtherColor[1];
      }
      else
      {
        this.afterEffect.material.SetColor("_EmissionColor", GameDataParams.CLUB_PEN_EFFECT_COLOR[(int) GameDataParams.GetPlayerClubDataAtColor(this.playerNo)]);
      }
    }
    else
    {
      // In multiplayer the ball material and trail colour come straight from the player number,
      // which must be a valid index into both ballMaterialMulti and PLAYER_COLOR.
      this.GetComponent<MeshRenderer>().material = this.ballMaterialMulti[this.playerNo];
      Debug.Log("Name = " + this.gameObject.name + " : playerNo = " + this.playerNo);
      this.afterEffect.material.SetColor("_EmissionColor", GameDataParams.PLAYER_COLOR[this.playerNo]);
    }
    // Only a hard-rolling club ability sets the collider's dynamic friction, to that ability's
    // value; other clubs leave the collider material as it is.
    if (!GameDataParams.CheckClubAbilityHardRolling(GameDataParams.GetPlayerClubDataAtAbility(this.playerNo)))
      return;
    this.ballCollider.material.dynamicFriction = GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(this.playerNo));
  }

  private void StateAppear()
  {
    // From the appear state AppearBall always switches to standby or stop check, so this body runs
    // only until the delay passes. The fade pass keeps running each frame meanwhile.
    if (this.mStateTime > this.APPEAR_DELAY)
      this.AppearBall();
    this.ChangeObjTranslucent();
  }

  /// <summary>
  /// Callers poll these Is methods; each compares the per-frame body currently set with one state's
  /// body.
  /// </summary>
  public bool IsAppear()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateAppear));
  }

  public void ChangeStateStanby(float _delay = 0.0f)
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateStandbyInit), new StateBaseClass.StateMethod(this.StateStandby), _delay);
  }

  private void StateStandbyInit()
  {
    // If nothing lies below the ball, NoScaffoldRecovery stores a new reset point and AppearBall
    // moves the ball there. In that case the rest of this init, including the freeze and the OB
    // handling, is skipped.
    if (this.NoScaffoldRecovery(this.transform.position))
    {
      this.AppearBall();
    }
    else
    {
      // The turn marker is laid flat on the ball. Motion is zeroed and X and Z are frozen so the
      // ball waits in place for the shot, and moveTime restarts for the coming shot.
      this.turnEffect.transform.rotation = Quaternion.Euler(90f, 0.0f, 0.0f);
      this.turnEffect.transform.position = this.transform.position;
      this.turnEffect.Play();
      this.stopTIme = 0.0f;
      this.rigidbodyClass.velocity = Vector3.zero;
      this.rigidbodyClass.angularVelocity = Vector3.zero;
      this.rigidbodyClass.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
      this.ballRenderer.enabled = true;
      // After an out-of-bounds, the ground under the replaced ball is read again and stopPlacePrev
      // is forced to OB, so callers can still tell the last shot went out. Any other start clears
      // the consecutive-OB count.
      if (this.stopPlace == GameDataParams.StopPlaceType.OB)
      {
        if (Physics.Raycast(this.transform.position + Vector3.up * this.CHECK_PRECISION, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -769))
        {
          this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
          // When the first hit is tagged Rough, a second cast with a different mask replaces it if
          // that cast hits anything. This two-step cast recurs in every surface check below.
          if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position + Vector3.up * this.CHECK_PRECISION, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -257))
            this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
          this.stopPlace = this.CheckStopPlaceType(this.stopPlaceCheckObj.transform.tag);
        }
        this.stopPlacePrev = GameDataParams.StopPlaceType.OB;
        Debug.Log("stopPlace == GameDataParams.StopPlaceType.OB : " + this.stopPlacePrev);
      }
      else
        this.consecutiveObCnt = 0;
      this.moveTime = 0.0f;
      Debug.Log("スタンバイ状態の初期化");
    }
  }

  private void StateStandby()
  {
    // The marker is repositioned every frame so it tracks the ball even if the ball settles
    // slightly.
    this.turnEffect.transform.rotation = Quaternion.Euler(90f, 0.0f, 0.0f);
    this.turnEffect.transform.position = this.transform.position;
    this.ChangeObjTranslucent();
  }

  public bool IsStandby()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateStandby));
  }

  public void ChangeStateStopCheck(float _delay = 0.0f)
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateStopCheckInit), new StateBaseClass.StateMethod(this.StateStopCheck), _delay);
    // The pre-shot position is taken when the stop check is requested, before any delay elapses.
    // GetShotPrevPos therefore returns where the ball sat at that moment.
    this.shotPrevPos = this.transform.position;
  }

  private void StateStopCheckInit()
  {
    // All constraints and the rotation freeze are lifted so physics can move the ball freely. The
    // damping timer restarts at its full period.
    this.rigidbodyClass.freezeRotation = false;
    this.turnEffect.Stop();
    this.rigidbodyClass.constraints = RigidbodyConstraints.None;
    this.decelerationInterval = this.DECELERATION_INTERVAL;
    Debug.Log("ストップチェック状態の初期化");
  }

  private void StateStopCheck()
  {
    this.moveTime += Time.deltaTime;
    this.decelerationInterval -= Time.deltaTime;
    // Example: at a steady speed of 0.2 the ball switches to stop after about one second of
    // frames. A bounce above 0.25 pauses the count without clearing it.
    if (CalcManager.Length(Vector3.zero, this.rigidbodyClass.velocity) <= this.STOP_SPEED)
    {
      this.stopCheckTIme += Time.deltaTime;
      if (this.stopCheckTIme >= 1f)
      {
        Debug.Log("停止した場合");
        this.stopCheckTIme = 0.0f;
        this.SetState(new StateBaseClass.StateMethod(this.StateStopInit), new StateBaseClass.StateMethod(this.StateStop), 0.0f);
      }
    }
    this.ChangeObjTranslucent();
  }

  public bool IsStopCheck()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateStopCheck));
  }

  public void ChangeStateStop(float _delay = 0.0f)
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateStopInit), new StateBaseClass.StateMethod(this.StateStop), _delay);
  }

  private void StateStopInit()
  {
    // Motion is zeroed and position frozen for every ball. Only the ball of the player whose turn
    // it is goes on to classify its surface and update its reset point.
    this.rigidbodyClass.velocity = Vector3.zero;
    this.rigidbodyClass.angularVelocity = Vector3.zero;
    this.rigidbodyClass.constraints = RigidbodyConstraints.FreezePosition;
    this.stopTIme = 0.0f;
    if (this.playerNo != SingletonCustom<PlayerManager>.Instance.GetNowTurnNo())
      return;
    this.stopPlacePrev = this.stopPlace;
    // A sphere of radius CHECK_PRECISION, cast down from 0.1 above the ball, reads the surface
    // under a small area instead of a single point. Its Rough fallback uses a plain ray from the
    // same height.
    if (Physics.SphereCast(this.transform.position + Vector3.up * this.CHECK_PRECISION * 2f, this.CHECK_PRECISION, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -769))
    {
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position + Vector3.up * this.CHECK_PRECISION * 2f, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -257))
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      Debug.Log("stopPlaceCheckObj = " + this.stopPlaceCheckObj);
      this.stopPlace = this.CheckStopPlaceType(this.stopPlaceCheckObj.transform.tag);
      // The fairway subtype is read from the same hit object, so it always matches the surface
      // that was just classified.
      this.stopRidingFairwayTyp = this.CheckStopRidingFairwayTyp(this.stopPlaceCheckObj);
    }
    // Water or lava hides the ball, plays the splash once if it is not already playing, and
    // searches for a dry reset point. Any other surface makes the current spot the next reset
    // point.
    if (this.IsWaterHazardType(this.stopPlace))
    {
      if (this.ballRenderer.enabled)
      {
        this.ballRenderer.enabled = false;
        if (!this.waterEffect.isPlaying)
        {
          this.waterEffect.transform.position = this.transform.position;
          this.waterEffect.Play();
          SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WATER_HIT, false, 0.0f, 1f, 1f);
        }
      }
      this.WaterHazardRecovery();
    }
    else
      this.SetResetPos(this.transform.position);
    // Reached only on the current player's turn, because of the early return above.
    this.isNoObDriver = true;
  }

  private void StateStop()
  {
    this.stopTIme += Time.deltaTime;
    // Only the current player's ball leaves the stop state when it picks up speed again; other
    // players' balls stay stopped whatever their velocity.
    if (SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() == this.playerNo && CalcManager.Length(CalcManager.mVector3Zero, this.rigidbodyClass.velocity) > this.STOP_SPEED)
    {
      this.stopTIme = 0.0f;
      Debug.Log("再度ストップ確認状態へ移行");
      this.SetState(new StateBaseClass.StateMethod(this.StateStopCheckInit), new StateBaseClass.StateMethod(this.StateStopCheck), 0.0f);
    }
    this.ChangeObjTranslucent();
  }

  public bool IsStop()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateStop));
  }

  public bool IsConfirmStop()
  {
    // The wait is CONFIRM_STOP_TIME minus moveTime, with a floor of 0.5. Example: after 0.8 s of
    // movement it needs 1.2 s of stop; after 1.7 s the result 0.3 is raised to 0.5.
    return this.IsState(new StateBaseClass.StateMethod(this.StateStop)) && (double) this.stopTIme >= ((double) this.CONFIRM_STOP_TIME - (double) this.moveTime <= 0.5 ? 0.5 : (double) this.CONFIRM_STOP_TIME - (double) this.moveTime);
  }

  public void ChangeStateDrop()
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateDropInit), new StateBaseClass.StateMethod(this.StateDrop), 0.0f);
  }

  private void StateDropInit()
  {
    // The surface before the drop is kept in stopPlacePrev, and the drop point is recorded for
    // GetObDropPos.
    this.stopPlacePrev = this.stopPlace;
    this.stopPlace = GameDataParams.StopPlaceType.OB;
    this.obDopPos = this.transform.position;
    Debug.Log("stopPlace = " + this.stopPlace);
    Debug.Log("stopPlacePrev = " + this.stopPlacePrev);
    ++this.consecutiveObCnt;
    if (SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() == this.playerNo)
    {
      // Effects and sound are limited to the current player's ball. The drop effect starts 3 units
      // below the ball and is turned to point upward with a -90 degree X rotation.
      this.dropEffect.transform.position = this.transform.position;
      this.dropEffect.transform.SetPositionY(this.dropEffect.transform.position.y - 3f);
      this.dropEffect.transform.rotation = Quaternion.Euler(new Vector3(-90f, 0.0f, 0.0f));
      this.dropEffect.Play();
      SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OB, false, 0.0f, 1f, 1f);
    }
    Debug.Log("落ちた状態の初期化");
  }

  private void StateDrop()
  {
  }

  public bool IsDrop()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateDrop));
  }

  public void ChangeStateCupIn(float _delay = 0.0f)
  {
    this.SetState(new StateBaseClass.StateMethod(this.StateCupInInit), new StateBaseClass.StateMethod(this.StateCupIn), _delay);
  }

  private void StateCupInInit()
  {
    // The coroutine deactivates the ball one second later. The cup-in effect keeps playing because
    // Init moved it out from under the ball.
    this.StartCoroutine(this._HideBall());
    this.isNoObDriver = true;
    Debug.Log("カップイン状態の初期化");
  }

  private void StateCupIn()
  {
  }

  public bool IsCupIn()
  {
    return this.IsState(new StateBaseClass.StateMethod(this.StateCupIn));
  }

  public void AppearBall()
  {
    // The first call only sets the flag and picks the next state. Later calls also teleport the
    // ball to resetPos, clear the trail, zero its motion and show it again.
    if (this.isBallReset)
    {
      // NoScaffoldRecovery may overwrite resetPos, so it must run before the next line reads it.
      // Its search starts from the ball's current transform position rather than from the value
      // passed.
      this.NoScaffoldRecovery(this.resetPos);
      this.transform.position = this.resetPos;
      this.afterEffect.Reset((StateBaseClass) this);
      this.rigidbodyClass.velocity = Vector3.zero;
      this.rigidbodyClass.angularVelocity = Vector3.zero;
      this.ballRenderer.enabled = true;
      // The current player's ball goes to standby. Other balls restart the stop check unless they
      // are already stopped.
      if (SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() == this.playerNo)
        this.SetState(new StateBaseClass.StateMethod(this.StateStandbyInit), new StateBaseClass.StateMethod(this.StateStandby), 0.0f);
      else if (!this.IsStop())
        this.SetState(new StateBaseClass.StateMethod(this.StateStopCheckInit), new StateBaseClass.StateMethod(this.StateStopCheck), 0.0f);
    }
    else
    {
      this.isBallReset = true;
      if (SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() == this.playerNo)
      {
        this.SetState(new StateBaseClass.StateMethod(this.StateStandbyInit), new StateBaseClass.StateMethod(this.StateStandby), 0.0f);
      }
      else
      {
        if (this.IsStop())
          return;
        this.SetState(new StateBaseClass.StateMethod(this.StateStopCheckInit), new StateBaseClass.StateMethod(this.StateStopCheck), 0.0f);
      }
    }
  }

  public void ReturnBallPos()
  {
    // If the ball is within 0.2 units of its reset point, it is left where it is.
    if (CalcManager.Length(this.transform.position, this.resetPos) < 0.2f)
      return;
    this.transform.position = this.resetPos;
    this.afterEffect.Reset((StateBaseClass) this);
    this.ballRenderer.enabled = true;
    this.rigidbodyClass.velocity = Vector3.zero;
    this.rigidbodyClass.angularVelocity = Vector3.zero;
    // Rotation stays frozen until StateStopCheckInit clears it. Only a ball that does not belong
    // to the current player and is not already stopped is put back into stop checking.
    this.rigidbodyClass.freezeRotation = true;
    if (SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() == this.playerNo || this.IsStop())
      return;
    this.SetState(new StateBaseClass.StateMethod(this.StateStopCheckInit), new StateBaseClass.StateMethod(this.StateStopCheck), 0.0f);
    this.ballRenderer.enabled = true;
  }

  private IEnumerator _HideBall()
  {
    yield return new WaitForSeconds(1f);
    this.gameObject.SetActive(false);
  }

  private void OnTriggerEnter(Collider col)
  {
    // Only colliders tagged DropCheck matter. The drop fires only from standby, stop check or
    // stop, so a ball that is appearing, already dropping or in the cup ignores the trigger.
    if (!(col.gameObject.tag =="DropCheck"))
    {
      return;
    }
    if (this.IsStopCheck() || this.IsStop() || this.IsStandby())
      this.SetState(new StateBaseClass.StateMethod(this.StateDropInit), new StateBaseClass.StateMethod(this.StateDrop), 0.0f);
  }

  private void OnCollisionEnter(Collision col)
  {
    // The hit effect moves to the first contact point only while it is not playing, so rapid
    // contacts do not restart it.
    if (!this.hitEffect.isPlaying)
    {
      this.hitEffect.transform.position = col.contacts[0].point;
      this.hitEffect.Play();
    }
    // Only the current player's ball can score. It scores once, because the cup-in state blocks
    // this branch from running again.
    if (col.gameObject.tag == "HoleCup" && (this.playerNo == SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() && !this.IsCupIn()))
    {
      SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CUP_IN, false, 0.0f, 1f, 1f);
      this.cupInEffect.transform.position = SingletonCustom<CourseManager>.Instance.GetHoleCupPos();
      this.cupInEffect.transform.AddPositionY(0.25f);
      this.cupInEffect.Play();
      this.SetState(new StateBaseClass.StateMethod(this.StateCupInInit), new StateBaseClass.StateMethod(this.StateCupIn), 0.0f);
    }
    // A 0.5-unit ray down from the ball's centre picks the surface sound or effect. If no ground
    // lies that close, neither sound nor bounce adjustment happens for this contact.
    if (Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -769))
    {
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -257))
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      switch (this.CheckStopPlaceType(this.stopPlaceCheckObj.transform.tag))
      {
        case GameDataParams.StopPlaceType.FAIRWAY:
          SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CLASH, false, 0.0f, 1f, 1f);
          break;
        case GameDataParams.StopPlaceType.WATER_HAZARD:
        case GameDataParams.StopPlaceType.POND:
          // Landing with a vertical speed of 0.6 or more, up or down, stops all motion; water and
          // lava also hide the ball. The logged value is read after zeroing.
          if (this.rigidbodyClass.velocity.y >= this.PIERCES_POWER || this.rigidbodyClass.velocity.y <= -this.PIERCES_POWER)
          {
            this.rigidbodyClass.velocity = Vector3.zero;
            this.rigidbodyClass.angularVelocity = Vector3.zero;
            this.ballRenderer.enabled = false;
            Debug.Log("池に衝突に衝突:突き刺さり処理 : " + this.rigidbodyClass.velocity.y);
          }
          if (!this.waterEffect.isPlaying)
          {
            Debug.Log("池に衝突");
            this.waterEffect.transform.position = this.transform.position;
            this.waterEffect.Play();
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WATER_HIT, false, 0.0f, 1f, 1f);
            break;
          }
          break;
        case GameDataParams.StopPlaceType.LAVA_POND:
          if (this.rigidbodyClass.velocity.y >= this.PIERCES_POWER || this.rigidbodyClass.velocity.y <= -this.PIERCES_POWER)
          {
            this.rigidbodyClass.velocity = Vector3.zero;
            this.rigidbodyClass.angularVelocity = Vector3.zero;
            this.ballRenderer.enabled = false;
            Debug.Log("池に衝突に衝突:突き刺さり処理 : " + this.rigidbodyClass.velocity.y);
          }
          if (!this.magmaEffect.isPlaying)
          {
            Debug.Log("池に衝突");
            this.magmaEffect.transform.position = this.transform.position;
            this.magmaEffect.Play();
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WATER_HIT, false, 0.0f, 1f, 1f);
            break;
          }
          break;
        case GameDataParams.StopPlaceType.BUNKER:
          // A bunker halts a hard landing the same way as water but leaves the ball visible.
          if (this.rigidbodyClass.velocity.y >= this.PIERCES_POWER || this.rigidbodyClass.velocity.y <= -this.PIERCES_POWER)
          {
            this.rigidbodyClass.velocity = Vector3.zero;
            this.rigidbodyClass.angularVelocity = Vector3.zero;
            Debug.Log("バンカーに衝突:突き刺さり処理 : " + this.rigidbodyClass.velocity.y);
          }
          if (!this.sandEffect.isPlaying)
          {
            Debug.Log("バンカーに衝突");
            this.sandEffect.transform.position = this.transform.position;
            this.sandEffect.Play();
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SAND_HIT, false, 0.0f, 1f, 1f);
            break;
          }
          break;
        case GameDataParams.StopPlaceType.ROUGH:
          SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CLASH, false, 0.0f, 1f, 1f);
          break;
        case GameDataParams.StopPlaceType.GREEN:
          SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CLASH, false, 0.0f, 1f, 1f);
          break;
      }
      // Every surface hit then replaces the vertical velocity with 1 minus the surface's
      // bounceCombine from the course physics table, keeping the horizontal speed. Example: a
      // value of 0.3 gives an upward 0.7 whatever the fall speed was. This runs after the halt
      // above, so a halted ball gets that vertical value back.
      CalcManager.mCalcVector3 = this.rigidbodyClass.velocity;
      CalcManager.mCalcVector3.y = 1f - GameDataParams.GetCoursePhysic(this.stopPlaceCheckObj.transform.tag).bounceCombine;
      this.rigidbodyClass.velocity = CalcManager.mCalcVector3;
    }
  }

  private void OnCollisionStay(Collision col)
  {
    // Contact handling here runs only during the stop check, so a ball at rest in stop or standby
    // is neither damped nor splashed.
    if (!this.IsStopCheck())
      return;
    // Each of the three surface checks is skipped while its own effect is playing, so a splash or
    // spray is not restarted on every contact frame.
    if (!this.waterEffect.isPlaying && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -769))
    {
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -257))
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Water" || this.stopPlaceCheckObj.transform.tag == "Pond")
      {
        this.waterEffect.transform.position = this.transform.position;
        this.waterEffect.Play();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WATER_HIT, false, 0.0f, 1f, 1f);
        // At 1.5 or slower the ball is halted and hidden on water. Faster balls keep moving with
        // only the effect played.
        if (this.rigidbodyClass.velocity.magnitude <= this.WATER_STOP_SPEED)
        {
          this.rigidbodyClass.velocity = Vector3.zero;
          this.rigidbodyClass.angularVelocity = Vector3.zero;
          this.ballRenderer.enabled = false;
        }
      }
    }
    // Lava uses the water sound and the same speed threshold as water, with its own magma effect.
    if (!this.magmaEffect.isPlaying && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -769))
    {
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -257))
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "LavaPond")
      {
        this.magmaEffect.transform.position = this.transform.position;
        this.magmaEffect.Play();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WATER_HIT, false, 0.0f, 1f, 1f);
        if (this.rigidbodyClass.velocity.magnitude <= this.WATER_STOP_SPEED)
        {
          this.rigidbodyClass.velocity = Vector3.zero;
          this.rigidbodyClass.angularVelocity = Vector3.zero;
          this.ballRenderer.enabled = false;
        }
      }
    }
    // A bunker only plays sand effects here; any slowing on sand comes from the friction damping
    // below.
    if (!this.sandEffect.isPlaying && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -769))
    {
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -257))
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
      if (this.stopPlaceCheckObj.transform.tag == "Bunker")
      {
        this.sandEffect.transform.position = this.transform.position;
        this.sandEffect.Play();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SAND_HIT, false, 0.0f, 1f, 1f);
      }
    }
    // Damping waits until StateStopCheck has counted the interval down to zero.
    if (this.decelerationInterval > 0f)
      return;
    bool flag = false;
    // Below 0.15 no damping happens and the interval is not reset. The check then repeats on every
    // contact frame until the ball speeds up or the stop check ends.
    if (this.rigidbodyClass.velocity.magnitude >= 0.15f)
      flag = true;
    if (flag)
    {
      if (Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -769))
      {
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
        if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.transform.position, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK, -257))
          this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
        // Example: with a dynamicFriction of 0.2, a speed of 2 drops to 1.6, then to 1.28 a tenth
        // of a second later. If there is no ground within 0.5, the speed is left alone but the
        // interval still restarts.
        this.rigidbodyClass.velocity *= 1f - GameDataParams.GetCoursePhysic(this.stopPlaceCheckObj.transform.tag).dynamicFriction;
      }
      this.decelerationInterval = this.DECELERATION_INTERVAL;
    }
  }

  public StateBaseClass.StateMethod GetStateMethod()
  {
    return this.GetState();
  }

  public void SetPlayerNo(int _no)
  {
    this.playerNo = _no;
  }

  public void DestroyEffect()
  {
    // Destroys the hit, water, drop and magma effect objects. Init moved these out from under the
    // ball, so they do not go away with it.
    UnityEngine.Object.Destroy((UnityEngine.Object) this.hitEffect.gameObject);
    UnityEngine.Object.Destroy((UnityEngine.Object) this.waterEffect.gameObject);
    UnityEngine.Object.Destroy((UnityEngine.Object) this.dropEffect.gameObject);
    UnityEngine.Object.Destroy((UnityEngine.Object) this.magmaEffect.gameObject);
  }

  public bool IsMidstDrop()
  {
    if (Mathf.Abs(this.rigidbodyClass.velocity.y) < this.MIDST_DROP_NUM)
      return false;
    return true;
  }

  public int GetPlayerNo()
  {
    return this.playerNo;
  }

  private void SetResetPos(Vector3 _pos)
  {
    this.resetPos = _pos;
  }

  public Vector3 GetResetPos()
  {
    return this.resetPos;
  }

  public Vector3 GetShotPrevPos()
  {
    return this.shotPrevPos;
  }

  public bool IsNoObDriver()
  {
    return this.isNoObDriver;
  }

  public Rigidbody GetRigidbody()
  {
    return this.rigidbodyClass;
  }

  public Vector3 GetObDropPos()
  {
    return this.obDopPos;
  }

  public int GetConsecutiveObCnt()
  {
    return this.consecutiveObCnt;
  }

  /// <summary>
  /// Water and Pond both map to WATER_HAZARD. Any tag not listed, including untagged objects,
  /// counts as FAIRWAY, as does Fairway itself.
  /// </summary>
  private GameDataParams.StopPlaceType CheckStopPlaceType(string _tag)
  {
    if (_tag == "Water" || _tag == "Pond")
      return GameDataParams.StopPlaceType.WATER_HAZARD;
    if (_tag == "LavaPond")
      return GameDataParams.StopPlaceType.LAVA_POND;
    if (_tag == "Green")
      return GameDataParams.StopPlaceType.GREEN;
    if (_tag == "Bunker")
      return GameDataParams.StopPlaceType.BUNKER;
    if (_tag == "Rough")
      return GameDataParams.StopPlaceType.ROUGH;
    if (_tag == "Fairway")
      return GameDataParams.StopPlaceType.FAIRWAY;
    return GameDataParams.StopPlaceType.FAIRWAY;
  }

  private GameDataParams.StopPlaceType CheckStopPlaceType(GameObject _obj)
  {
    return this.CheckStopPlaceType(_obj.tag);
  }

  public GameDataParams.StopPlaceType GetStopPlaceType()
  {
    return this.stopPlace;
  }

  public GameDataParams.StopPlaceType GetStopPlacePrevType()
  {
    return this.stopPlacePrev;
  }

  public bool IsWaterHazardType(GameDataParams.StopPlaceType _place)
  {
    if (_place != GameDataParams.StopPlaceType.WATER_HAZARD)
      return _place == GameDataParams.StopPlaceType.LAVA_POND;
    return true;
  }

  /// <summary>
  /// With the default argument this tests the previous surface; pass false to test the current one.
  /// Lava counts as a water hazard as well.
  /// </summary>
  public bool IsWaterHazardType(bool _prev = true)
  {
    if (_prev)
    {
      if (this.stopPlacePrev != GameDataParams.StopPlaceType.WATER_HAZARD)
        return this.stopPlacePrev == GameDataParams.StopPlaceType.LAVA_POND;
      return true;
    }
    if (this.stopPlace != GameDataParams.StopPlaceType.WATER_HAZARD)
      return this.stopPlace == GameDataParams.StopPlaceType.LAVA_POND;
    return true;
  }

  public bool CheckStopPlaceType(GameDataParams.StopPlaceType _type)
  {
    return this.stopPlace == _type;
  }

  public bool CheckStopPlacePrevType(GameDataParams.StopPlaceType _type)
  {
    return this.stopPlacePrev == _type;
  }

  public PlaceEffectManager.FairwayTyp GetStopRidingFairwayTyp()
  {
    return this.stopRidingFairwayTyp;
  }

  /// <summary>
  /// Tests run in a fixed order and the first match wins: Road in the object name, pencase or
  /// PenCase, Deskpad, Note, Ruler or Protractor, then colorBox or paint. Only when none of those
  /// match do the ice, sketchbook, ice rock, magma rock and control tower tests run.
  /// </summary>
  public PlaceEffectManager.FairwayTyp CheckStopRidingFairwayTyp(GameObject _ridingObj)
  {
    // A missing MeshFilter or Renderer leaves a placeholder name, so the IndexOf searches below
    // always run on a non-null string.
    if ((bool) _ridingObj.GetComponent<MeshFilter>())
      this.meshName = _ridingObj.GetComponent<MeshFilter>().mesh.name;
    else
      this.meshName = "meshName";
    if ((bool) _ridingObj.GetComponent<Renderer>())
      this.materialName = _ridingObj.GetComponent<Renderer>().material.name;
    else
      this.materialName = "materialName";
    if (_ridingObj.name.IndexOf("Road") >= 0)
    {
      Debug.Log("道路の上");
      return PlaceEffectManager.FairwayTyp.ROAD;
    }
    if (this.meshName.IndexOf("pencase") >= 0 || this.materialName.IndexOf("PenCase") >= 0)
    {
      Debug.Log("筆箱の上 : " + this.materialName);
      // The digit is searched anywhere in the material name, lowest first. Example: a name
      // containing 1 but not 0 gives (FairwayTyp)2; a name with neither gives PENCASE_BLUE.
      for (int index = 0; index < 2; ++index)
      {
        if (this.materialName.IndexOf(index.ToString()) >= 0)
          return (PlaceEffectManager.FairwayTyp) (1 + index);
      }
      return PlaceEffectManager.FairwayTyp.PENCASE_BLUE;
    }
    if (this.materialName.IndexOf("Deskpad") >= 0)
    {
      this.materialName = _ridingObj.GetComponent<Renderer>().material.name;
      Debug.Log("下敷きの上 : " + this.materialName);
      for (int index = 0; index < 2; ++index)
      {
        if (this.materialName.IndexOf(index.ToString()) >= 0)
          return (PlaceEffectManager.FairwayTyp) (3 + index);
      }
      // Digits 2 and 3 map to values 19 and 20. They are tried only after 0 and 1 fail, so a name
      // containing both 0 and 2 yields value 3.
      for (int index = 2; index < 4; ++index)
      {
        if (this.materialName.IndexOf(index.ToString()) >= 0)
          return (PlaceEffectManager.FairwayTyp) (19 + (index - 2));
      }
      return PlaceEffectManager.FairwayTyp.DESKPAD_BLUE;
    }
    if (this.materialName.IndexOf("Note") >= 0)
    {
      Debug.Log("ノートの上 : " + this.materialName);
      // Digits 0 to 4 map to values 5 to 9; a name without any of them gives NOTE_ENGLISH.
      for (int index = 0; index < 5; ++index)
      {
        if (this.materialName.IndexOf(index.ToString()) >= 0)
          return (PlaceEffectManager.FairwayTyp) (5 + index);
      }
      return PlaceEffectManager.FairwayTyp.NOTE_ENGLISH;
    }
    if (this.materialName.IndexOf("Ruler") >= 0 || this.materialName.IndexOf("Protractor") >= 0)
    {
      Debug.Log("定規の上");
      return PlaceEffectManager.FairwayTyp.RULER;
    }
    if (this.materialName.IndexOf("colorBox") >= 0 || this.materialName.IndexOf("paint") >= 0)
    {
      Debug.Log("絵の具箱");
      // A colorBox material whose mesh name contains neither cover nor under drops out of this
      // branch. Because the else-block is then skipped, it ends at NORMAL.
      if (this.meshName.IndexOf("cover") >= 0)
        return PlaceEffectManager.FairwayTyp.COLOR_BOX_COVER;
      if (this.meshName.IndexOf("under") >= 0 || this.materialName.IndexOf("paint") >= 0)
        return PlaceEffectManager.FairwayTyp.COLOR_BOX;
    }
    else
    {
      if (_ridingObj.tag == "IcePond")
      {
        Debug.Log("氷池");
        return PlaceEffectManager.FairwayTyp.ICE_POND;
      }
      if (this.meshName.IndexOf("IceFloe") >= 0)
      {
        Debug.Log("氷塊");
        return PlaceEffectManager.FairwayTyp.ICE_BLOCK;
      }
      if (_ridingObj.name.IndexOf("Sketchbook") >= 0)
      {
        this.stringTemp = _ridingObj.GetComponent<Renderer>().material.name;
        Debug.Log("スケッチブックの上 : " + this.stringTemp);
        // On a sketchbook, digits 0 and 1 in the material name map to values 16 and 17.
        for (int index = 0; index < 2; ++index)
        {
          if (this.stringTemp.IndexOf(index.ToString()) >= 0)
            return (PlaceEffectManager.FairwayTyp) (16 + index);
        }
        return PlaceEffectManager.FairwayTyp.DESKPAD_BLUE;
      }
      if (this.materialName.IndexOf("mat_ice_rocks") >= 0)
      {
        Debug.Log("氷山");
        return PlaceEffectManager.FairwayTyp.ICEBERG;
      }
      if (this.materialName.IndexOf("mat_magma_rocks") >= 0)
      {
        Debug.Log("溶岩");
        return PlaceEffectManager.FairwayTyp.LAVA;
      }
      if (this.meshName.IndexOf("controlTower") >= 0)
      {
        Debug.Log("管制塔");
        return PlaceEffectManager.FairwayTyp.CONTROL_TOWER;
      }
    }
    return PlaceEffectManager.FairwayTyp.NORMAL;
  }

  private void OnBecameInvisible()
  {
    // Unity raises these callbacks when the renderer leaves or enters the view of any camera, so
    // the flag does not track the course camera alone.
    this.isShowInCamera = false;
  }

  private void OnBecameVisible()
  {
    this.isShowInCamera = true;
  }

  public bool IsShowInCamera()
  {
    return this.isShowInCamera;
  }

  private void ChangeObjTranslucent()
  {
    // Every collider along a 200-unit ray from the ball toward the course camera is treated as a
    // possible occluder.
    this.hitTopObjInfo = Physics.RaycastAll(this.transform.position, (this.courseCamera.transform.position - this.transform.position).normalized, 200f);
    Color[] colorArray = new Color[this.hitTopObjInfo.Length];
    for (int index = 0; index < colorArray.Length; ++index)
    {
      // Only MeshRenderers whose material uses the Toon/toonTransparent shader are touched. Their
      // colours are saved first so the alpha can be rewritten while keeping RGB.
      if ((bool) this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>() && this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>().material.shader.name == "Toon/toonTransparent")
        colorArray[index] = this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>().material.color;
    }
    // Fading to half alpha happens only while the ball's local height is zero or above.
    if (this.transform.localPosition.y >= 0f)
    {
      for (int index = 0; index < this.hitTopObjInfo.Length; ++index)
      {
        if ((bool) this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>() && this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>().material.shader.name == "Toon/toonTransparent")
          this.hitTopObjInfo[index].collider.gameObject.GetComponent<MeshRenderer>().material.color = new Color(colorArray[index].r, colorArray[index].g, colorArray[index].b, 0.5f);
      }
    }
    // Hits from last frame that are absent now get their alpha restored to 1. This pass runs only
    // when the previous frame had more hits than the current one.
    if (this.prevHitTopObjInfo != null && this.prevHitTopObjInfo.Length > this.hitTopObjInfo.Length)
    {
      List<RaycastHit> objList1 = new List<RaycastHit>((IEnumerable<RaycastHit>) this.prevHitTopObjInfo);
      List<RaycastHit> objList2 = new List<RaycastHit>((IEnumerable<RaycastHit>) this.hitTopObjInfo);
      objList1.RemoveAll(new Predicate<RaycastHit>(objList2.Contains));
      Color[] colorArray1 = new Color[objList1.Count];
      for (int index = 0; index < colorArray1.Length; ++index)
      {
        if ((bool) objList1[index].collider.gameObject.GetComponent<MeshRenderer>() && objList1[index].collider.gameObject.GetComponent<MeshRenderer>().material.shader.name == "Toon/toonTransparent")
          colorArray1[index] = objList1[index].collider.gameObject.GetComponent<MeshRenderer>().material.color;
      }
      for (int index = 0; index < objList1.Count; ++index)
      {
        if ((bool) objList1[index].collider.gameObject.GetComponent<MeshRenderer>() && objList1[index].collider.gameObject.GetComponent<MeshRenderer>().material.shader.name == "Toon/toonTransparent")
          objList1[index].collider.gameObject.GetComponent<MeshRenderer>().material.color = new Color(colorArray1[index].r, colorArray1[index].g, colorArray1[index].b, 1f);
      }
    }
    // The current hits become the baseline for next frame's restore pass.
    this.prevHitTopObjInfo = this.hitTopObjInfo;
  }

  private void AddGizmoPos(Vector3 _pos, Color _color, GolfBallScript.GIZMO_TYPE _type, bool _sub = false)
  {
  }

  private void AddGizmoPos(Vector3 _pos, Vector3 _pos2, bool _sub = false)
  {
  }

  private void OnDrawGizmos()
  {
  }

  private void WaterHazardRecovery()
  {
    // The search starts at the ball's position, lifted to just above it, or to 0.4 above the cup's
    // height when the ball lies below the cup. Example: ball at y -1 with the cup at y 0 gives y
    // 0.4.
    this.recoveryPos = this.transform.position;
    if (this.recoveryPos.y < SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y)
    {
      this.recoveryPos.y += SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y - this.transform.position.y + GolfBallScript.BALL_SIZE * 2f;
    }
    else
    {
      this.recoveryPos.y += GolfBallScript.BALL_SIZE * 0.5f;
    }
    // Rays reach 0.2 below the cup's height. For the example above, downCheck is 0.6.
    this.downCheck = this.recoveryPos.y - SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y + GolfBallScript.BALL_SIZE;
    this.AddGizmoPos(this.recoveryPos, Color.blue, GolfBallScript.GIZMO_TYPE.WIRE_SPHERE, false);
    // The step points horizontally toward the cup and is scaled to at most 0.05. Zeroing y after
    // normalising makes it shorter when the cup sits at a different height.
    CalcManager.mCalcVector3 = Vector3.Normalize(SingletonCustom<CourseManager>.Instance.GetHoleCupPos() - this.transform.position);
    CalcManager.mCalcVector3.y = 0f;
    CalcManager.mCalcVector3 *= this.CHECK_PRECISION;
    // カップが手前の場合は、確認する方向を反転する
    if (SingletonCustom<CourseManager>.Instance.GetHoleCupPos().z < this.transform.position.z)
    {
      CalcManager.mCalcVector3 *= -1;
      Debug.Log("カップが手前の場合は、確認する方向を反転する");
    }

    int distanceCnt = 0;
    while (true)
    {
      // 座標より下にレイ
      if (Physics.Raycast(this.recoveryPos, Vector3.down, out this.rootCheck, this.downCheck, ~(1 << this.gameObject.layer | 1024 | 2048 | 262144)))
      {
        this.stopPlaceTemp = this.CheckStopPlaceType(this.rootCheck.transform.tag);

        this.AddGizmoPos(this.recoveryPos, Color.white, GolfBallScript.GIZMO_TYPE.WIRE_SPHERE, true);
        Debug.Log("反応あり : stopPlaceTemp = " + this.rootCheck.transform.gameObject.name + "座標 : " + this.rootCheck.transform.position);
      }
      else
        break;
      // Subtracting moves away from the cup, or toward it when the step has been reversed above.
      // CalcManager's scratch vector still holds the step here and is read again when the ring is
      // built.
      this.recoveryPos -= CalcManager.mCalcVector3;
      ++distanceCnt;
      // 無限ループ回避
      if (distanceCnt > 1000)
      {
        break;
      }
      // The test uses the hit from before this step, so the walk stops one step past the first dry
      // point at or above cup height. The cap allows at most 1001 steps.
      if (!this.IsWaterHazardType(this.stopPlaceTemp) && this.rootCheck.point.y >= SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y)
      {
        break;
      }
    }
    // The 32 ring offsets are the step direction scaled to 0.5 and rotated in 11.25 degree
    // increments around Y.
    for (int index = 0; index < this.recoveryPosCalc.Length; ++index)
      this.recoveryPosCalc[index] = CalcManager.PosRotation2D(Vector3.Normalize(CalcManager.mCalcVector3) * 0.5f, Vector3.zero, 360f / this.recoveryPosCalc.Length * index, CalcManager.AXIS.Y);
    int passCount = 0;
    // CalcManager's shared scratch float now holds the ring radius multiplier, starting at
    // BALL_SIZE.
    CalcManager.mCalcFloat = GolfBallScript.BALL_SIZE;
    this.mGizmoPosSub.Clear();
    bool isSafe = true;
    while (passCount <= 1000)
    {
      this.recoveryPosList.Clear();
      for (int ringIndex = 0; ringIndex < this.recoveryPosCalc.Length; ++ringIndex)
      {
        // Each candidate sits on the ring, raised one ball size.
        CalcManager.mCalcVector3 = this.recoveryPos + this.recoveryPosCalc[ringIndex] * CalcManager.mCalcFloat + Vector3.up * GolfBallScript.BALL_SIZE;
        // A candidate is rejected if a sphere of 1.49 ball sizes overlaps colliders. Otherwise all
        // five probes must hit non-water ground within downCheck, and four rays 1.5 ball sizes out
        // must also hit something.
        if (!Physics.CheckSphere(CalcManager.mCalcVector3, GolfBallScript.BALL_SIZE * 1.49f))
        {
          isSafe = true;
          for (int probeIndex = 0; probeIndex < 5; ++probeIndex)
          {
            if (Physics.Raycast(CalcManager.mCalcVector3 + this.checkPos[probeIndex], Vector3.down, out this.rootCheck, this.downCheck, -262401))
            {
              this.stopPlaceTemp = this.CheckStopPlaceType(this.rootCheck.transform.tag);
              if (!this.IsWaterHazardType(this.stopPlaceTemp))
              {
                if (Physics.Raycast(CalcManager.mCalcVector3 + Vector3.right * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && Physics.Raycast(CalcManager.mCalcVector3 + Vector3.left * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && (Physics.Raycast(CalcManager.mCalcVector3 + Vector3.forward * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && Physics.Raycast(CalcManager.mCalcVector3 + Vector3.back * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401)))
                  ;
                else
                  isSafe = false;
              }
              else
                isSafe = false;
            }
            else
              isSafe = false;
          }
          if (isSafe)
            this.recoveryPosList.Add(CalcManager.mCalcVector3);
        }
      }
      // Each pass widens the ring by 0.05 units of offset. Example: the radius is 0.1 on the first
      // pass, 0.15 on the second and 0.2 on the third. The search stops at the first pass that
      // yields any candidate.
      CalcManager.mCalcFloat += GolfBallScript.BALL_SIZE * 0.5f;
      if (this.recoveryPosList.Count > 0)
        break;
      ++passCount;
    }
    // Among that ring's candidates, the one farthest from the cup wins. If none was found, the
    // walked position itself becomes the reset point.
    if (this.recoveryPosList.Count > 0)
    {
      this.recoveryPos = this.recoveryPosList[0];
      this.distanceToCup = CalcManager.Length(SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), this.recoveryPosList[0]);
      for (int index = 0; index < this.recoveryPosList.Count; ++index)
      {
        CalcManager.mCalcFloat = CalcManager.Length(SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), this.recoveryPosList[index]);
        if (this.distanceToCup < CalcManager.mCalcFloat)
        {
          this.recoveryPos = this.recoveryPosList[index];
          this.distanceToCup = CalcManager.mCalcFloat;
        }
      }
    }
    else
      Debug.Log("ポイントがない");
    this.SetResetPos(this.recoveryPos);
    // The water or lava type moves to stopPlacePrev, so IsWaterHazardType() still reports the
    // hazard. stopPlace is then re-read at the new spot; with no ground within 3 units it keeps
    // the hazard type.
    this.stopPlacePrev = this.stopPlace;
    if (!Physics.Raycast(this.recoveryPos, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -769))
      return;
    this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
    if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.recoveryPos, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -257))
      this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
    this.stopPlace = this.CheckStopPlaceType(this.stopPlaceCheckObj.transform.tag);
  }

  private bool NoScaffoldRecovery(Vector3 _pos)
  {
    // Triggers are ignored here, so a trigger volume such as a DropCheck does not count as ground.
    // The method returns true only when it relocated the reset point.
    if (!Physics.Raycast(_pos, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -262401, QueryTriggerInteraction.Ignore))
    {
      Debug.Log("足場がない場合は安全な場所に移動");
      this.recoveryPos = this.transform.position;
      // This sets the same heights as WaterHazardRecovery but without the walk along the cup
      // direction. The ring search and the farthest-from-cup choice that follow are the same.
      if (this.recoveryPos.y < SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y)
        this.recoveryPos.y = SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y + GolfBallScript.BALL_SIZE * 2f;
      else
        this.recoveryPos.y += GolfBallScript.BALL_SIZE * 0.5f;
      this.downCheck = this.recoveryPos.y - SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y + GolfBallScript.BALL_SIZE;
      int passCount = 0;
      // The ring is built from a fixed horizontal forward offset rotated around the Y axis.
      for (int index = 0; index < this.recoveryPosCalc.Length; ++index)
        this.recoveryPosCalc[index] = CalcManager.PosRotation2D(Vector3.forward * 0.5f, Vector3.zero, 360f / this.recoveryPosCalc.Length * index, CalcManager.AXIS.Y);
      CalcManager.mCalcFloat = GolfBallScript.BALL_SIZE;
      this.mGizmoPosSub.Clear();
      bool isSafe = true;
      while (passCount <= 1000)
      {
        this.recoveryPosList.Clear();
        for (int ringIndex = 0; ringIndex < this.recoveryPosCalc.Length; ++ringIndex)
        {
          CalcManager.mCalcVector3 = this.recoveryPos + this.recoveryPosCalc[ringIndex] * CalcManager.mCalcFloat + Vector3.up * GolfBallScript.BALL_SIZE;
          if (!Physics.CheckSphere(CalcManager.mCalcVector3, GolfBallScript.BALL_SIZE * 1.49f))
          {
            isSafe = true;
            for (int probeIndex = 0; probeIndex < 5; ++probeIndex)
            {
              if (Physics.Raycast(CalcManager.mCalcVector3 + this.checkPos[probeIndex], Vector3.down, out this.rootCheck, this.downCheck, -262401))
              {
                this.stopPlaceTemp = this.CheckStopPlaceType(this.rootCheck.transform.tag);
                if (!this.IsWaterHazardType(this.stopPlaceTemp))
                {
                  if (Physics.Raycast(CalcManager.mCalcVector3 + Vector3.right * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && Physics.Raycast(CalcManager.mCalcVector3 + Vector3.left * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && (Physics.Raycast(CalcManager.mCalcVector3 + Vector3.forward * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401) && Physics.Raycast(CalcManager.mCalcVector3 + Vector3.back * GolfBallScript.BALL_SIZE * 1.5f, Vector3.down, this.downCheck, -262401)))
                    ;
                  else
                    isSafe = false;
                }
                else
                  isSafe = false;
              }
              else
                isSafe = false;
            }
            if (isSafe)
              this.recoveryPosList.Add(CalcManager.mCalcVector3);
          }
        }
        CalcManager.mCalcFloat += GolfBallScript.BALL_SIZE * 0.5f;
        if (this.recoveryPosList.Count > 0)
          break;
        ++passCount;
      }
      if (this.recoveryPosList.Count > 0)
      {
        this.recoveryPos = this.recoveryPosList[0];
        this.distanceToCup = CalcManager.Length(SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), this.recoveryPosList[0]);
        for (int index = 0; index < this.recoveryPosList.Count; ++index)
        {
          CalcManager.mCalcFloat = CalcManager.Length(SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), this.recoveryPosList[index]);
          if (this.distanceToCup < CalcManager.mCalcFloat)
          {
            this.recoveryPos = this.recoveryPosList[index];
            this.distanceToCup = CalcManager.mCalcFloat;
          }
        }
      }
      else
        Debug.Log("ポイントがない");
      this.SetResetPos(this.recoveryPos);
      this.stopPlacePrev = this.stopPlace;
      if (Physics.Raycast(this.recoveryPos, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -769))
      {
        this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
        if (this.stopPlaceCheckObj.transform.tag == "Rough" && Physics.Raycast(this.recoveryPos, Vector3.down, out this.stopPlaceCheck, this.DOWN_CHECK_LONG, -257))
          this.stopPlaceCheckObj = this.stopPlaceCheck.transform.gameObject;
        this.stopPlace = this.CheckStopPlaceType(this.stopPlaceCheckObj.tag);
      }
      // The caller relies on this true to skip its own setup and let AppearBall move the ball to
      // the new reset point.
      return true;
    }
    return false;
  }

  public void StopTurnEffect()
  {
    this.turnEffect.Stop();
    // Clear removes the particles already emitted, so the marker disappears at once instead of
    // fading out.
    this.turnEffect.Clear();
  }

  public void PlayTurnEffect()
  {
    this.turnEffect.Play();
  }

  public enum GIZMO_TYPE
  {
    WIRE_SPHERE,
    WIRE_CUBE,
    LINE,
  }

  private struct GIZMO_DATA
  {
    public Vector3 pos;
    public Vector3 pos2;
    public Color color;
    public GolfBallScript.GIZMO_TYPE type;

    /// <summary>
    /// A point entry stores its position twice, while the two-point constructor always makes a
    /// white LINE entry.
    /// </summary>
    public GIZMO_DATA(Vector3 _pos, Color _color, GolfBallScript.GIZMO_TYPE _type)
    {
      this.pos = _pos;
      this.pos2 = _pos;
      this.color = _color;
      this.type = _type;
    }

    public GIZMO_DATA(Vector3 _pos, Vector3 _pos2)
    {
      this.pos = _pos;
      this.pos2 = _pos2;
      this.color = Color.white;
      this.type = GolfBallScript.GIZMO_TYPE.LINE;
    }
  }
}
