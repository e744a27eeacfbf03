/*
 * Runs the in-game golf HUD: remaining distance to the cup, shot count, par, hole number,
 * per-player score lines and a marker that follows the current ball on screen. The overlays
 * (pause, result, online result, score board, shot effect, give-up, win production) are each
 * instantiated from a serialized prefab on first use, parented under this object and reused on
 * later calls. The game mode read from GameSaveData picks the branches, so network play uses its
 * own result screen and a user-name display built in Start. Call order matters: ShowResult creates
 * the result manager before it calls ShowScoreBoard, because the result placements read anchors
 * from it, and ShowPause opens the score board before handing it to the pause manager.
 */
using UnityEngine;

public class GUIManager : SingletonCustom<GUIManager> {

	// デバック用のボタン
	public void ClickDebugButton() {
        // The counter is static on GolfBallScript, so every ball reads the same value; after it
        // reaches 19 it wraps to -1, so the clicks run 17, 18, -1, 0, 1 and so on.
        GolfBallScript.gsDebugCnt++;
        // もし範囲を超えたらリセット
        if( GolfBallScript.gsDebugCnt >= 19) {
            GolfBallScript.gsDebugCnt = -1;
        }
	}

	// 試打射出仕様のデバッグ用
	public void ClickTrialFixDebug(){
		// A static flag, so other classes can read it without going through the singleton
		// instance.
		isTrialFix = !isTrialFix;
	}
    //////////////////////////////////////////////////
    // ボールへのUI

	[SerializeField]
    #pragma warning disable 649
	private TextMesh       maxDistanceText;    // 最大の距離のテキスト
	[SerializeField]
	private TextMesh       shotCountText;      // ショットカウントのテキスト
	[SerializeField]
	private TextMesh       parText;            // パーのテキスト
	[SerializeField]
	private TextMesh       holeText;           // ホール数のテキスト

	[SerializeField]
	private tk2dSpriteController playerNo;             // プレイヤーナンバーの識別
    #pragma warning restore 649
    /// <summary>
    /// Holds the marker sprite's texture name as SetUIData reads it, before ShowPlayerNo swaps in a
    /// per-player texture.
    /// </summary>
    private string playerNoBaseName;                   // ベースのプレイヤーナンバーの文字列

    /// <summary>
    /// Set in SetUIData and used there so each score line starts at minus par.
    /// </summary>
    private int  parNum;                        // パーの数
    /// <summary>
    /// Update moves the marker only while this is true and ballObj is set.
    /// </summary>
    private bool isShowPlayerNo = false;        // 非表示のプレイヤー小旗の表示を行うかどうか

    /// <summary>
    /// The ball the marker follows, taken from PlayerManager in ShowPlayerNo.
    /// </summary>
    private GolfBallScript ballObj;

	[SerializeField]

    #pragma warning disable 649
    private TextMesh[]             scoreText;          // スコア表示テキスト（本当に必要かは不明）
	[SerializeField]
    private TextMesh[]             placeText;          // 順位を確認するテキスト（本当に必要かは不明）

	public GameObject placeDebug;
    #pragma warning restore 649

	/// <summary>
	/// Toggled by ClickTrialFixDebug.
	/// </summary>
	public static bool 	isTrialFix;	// 試打修正

    //////////////////////////////////////////////////
    // ポーズ関係

    [SerializeField]
    [Header( "ポーズ" )]
    #pragma warning disable 649
    private PauseManager          pauseManagerPref;
    #pragma warning restore 649
    /// <summary>
    /// Null until the first ShowPause call, then reused.
    /// </summary>
    private PauseManager          pauseManager;

    //////////////////////////////////////////////////
    // リザルト関係

    [SerializeField]
    [Header( "リザルト" )]
    #pragma warning disable 649
    private ResultManager         resultManagerPref;
    #pragma warning restore 649
    /// <summary>
    /// Null until ShowResult runs outside network play; IsShowResult tests it, and the result
    /// placements in ShowScoreBoard read their anchors from it.
    /// </summary>
    private ResultManager         resultManager;

    [SerializeField]
    [Header( "通信対戦リザルト" )]
    #pragma warning disable 649
    private OnlineResultManager   onlineResultManagerPref;
    #pragma warning restore 649
    /// <summary>
    /// The network-play counterpart of resultManager, created by ShowResult in that mode.
    /// </summary>
    private OnlineResultManager   onlineResultManager;

    //////////////////////////////////////////////////
    // スコア表

    [SerializeField]
    [Header( "スコア表" )]
    #pragma warning disable 649
    private ScoreBoardManager     scoreBoardManagerPref;
    #pragma warning restore 649
    /// <summary>
    /// The main score board; the two-board final branch destroys it and recreates it under the
    /// result anchor.
    /// </summary>
    private ScoreBoardManager     scoreBoardManager;

    /// <summary>
    /// Created only by the two-board final branch; once it is non-null, GetScoreBoardAreaHeigh,
    /// ShowScoreBoard(bool) and SetScoreBoardPos treat the boards as a stacked pair.
    /// </summary>
    private ScoreBoardManager     scoreBoardManagerSub;

    //////////////////////////////////////////////////
    // カメラ操作中マーク

    [SerializeField]
    [Header( "カメラ操作中マーク" )]
    #pragma warning disable 649
    private GameObject            cameraOperationMark;
    #pragma warning restore 649

    //////////////////////////////////////////////////
    // 通信対戦名称

    [SerializeField]
    [Header( "通信対戦用ユーザー名" )]
    #pragma warning disable 649
    private UserNameManager       userNameManagerPref;
    #pragma warning restore 649
    /// <summary>
    /// Exists only in network play, where Start creates it.
    /// </summary>
    private UserNameManager       userNameManager;

    //////////////////////////////////////////////////
    // ショットエフェクト関係

    [SerializeField]
    [Header( "ショットエフェクト" )]
    #pragma warning disable 649
    private ShotEffectManager     shotEffectManagerPref;
    #pragma warning restore 649
    private ShotEffectManager     shotEffectManager;

    //////////////////////////////////////////////////
    // ギブアップ演出関係

    [SerializeField]
    [Header( "ギブアップ演出" )]
    #pragma warning disable 649
    private GiveUpProduction      giveUpProductionPref;
    #pragma warning restore 649
    private GiveUpProduction      giveUpProduction;

    //////////////////////////////////////////////////
    // 勝敗演出関係

    [SerializeField]
    [Header( "勝敗演出" )]
    #pragma warning disable  649
    private WinProduction         winProductionPref;
    #pragma warning restore  649
    private WinProduction         winProduction;

    /// <summary>
    /// Created from the Resources prefab in SetUIData for edit, challenge, test and MyList play,
    /// and destroyed there for every other mode.
    /// </summary>
    private EditCourseDataName editDataName;

    //////////////////////////////////////////////////
    // コースデータ

    [Header( "ポーズボタン" )]
    [SerializeField]
    #pragma warning disable 649
    private GameObject            pauseButton;

    [SerializeField]
    [Header( "コースデータ背景帯" )]
    private GameObject            backCourseData;

	[Header( "ホール文字" )]
    [SerializeField]
	private GameObject			  holeTitle;
    #pragma warning restore 649

    /// <summary>
    /// The fraction of the main board's height by which each stacked board sits above or below the
    /// anchor; for a height of 100 the boards sit at +55 and -55, which leaves a 10-unit gap
    /// between two equal boards.
    /// </summary>
    private float DOUBLE_SCORE_BOARD_OFFSET = 0.55f;

    /// <summary>
    /// The local position the course-data strip moves to when the hole number is hidden.
    /// </summary>
    private readonly Vector3 posCourseDataEdit = new Vector3(200.0f, 0.0f, 0.0f );

    void Start(){
        if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY)) {
            //////////////////////////////////////////////////
            // 通信対戦の表示
            userNameManager = Instantiate( userNameManagerPref, transform.position + userNameManagerPref.transform.position, Quaternion.identity ) as UserNameManager;
            userNameManager.transform.parent = transform;
            // Network play has no pause button.
            pauseButton.SetActive( false );
        }
    }

    // GUIに表示するデータの設定
    public void SetUIData(){
        // カップまでの最大距離を求めて
        float fLength = Vector3.Distance( SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), SingletonCustom<CourseManager>.Instance.GetCourseObj().GetBallStartPos() );
        // メートルに変換して
        maxDistanceText.text = ( (int)( fLength * 10.0f ) ).ToString() + "cm";

        // The distance text above is measured from the ball's start position; Update later
        // replaces it with the live distance. The par comes from CourseManager for the selected
        // area and the current hole.
        parNum = SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo() );
        parText.text = "PAR" + parNum.ToString();

        // The hole index is 0-based, so index 0 shows "1".
        holeText.text = ( GameSaveData.GetPlayHoleNo() + 1 ).ToString();

        // Matches SetShotCount's +1 display: zero shots taken shows "1".
        shotCountText.text = "1";

        // スコア表示
        for(int i = 0; i < 4; i++) {
            // プレイ人数以内なら
            if(i < GameSaveData.GetPlayerNum( false )) {
                // The loop is fixed at 4 slots, so scoreText needs at least 4 entries; active
                // players start at minus par (par 4 gives "2P -4"), and slots past the player
                // count are hidden.
                scoreText[i].text = ( i + 1 ) + "P " + ( 0 - parNum ).ToString();
            } else {
                // プレイヤー人数よりも少ない時は表示しない
                scoreText[i].gameObject.SetActive( false );
            }
        }
        //////////////////////////////////////////////////
        // プレイヤー識別子の名称を保存
        playerNoBaseName = playerNo.TextureName;

        // 編集とチャレンジをしていたら
        if( GameSaveData.CheckSelectGameMode( GameSaveData.GameMode.EDIT_PLAY ) ||
            GameSaveData.CheckSelectGameMode( GameSaveData.GameMode.CHALLENGE_PLAY ) ||
            GameSaveData.CheckSelectGameMode( GameSaveData.GameMode.TEST_PLAY ) ||
            GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.MyList ) ) {
            // チャレンジの場合
            if( !GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.MyList ) || GameSaveData.IsSinglePlay() ) {
                // ホールは消す
                holeText.gameObject.SetActive( false );
				// Reached for edit, challenge and test play unless the course is a MyList course;
				// on a MyList course, only in single play. The hole number and its title are
				// hidden, and the data strip is moved to close the gap.
				holeTitle.SetActive(false);
                // 消えた風に整列しなおす
                backCourseData.transform.localPosition = posCourseDataEdit;
            }
            // 名称の表示を行うためのプレハブがなかったら
            if( editDataName == null ) {
                // プレハブを作成して名称を表示する
                editDataName = Instantiate( (GameObject)Resources.Load( "EditCourseDataName" ) ).GetComponent<EditCourseDataName>();
                // Built once and kept under this object; later calls only refresh it through Set.
                editDataName.transform.parent = transform;
            }
            // Runs on every SetUIData call in these modes, including when the display already
            // existed.
            editDataName.Set();
        } else {
            // プレハブが作られていたら
            if( editDataName != null ) {
                // 削除する
                Destroy( editDataName.gameObject );
                // Clearing the reference lets a later call in an editing mode build the display
                // again.
                editDataName = null;
            }
        }
    }

    /// <summary>
    /// Each frame the marker goes from the ball's world position to screen space through the course
    /// camera, then back to world space through the main camera, and is raised 50 units. The
    /// distance uses the current turn's ball: a cupped ball shows "0cm"; otherwise the cup-to-ball
    /// distance is multiplied by 10 and truncated, so 12.34 shows "123cm".
    /// </summary>
    void Update () {
        // プレイヤーナンバーを表示するフラグが立っていて、追いかけるボールが存在していたら
        if( isShowPlayerNo && ballObj != null ) {
            // UIの座標を変更する
            Vector3 vPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>().ScreenToWorldPoint( SingletonCustom<CourseManager>.Instance.GetCourseCamera().WorldToScreenPoint( ballObj.transform.position ) );
            // Only x and y are set, so the marker keeps its own depth.
            playerNo.transform.SetPositionX( vPos.x );
            playerNo.transform.SetPositionY( vPos.y + 50.0f );
        }

        // 存在しているのであれば
        if( SingletonCustom<PlayerManager>.Instance.GetBall( SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() ) != null ) {
            // カップインしていたら
            if( SingletonCustom<PlayerManager>.Instance.GetBall( SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() ).IsCupIn() ) {
                // 残りを０表示にして
                maxDistanceText.text = "0cm";
            } else {
                // 最大の距離からボールの位置を引いて求める
                float fLength = Vector3.Distance( SingletonCustom<CourseManager>.Instance.GetHoleCupPos(), SingletonCustom<PlayerManager>.Instance.GetBall( SingletonCustom<PlayerManager>.Instance.GetNowTurnNo() ).transform.position );
                // メートルに変換して
                maxDistanceText.text = ( (int)( fLength * 10.0f ) ).ToString() + "cm";
            }
        }
    }

    // ショットの回数の設定
    public void SetShotCount( int _num ) {
        // _num counts the shots already taken, so 2 shows "3".
        shotCountText.text = ( _num + 1 ).ToString();
    }

    // スコアの設定
    public void SetScore( int _playerNo, int _num ) {
        // A zero score gets "±", a positive one gets "+", and a negative one keeps the minus from
        // ToString: for player 0, scores 0, 3 and -2 show "1P ±0", "1P +3" and "1P -2".
        scoreText[_playerNo].text = ( _playerNo + 1 ) + "P " + ( _num == 0 ? "±" : ( _num > 0 ? "+" : string.Empty ) ) + _num.ToString();
    }

    // 順位の設定
    public void SetPlace( int _playerNo, string _place ) {
        // Index 1 with place "2nd" shows "2P :2nd".
        placeText[_playerNo].text = ( _playerNo + 1 ) + "P :" + _place.ToString();
    }

    // プレイヤーナンバーの表示
    public void ShowPlayerNo( int _playerNo ) {
        // In single play the marker is never shown, and isShowPlayerNo keeps its current value.
        if(GameSaveData.IsSinglePlay()) {
            return;
        }
        // フラグを経ててＵＩを表示する
        isShowPlayerNo = true;
		// Network play builds the texture name from the raw player index; other modes map the
		// index through GameDataParams.GetPlayerRelaTexName.
		if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY)) {
			playerNo.TextureName = "tex_mark_" + _playerNo;
		} else {
			playerNo.TextureName = "tex_mark_" + GameDataParams.GetPlayerRelaTexName(_playerNo);
		}
		playerNo.gameObject.SetActive( true );

        // Update starts tracking once both the flag and this ball are set.
        ballObj = SingletonCustom<PlayerManager>.Instance.GetBall( _playerNo );
    }

    // プレイヤーナンバーを非表示
    public void HidePlayerNo() {
        // フラグを立て非表示
        isShowPlayerNo = false;
        // Clearing the flag stops Update from moving the marker; ballObj is kept.
        playerNo.gameObject.SetActive( false );
    }

    // ポーズが表示
    public void ShowPause() {
        // Created at most once; later pauses reuse the same instance.
        if( pauseManager == null ) {
            // プレハブを作成
            pauseManager = Instantiate( pauseManagerPref, transform.position + pauseManagerPref.transform.position, Quaternion.identity ) as PauseManager;
            pauseManager.transform.parent = transform;
        }

        // スコア表を表示しておいて
        ShowScoreBoard(ScoreBoardManager.ShowLocation.PAUSE, false );

		// The board is opened first so that scoreBoardManager exists. It is then closed for edit,
		// test and challenge play, and for a MyList course with one player, so in those cases the
		// pause screen receives a closed board.
		if (GameSaveData.CheckSelectGameMode (GameSaveData.GameMode.TEST_PLAY) ||
		    GameSaveData.CheckSelectGameMode (GameSaveData.GameMode.EDIT_PLAY) ||
		    GameSaveData.CheckSelectGameMode (GameSaveData.GameMode.CHALLENGE_PLAY) ||
		    ((GameSaveData.CheckPlayCourseKind (GameSaveData.CourseKind.MyList)) && GameSaveData.GetPlayerNum(false) == 1 )
		) {
			scoreBoardManager.Close();
        }

        // The pause manager receives the board reference whether or not it was closed.
        pauseManager.OpenPause( scoreBoardManager );
    }

    // リザルトを表示
    public void ShowResult( bool _final ) {
        // 対戦の場合
        if( !GameSaveData.CheckSelectGameMode( GameSaveData.GameMode.NETWORK_PLAY ) ) {
            // プレハブを作成
            if( resultManager == null ) {
                // Must be created before ShowScoreBoard, whose result placements read anchors from
                // this manager.
                resultManager = Instantiate( resultManagerPref, transform.position + resultManagerPref.transform.position, Quaternion.identity ) as ResultManager;
                resultManager.transform.parent = transform;
            }
            // A hole end gives HOLE_END; a final result gives FIANL_SINGLE in single mode and
            // FIANL_MULTI otherwise.
            resultManager.Open( _final == false ? ResultManager.ResultType.HOLE_END : GameSaveData.IsSingleMode() ? ResultManager.ResultType.FIANL_SINGLE : ResultManager.ResultType.FIANL_MULTI );
            // The board is skipped only for a final result that is multi-player stroke play.
            if( _final == false || GameSaveData.IsSingleMode() || GameSaveData.CheckSelectPlayMode( GameSaveData.PlayMode.STROKE ) == false ) {
                ShowScoreBoard( ScoreBoardManager.ShowLocation.RESULT, _final );
            }
        }
        // 通信対戦の場合
        else {
            if( onlineResultManager == null ) {
                // Network play uses a separate result screen and shows no score board.
                onlineResultManager = Instantiate( onlineResultManagerPref, transform.position + onlineResultManagerPref.transform.position, Quaternion.identity ) as OnlineResultManager;
                onlineResultManager.transform.parent = transform;
            }
            onlineResultManager.Open();
        }
    }

    // リザルトを表示中かのチェック
    public bool IsShowResult() {
        // True once the manager for the current mode has been created; Unity's null check also
        // treats a destroyed object as null.
        if( !GameSaveData.CheckSelectGameMode( GameSaveData.GameMode.NETWORK_PLAY ) ) {
            return resultManager != null;
        } else {
            return onlineResultManager != null;
        }
    }

    // スコア表
    public void ShowScoreBoard( ScoreBoardManager.ShowLocation _showLocation, bool _fianl ) {
        // スコアボードが作られていなかったら
        if( scoreBoardManager == null ) {
            // Unlike the other overlays, the board spawns at this object's position with no prefab
            // offset, because every branch below places it itself.
            scoreBoardManager = Instantiate( scoreBoardManagerPref, transform.position, Quaternion.identity ) as ScoreBoardManager;
            scoreBoardManager.transform.parent = transform;    // 自分達の子供にしておく
        }
        

        // A pause opens the board where it stands.
        if( _showLocation == ScoreBoardManager.ShowLocation.PAUSE )
        {
            scoreBoardManager.Open( GameSaveData.GetSelectHoleNum( false ), GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), _showLocation, _fianl );
        }
        else if( _fianl == false ) {
            // This and the result branches below read anchors from resultManager, so they need
            // ShowResult to have created it.
            scoreBoardManager.transform.position = resultManager.GetScoreBoardAnchor( ResultManager.ResultType.HOLE_END ).position;
            scoreBoardManager.Open( GameSaveData.GetSelectHoleNum( false ), GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), _showLocation, _fianl );
        } else if( GameSaveData.IsSinglePlay() ) {
            // Checks IsSinglePlay, while ShowResult's type choice checks IsSingleMode.
            scoreBoardManager.transform.position = resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_SINGLE ).position;
            scoreBoardManager.Open( GameSaveData.GetSelectHoleNum( false ), GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), _showLocation, _fianl );
        } else if( GameSaveData.GetSelectHoleNum( false ) == GameDataParams.MAX_HOLE_NUM && GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE) ) {
            // Reached when the final result covers all GameDataParams.MAX_HOLE_NUM holes in stroke
            // play. The old board is destroyed and two boards are built under the FIANL_MULTI
            // anchor.
            if( scoreBoardManager != null ) {
                Destroy( scoreBoardManager.gameObject );
            }
            scoreBoardManager = Instantiate( scoreBoardManagerPref, resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI).position, Quaternion.identity
                ) as ScoreBoardManager;
            scoreBoardManager.transform.parent = resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI);
            scoreBoardManagerSub = Instantiate( scoreBoardManagerPref, resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position, Quaternion.identity) as ScoreBoardManager;
            scoreBoardManagerSub.transform.parent = resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI);
            scoreBoardManagerSub.gameObject.name = "scoreBoardManagerSub";
            // Each board shows 9 holes; the second starts 9 holes later and wraps, so if
            // MAX_HOLE_NUM were 18, start 12 would give 3.
            scoreBoardManager.Open( 9, GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), _showLocation, _fianl);
            scoreBoardManagerSub.Open( 9, GameSaveData.GetMemberNum(), ( GameSaveData.GetStartHoleNo() + 9) % GameDataParams.MAX_HOLE_NUM, _showLocation, _fianl, true);
            // Each run of this branch moves the anchor down 44 local units; the boards are then
            // placed at the anchor's y plus and minus 0.55 times the main board's height.
            resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).AddLocalPositionY( -44.0f );
            scoreBoardManager.transform.SetPosition( scoreBoardManager.transform.position.x,
                                                     resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position.y + scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                     resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position.z );
            // The lower board takes its x and its height step from the main board.
            scoreBoardManagerSub.transform.SetPosition( scoreBoardManager.transform.position.x,
                                                     resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position.y - scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                     resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position.z );
        } else {
            // A final result that is neither single play nor the full-course stroke case uses one
            // board at the multi anchor.
            scoreBoardManager.transform.position = resultManager.GetScoreBoardAnchor( ResultManager.ResultType.FIANL_MULTI ).position;
            Debug.Log( "スコア表座標 = " + scoreBoardManager.transform.position );

            scoreBoardManager.Open( GameSaveData.GetSelectHoleNum( false ), GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), _showLocation, _fianl );
        }
    }
    /// <summary>
    /// With a stacked pair this adds both heights and a negative 0.05 of the main height: two
    /// boards of height 100 give 100 + 100 - 5 = 195. A single board gives its own height, and no
    /// board gives 0.
    /// </summary>
    public float GetScoreBoardAreaHeigh() {
        if( scoreBoardManagerSub != null ) {
            return scoreBoardManagerSub.GetBoeadSizeHeigh() + scoreBoardManager.GetBoeadSizeHeigh() + scoreBoardManager.GetBoeadSizeHeigh() * ( 0.5f - DOUBLE_SCORE_BOARD_OFFSET );
        } else if( scoreBoardManager != null ) {
            return scoreBoardManager.GetBoeadSizeHeigh();
        }
        return 0.0f;
    }

    /// <summary>
    /// Toggles whichever boards exist, so it is harmless before any board is created.
    /// </summary>
    public void ShowScoreBoard( bool _show ) {
        if( scoreBoardManager != null ) {
            scoreBoardManager.gameObject.SetActive( _show );
        }
        if( scoreBoardManagerSub != null ) {
            scoreBoardManagerSub.gameObject.SetActive( _show );
        }
    }
    /// <summary>
    /// For a stacked pair _pos is the midpoint, and each board is offset by 0.55 times the main
    /// board's height; _local picks local or world coordinates for either layout.
    /// </summary>
    public void SetScoreBoardPos( Vector3 _pos, bool _local = false ) {
        if( scoreBoardManagerSub != null ) {
            if( _local ) {
                scoreBoardManager.transform.SetLocalPosition( _pos.x,
                                                              _pos.y + scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                              _pos.z );
                scoreBoardManagerSub.transform.SetLocalPosition( _pos.x,
                                                              _pos.y - scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                              _pos.z );
            } else {
                scoreBoardManager.transform.SetPosition( _pos.x,
                                                         _pos.y + scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                         _pos.z );
                scoreBoardManagerSub.transform.SetPosition( _pos.x,
                                                         _pos.y - scoreBoardManager.GetBoeadSizeHeigh() * DOUBLE_SCORE_BOARD_OFFSET,
                                                         _pos.z );
            }
        } else if( scoreBoardManager != null ) {
            if( _local ) {
                scoreBoardManager.transform.SetLocalPosition( _pos.x, _pos.y, _pos.z );
            } else {
                scoreBoardManager.transform.SetPosition( _pos.x, _pos.y, _pos.z );
            }
        }
    }

    //////////////////////////////////////////////////
    // ショットエフェクト関係
    public void PlayShotEffect( ShotEffectManager.ShotType _typ ) {
        // プレハブを作成
        if( shotEffectManager == null ) {
            // Created on the first effect and reused afterwards.
            shotEffectManager = Instantiate( shotEffectManagerPref, transform.position + shotEffectManagerPref.transform.position, Quaternion.identity ) as ShotEffectManager;
            shotEffectManager.transform.parent = transform;
        }
        shotEffectManager.PlayEffect( _typ );
    }

    //////////////////////////////////////////////////
    // ギブアップ演出関係
    public float PlayGiveUpProduction( bool _show ) {
        // プレハブを作成
        if( giveUpProduction == null ) {
            // Created on first use, even when the call only hides it.
            giveUpProduction = Instantiate( giveUpProductionPref, transform.position + giveUpProductionPref.transform.position, Quaternion.identity ) as GiveUpProduction;
            giveUpProduction.transform.parent = transform;
        }
        if( _show ) {
            giveUpProduction.PlayEffect();
        } else {
            giveUpProduction.Hide();
        }
        // Returns the production time for both showing and hiding, so the caller can wait that
        // long.
        return giveUpProduction.GetProductionTime();
    }
    /// <summary>
    /// Returns 0 if the production was never created.
    /// </summary>
    public float GetGiveUpProductionTime() {
        if( giveUpProduction != null ) {
            return giveUpProduction.GetProductionTime();
        }
        return 0.0f;
    }

    //////////////////////////////////////////////////
    // 勝敗演出関係
    public void ShowWinProduction( bool _isHoleEnd ) {
        // 演出生成
        if( winProduction == null ) {
            // Created on first use and reused for hole-end and game-end shows.
            winProduction = Instantiate( winProductionPref, transform.position + winProductionPref.transform.position, Quaternion.identity ) as WinProduction;
            winProduction.transform.parent = transform;
        }
        // ホールエンドは即時で表示
        if( _isHoleEnd ) {
            // 勝ちプレイヤー番号
            int myScore = GameSaveData.GetPlayScore( GameSaveData.GetPlayHoleNo(), 0 );
            // At a hole end, players 0 and 1 are compared on the current hole, and the lower score
            // wins. The array holds ranks: a tie gives [1,1], 3 against 5 gives [1,2], and 5
            // against 3 gives [2,1]. It is sized by member count, but only slots 0 and 1 are
            // written, so any others stay 0.
            int cpuScore = GameSaveData.GetPlayScore( GameSaveData.GetPlayHoleNo(), 1);
            int[] winerPlayerNo = new int[GameSaveData.GetMemberNum()];
            if( myScore == cpuScore ) {
                winerPlayerNo[0] = 1;
                winerPlayerNo[1] = 1;
                Debug.Log( "引き分け" );
            } else if( myScore < cpuScore ) {
                winerPlayerNo[0] = 1;
                winerPlayerNo[1] = 2;
                Debug.Log( "１P勝利" );
            } else {
                winerPlayerNo[0] = 2;
                winerPlayerNo[1] = 1;
                Debug.Log( "２P勝利" );
            }
            // 再生
            winProduction.Play( winerPlayerNo, myScore == cpuScore, _isHoleEnd );
        } else {
            // ゲーム終了時はデータを元に演出を行う
            winProduction.Play( GameSaveData.GetBattleRanking(), GameSaveData.IsDrawBattleRanking(), _isHoleEnd );
        }
    }

    // カメラ操作中マークの表示
    public void ShowCameraOperationMark( bool _flg ) {
        // Shows or hides the mark directly, with no null check.
        cameraOperationMark.SetActive( _flg );
    }
}
