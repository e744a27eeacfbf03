/*
 * Builds and refreshes a scorecard board laid out as a grid, with one column per hole and one row
 * per player. Create grows the frame, backgrounds, masks and lines by a cell size read from
 * boardLineAnchor, then clones the template hole-number, par, player-name, score and total objects
 * once per column and row. Open is the entry point: it records the pause or result location, runs
 * Create the first time, and on later result openings calls UpdateScoreBoard, which adds only the
 * current hole's column and recomputes the totals. All these methods place clones through the
 * shared scratch values CalcManager.mCalcVector3 and mCalcInt, so each loop resets mCalcVector3
 * before using it. Open then scales or scrolls the board, and the getters report sizes multiplied
 * by the object's scale.
 */
using UnityEngine;
using System;

public class ScoreBoardManager : MonoBehaviour {
    // 表示位置
    public enum ShowLocation {
        /// <summary>
        /// Set by Open. Create's score loop stops before the current play hole, and reopening the
        /// board in this state rebuilds nothing.
        /// </summary>
        PAUSE,
        /// <summary>
        /// In this state Create's score loop can include the play hole and further columns, and
        /// each later Open calls UpdateScoreBoard.
        /// </summary>
        RESULT,
    }

    // 全体
    // フレーム
    [SerializeField]
    [Header("フレーム")]
    private tk2dSlicedController frame;
    // フレーム背景
    [SerializeField]
    [Header("フレーム背景")]
    private tk2dSlicedController frameBack;

    // HOLE背景
    [SerializeField]
    [Header("HOLE背景")]
    private tk2dSlicedController holeBack;
    // HOLE背景の追加幅
    private float holeBackDefLength = 0.0f;

    // PAR背景
    [SerializeField]
    [Header("PAR背景")]
    private tk2dSlicedController parBack;
    // PAR背景の追加幅
    private float parBackDefLength = 0.0f;

	// リストのマスク
	[SerializeField]
    [Header("マスク")]
	private tk2dUIMask[] tk2dMask;

	// PAR合計
	[SerializeField]
	[Header("PAR合計")]
	private NumberSpriteManager parTotal;

	// ホール番号
	[SerializeField]
    [Header("ホール番号")]
    private NumberSpriteManager holeNo;
    // 複製
    private NumberSpriteManager holeNoTemp;

    // パー数
    [SerializeField]
    [Header("パー数")]
    private NumberSpriteManager parNum;
    // 複製
    private NumberSpriteManager parNumTemp;

    // 合計パー数のテキスト
    [Header("合計テキスト")]
    [SerializeField]
    private TextMesh totalText;

    // 合計パー数
    [Header("パー数合計テキスト")]
    [SerializeField]
    private NumberSpriteManager totalParNumText;

    // 合計
    private int totalParNum;

    // プレイヤー番号
    [SerializeField]
    [Header("プレイヤー番号")]
    private tk2dSpriteController playerNo;
    // 複製
    private tk2dSpriteController playerNoTemp;

    // プレイヤースコア
    [SerializeField]
    [Header("プレイヤースコア")]
    private NumberSpriteManager score;
    // 複製
    private NumberSpriteManager scoreTemp;

    // プレイヤースコア合計
    [SerializeField]
    [Header("プレイヤースコア合計")]
    private NumberSpriteManager totalScore;
    // 複製
    private NumberSpriteManager[] totalScoreList;

    // Up DOWNテキストアンカー
    [Header("UpDownテキストアンカー")]
    [SerializeField]
    private Transform upDownTextAnchor;

    // Up DOWNテキスト
    [Header("UpDownテキスト")]
    [SerializeField]
    private TextMesh upDownText;
    // 複製
    private TextMesh[] upDownTextList;

    // 波線
    [Header("波線")]
    [SerializeField]
    private tk2dSlicedController waveLine;

    // 縦線
    [Header("縦線")]
    [SerializeField]
    private tk2dSlicedController[] lineVertical;
    // 横線
    [Header("横線")]
    [SerializeField]
    private tk2dSlicedController[] lineHorizontal;
    // 何マス目から始めるか
    [SerializeField]
    [Header("線アンカー")]
    private Transform boardLineAnchor;

    // 横ホール数
    private int addNumHorizontal;
    // 縦プレイヤー数
    private int addNumVertical;

    // 横追加幅
    private float addLengthHorizontal;
    // 縦追加幅
    private float addLengthVertical;

    // マス目の大きさ
    private Vector2 gridSize;
    // スクロールマネージャー
    [SerializeField]
    [Header("スクロール")]
    private ScrollManager scrollManager;

    // スクロールの終点
    [SerializeField]
    [Header("スクロール終点")]
    private Transform scrollEndAnchor;

    // 作ったか
    private bool isCreate;

    // 表示位置
    private ShowLocation showLocation;

    /// <summary>
    /// Number of hole columns shown before scrolling. It is an instance field because Create
    /// overwrites it with half of GameDataParams.MAX_HOLE_NUM for non-scroll boards. It also caps
    /// addLengthHorizontal and the scroll clamp in Open.
    /// </summary>
    private int MAX_SHOW_NUM = 6;
    /// <summary>
    /// Scale given to a per-hole stroke score of 10 or more, so that two digits fit in one cell.
    /// </summary>
    private float SCORE_ADJUST_SCALE = 0.75f;
    /// <summary>
    /// Scale given to stroke totals of 100 or more, and to match totals whose absolute value is 10
    /// or more.
    /// </summary>
    private float SCORE_ADJUST_SCALE_TOTAL = 0.75f;

    /// <summary>
    /// Grows the layout with += and instantiates clones, so it must run only once per board; Open
    /// guards it with isCreate. _holeNum sets the columns, _memberNum the rows, and _startHoleNo is
    /// the zero-based first hole. _final and _sub change the visible width and what the totals
    /// cover. showLocation must already be set, because the score and total loops read it.
    /// </summary>
    public void Create(int _holeNum, int _memberNum, int _startHoleNo, bool _final, bool _sub = false) {
        // Non-scroll boards show half the course at once, and that half also sets the widths and
        // stop conditions below.
        if (!IsShowScrollType(_final)) {
            MAX_SHOW_NUM = GameDataParams.MAX_HOLE_NUM / 2;
        }

        // 追加する幅を求める
        addNumHorizontal = _holeNum;
        // The template already holds one player row, so only the extra players add rows; one
        // member gives 0.
        addNumVertical = _memberNum - 1;

        // The cell size is the anchor's local offset, with y negated because rows go downward. An
        // anchor at (40, -30) gives a 40 x 30 cell.
        gridSize.x = boardLineAnchor.localPosition.x;
        gridSize.y = -boardLineAnchor.localPosition.y;

        // Width is capped at MAX_SHOW_NUM cells, plus 20 when the wave line stays visible. For
        // example, gridSize.x 40 with 9 scrolling holes and MAX_SHOW_NUM 6 gives 40*6+20 = 260; 3
        // holes give 120+0.
        addLengthHorizontal = gridSize.x * (addNumHorizontal < MAX_SHOW_NUM ? addNumHorizontal : MAX_SHOW_NUM) + (addNumHorizontal <= 3 || !IsShowScrollType(_final) ? 0.0f : 20.0f);

        // Vertical growth is not capped; every extra player adds a full row.
        addLengthVertical = gridSize.y * addNumVertical;

        // フレーム背景長する
        frame.DimensionsX += addLengthHorizontal;
        frame.DimensionsY += addLengthVertical;
        // Moves the frame left and up by half of what it grew; frameBack is resized but not moved.
        frame.transform.Translate(-addLengthHorizontal * 0.5f, addLengthVertical * 0.5f, 0.0f);
        frameBack.DimensionsX += addLengthHorizontal;
        frameBack.DimensionsY += addLengthVertical;

        for (int i = 0; i < lineHorizontal.Length; ++i) {
            lineHorizontal[i].DimensionsX += addLengthHorizontal;
        }

        // 右下の線から増やしていきたいので開始位置を記録しておく
        CalcManager.mCalcVector3 = lineHorizontal[lineHorizontal.Length - 1].transform.position;
        // 横線増やす
        for (int i = 0; i < addNumVertical; ++i) {
		    // Each clone goes one cell below the previous one, starting from the last horizontal
		    // line, and is parented like that line.
		    CalcManager.mCalcVector3.y -= gridSize.y;
            (Instantiate(lineHorizontal[lineHorizontal.Length - 1], CalcManager.mCalcVector3, Quaternion.identity) as tk2dSlicedController).transform.parent = lineHorizontal[lineHorizontal.Length - 1].transform.parent;
        }

        for (int i = 0; i < lineVertical.Length; ++i) {
            lineVertical[i].DimensionsY += addLengthVertical * 10.0f;
        }

        // 右下から増やしていくので開始位置を確認
        CalcManager.mCalcVector3 = lineVertical[lineVertical.Length - 1].transform.position;
        // Starts at 1 because the template column already exists; 9 holes add 8 line clones, each
        // one cell further right. Lines are made for every hole, even past the visible width
        // capped by MAX_SHOW_NUM.
        for (int i = 1; i < addNumHorizontal; ++i) {
		    CalcManager.mCalcVector3.x += gridSize.x;
            (Instantiate(lineVertical[lineVertical.Length - 1], CalcManager.mCalcVector3, Quaternion.identity) as tk2dSlicedController).transform.parent = lineVertical[lineVertical.Length - 1].transform.parent;
        }


		// Chained assignment: both backgrounds get the hole background's old width plus the
		// growth, so parBack's own width is overwritten.
		parBack.DimensionsX = holeBack.DimensionsX = holeBack.DimensionsX + addLengthHorizontal;


        // マスクの位置変更
        for (int i = 0; i < tk2dMask.Length; ++i) {
            // Each mask grows with the rows, and its centre moves down by half so the top edge
            // holds its place.
            tk2dMask [i].size.y += addLengthVertical;
            tk2dMask [i].transform.Translate(0.0f, -addLengthVertical * 0.5f, 0.0f);
            // Rebuilds the mask so the new size takes effect.
            tk2dMask [i].Build();
        }

        // マスク移動
        tk2dMask [1].transform.Translate(addLengthHorizontal, 0.0f, 0.0f);

        // 合計テキストの位置を移動
        totalText.transform.Translate(addLengthHorizontal, 0.0f, 0.0f);
        // 合計パー数の位置を移動
        totalParNumText.transform.Translate(addLengthHorizontal, 0.0f, 0.0f);
        // 合計スコアの位置を移動
        totalScore.transform.Translate(addLengthHorizontal, 0.0f, 0.0f);
        // Up Down テキストの位置を移動
        upDownTextAnchor.transform.Translate(addLengthHorizontal, 0.0f, 0.0f);

        // Same condition under which addLengthHorizontal gets no extra 20: three holes or fewer,
        // or a non-scroll board.
        if (addNumHorizontal <= 3 || !IsShowScrollType(_final)) {
            waveLine.gameObject.SetActive(false);
        } else {
            waveLine.DimensionsY += addLengthVertical;
        }

        // 多すぎるならスクロール終点変更
        if (addNumHorizontal > 6) {
            // Moves the scroll end left by the columns past the visible ones. With 9 holes,
            // MAX_SHOW_NUM 6 and gridSize.x 40, it shifts by -120. The threshold is the literal 6,
            // not MAX_SHOW_NUM.
            scrollEndAnchor.Translate(-(gridSize.x * ((addNumHorizontal) - MAX_SHOW_NUM)), 0.0f, 0.0f);
        }

        // プレイヤー名とスコア部分の複製
        if (addNumVertical > 0) {
            // Set only when rows are added; with no extra rows the loop below never runs.
            CalcManager.mCalcVector3 = playerNo.transform.position;
        }
        for (int i = 0; i < addNumVertical; ++i) {
            CalcManager.mCalcVector3.y -= gridSize.y;
            // The field playerNoTemp must hold the new clone before ChangePlayerNoName runs,
            // because that method edits the field rather than its argument.
            playerNoTemp = Instantiate(playerNo, CalcManager.mCalcVector3, Quaternion.identity) as tk2dSpriteController;
            playerNoTemp.transform.parent = playerNo.transform.parent;

            // 名前の用意
            ChangePlayerNoName(i + 1, playerNoTemp);
        }
     
        // ホールの数だけ複製する
        CalcManager.mCalcVector3 = holeNo.transform.position;
        // Hole labels are one-based, so start index 0 shows "1".
        holeNo.SetNumber((_startHoleNo + 1).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
        for (int i = 1; i < addNumHorizontal; ++i) {
            CalcManager.mCalcVector3.x += gridSize.x;
            holeNoTemp = Instantiate(holeNo, CalcManager.mCalcVector3, Quaternion.identity) as NumberSpriteManager;
            holeNoTemp.transform.parent = holeNo.transform.parent;

            // Labels wrap around the course. With MAX_HOLE_NUM holes and a start of
            // MAX_HOLE_NUM-2, the columns read MAX_HOLE_NUM-1, MAX_HOLE_NUM, then 1.
            holeNoTemp.SetNumber(((_startHoleNo + i) % GameDataParams.MAX_HOLE_NUM + 1).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
        }

        // 始めの位置を記録
        CalcManager.mCalcVector3 = parNum.transform.position;
        
        // プレイヤースコアにパー数設定する普通のパー数
        if (GameSaveData.CheckPlayCourseKind (GameSaveData.CourseKind.MyList)) {

			// 取得データ件数
			int tempNumMax = SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count; 

			// 現在対象のIDを取得
			int tempMyListIndex = GameSaveData.GetMyListIdx ();
			// For a my-list course, each hole is a stage in findStageDataList, starting at the
			// current index. Its par is the first '/'-separated field of stageData, and int.Parse
			// throws if that field is not a number.
			NiftyNetwork.StageData tempS = SingletonCustom<NiftyNetwork>.Instance.findStageDataList [tempMyListIndex];
			
			// ステージの中に記入されているパラメータを'/'刻みで配列に追加しtempArrayに格納
			string[] tempScoreArray2 = tempS.stageData.Split('/');
			int tempPar = int.Parse(tempScoreArray2 [0]);
			parNum.SetNumber(tempPar.ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
			totalParNum = tempPar;
			
				for (int i = 1; i < addNumHorizontal; ++i) {
					// Consecutive list entries supply the following holes, wrapping around the
					// list count. For example, with 5 stages and index 3, columns use stages 3, 4,
					// 0 and so on.
					NiftyNetwork.StageData tempS2 = SingletonCustom<NiftyNetwork>.Instance.findStageDataList[(tempMyListIndex + i) % tempNumMax];
					// ステージの中に記入されているパラメータを'/'刻みで配列に追加しtempArrayに格納
					string[] tempScoreArray3 = tempS2.stageData.Split('/');
					int tempPar2 = int.Parse(tempScoreArray3 [0]);

					CalcManager.mCalcVector3.x += gridSize.x;
					parNumTemp = Instantiate (parNum, CalcManager.mCalcVector3, Quaternion.identity) as NumberSpriteManager;
					parNumTemp.transform.parent = parNum.transform.parent;

					parNumTemp.SetNumber (tempPar2.ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
					totalParNum += tempPar2;
				}

				// Score→parの数
				if (_sub) {
					// totalPar設定
					for (int i = addNumHorizontal; i < GameDataParams.MAX_HOLE_NUM; ++i) {
						// When _sub is set, the pars of the holes not shown are added on top of
						// the sum above, so the total covers the whole course.
						int tempPar3 = int.Parse (SingletonCustom<NiftyNetwork>.Instance.findStageDataList [(tempMyListIndex + i + tempNumMax) % tempNumMax].stageData.Split ('/') [0]);
						totalParNum += tempPar3;
					}
				}

        } else {
            // 始めのホールのパー数
            parNum.SetNumber(GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(),_startHoleNo).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
            // The running total starts from the first hole's par, and every cloned column adds its
            // own par.
            totalParNum = GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(),_startHoleNo);
            // ホールのパー数表示する
            for (int i = 1; i < addNumHorizontal; ++i) {
                CalcManager.mCalcVector3.x += gridSize.x;
                parNumTemp = Instantiate(parNum, CalcManager.mCalcVector3, Quaternion.identity) as NumberSpriteManager;
                parNumTemp.transform.parent = parNum.transform.parent;
                
                // Hole indices wrap modulo MAX_HOLE_NUM, matching the labels above.
                parNumTemp.SetNumber(GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(),(_startHoleNo + i) % GameDataParams.MAX_HOLE_NUM).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                totalParNum += GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(),(_startHoleNo + i) % GameDataParams.MAX_HOLE_NUM);
            }
            
            // 総ホール数のパー数
            if (_sub) {
                for (int i = addNumHorizontal; i < GameDataParams.MAX_HOLE_NUM; ++i) {
                    // As in the my-list branch, _sub adds the par of each hole not shown.
                    totalParNum += GameDataParams.GetHoleParNum(GameSaveData.GetSelectAreaNo(),(_startHoleNo + i + GameDataParams.MAX_HOLE_NUM) % GameDataParams.MAX_HOLE_NUM);
                }
            }
        }

            // スコア合計パー数
            totalParNumText.SetNumber(totalParNum.ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);

        // Grows the scroll effect area with the board so the draggable region matches the new
        // size.
        scrollManager.mEffectAreaSize.x += addLengthHorizontal;
        scrollManager.mEffectAreaSize.y += addLengthVertical;

        // 始めの位置を記録
        CalcManager.mCalcVector3 = score.transform.position;
        // One score column per hole, walking from _startHoleNo and wrapping modulo MAX_HOLE_NUM.
        // The loop stops at one of the conditions below, or at the latest after returning to the
        // start.
        for (int i = _startHoleNo; ; )  {
            // pauseならはじめのホールから
            if (showLocation == ShowLocation.PAUSE && i == GameSaveData.GetPlayHoleNo()) {
                // Pause shows only the holes already finished; if the play hole is the start hole,
                // no score cells are made.
                break;
            }

            // resultなら終わる条件増やす
            // マッチ
            if (showLocation == ShowLocation.RESULT && i != _startHoleNo
                    && ((!GameSaveData.IsSinglePlay() && _final && GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH) && i == ((GameSaveData.GetEndHoleNo() + 1) % GameDataParams.MAX_HOLE_NUM))
                        // もし最終ホールならプレイホールの次まで、そうつけ送るないならプレイしたホールの次まで
                        || (!_final || !GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH)) && (IsShowScrollType(_final) && (i == ((GameSaveData.GetPlayHoleNo() + 1) % GameDataParams.MAX_HOLE_NUM)))
                        || (!IsShowScrollType(_final) && (i == (_startHoleNo + GameDataParams.MAX_HOLE_NUM / 2) % GameDataParams.MAX_HOLE_NUM)))) {
                // In result mode, never on the first column, the loop stops after the end hole for
                // a final multiplayer match. Otherwise, on scroll boards that are not a final
                // match, it stops after the current play hole. On non-scroll boards it stops after
                // half the course from the start.
                break;
            }

            for (int j = 0; j < _memberNum; ++j) {
                    if (i == _startHoleNo && j == 0) {
                        // The first cell reuses the template score object; every other cell is a
                        // clone placed j rows below the column's top.
                        scoreTemp = score;
                    } else {
                        scoreTemp = Instantiate(score, CalcManager.mCalcVector3 - new Vector3(0.0f, gridSize.y * j, 0.0f), Quaternion.identity) as NumberSpriteManager;
                        scoreTemp.transform.parent = score.transform.parent;
                    }

                if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                    CalcManager.mCalcInt = GameSaveData.GetPlayScore(i, j);
                    // Stroke mode shows the signed per-hole score from
                    // GameDataParams.GetScoreSigned.
                    scoreTemp.SetNumber(GameDataParams.GetScoreSigned(CalcManager.mCalcInt), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                    // 数字重なるので調整必要
                    if (CalcManager.mCalcInt >= 10) {
                        scoreTemp.SetWidthScale(SCORE_ADJUST_SCALE);
                        scoreTemp.SetHeightScale(SCORE_ADJUST_SCALE);
                    }
                } else {
                    // Match mode works out the hole's 1-based place in the round, counted from
                    // GameSaveData.GetStartHoleNo(). With 18 holes, start 16 and i = 1: (1 + 2) %
                    // 18 + 1 = 4. tempNow is the same place for the current play hole.
                    CalcManager.mCalcInt = ((i + (GameDataParams.MAX_HOLE_NUM - GameSaveData.GetStartHoleNo())) % GameDataParams.MAX_HOLE_NUM + 1);
                    int tempNow = (GameSaveData.GetPlayHoleNo() + (GameDataParams.MAX_HOLE_NUM - GameSaveData.GetStartHoleNo())) % GameDataParams.MAX_HOLE_NUM + 1;
                    // On a final board, holes after the current one show "s" rotated -45 degrees.
                    // Otherwise a result of 0 shows "h", 1 shows "c" and any other value shows
                    // "e".
                    if (_final && CalcManager.mCalcInt > tempNow) {
                        scoreTemp.SetNumber("s", -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                        scoreTemp.transform.SetEulerAnglesZ(-45.0f);
                    } else {
                        CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(j, i);
                        scoreTemp.SetNumber(CalcManager.mCalcInt == 0 ? "h" : (CalcManager.mCalcInt == 1 ? "c" : "e"), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                    }
                }
            }

            // Moves one column right, then advances the hole with wraparound.
            CalcManager.mCalcVector3.x += gridSize.x;
            i = (i + 1) % GameDataParams.MAX_HOLE_NUM;
            // 最初の数に戻ると終わる
            if (i == _startHoleNo) {
                break;
            }
        }

        // One total per player; row 0 reuses the template, and the other rows are clones one cell
        // lower each.
        totalScoreList = new NumberSpriteManager[_memberNum];

        if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH)) {
            // In match mode the total moves 25 left, and upDownTextList is allocated only here.
            // Every later use of it sits behind a match-mode check.
            totalScore.transform.SetLocalPositionX (totalScore.transform.localPosition.x - 25);
            upDownTextList = new TextMesh[_memberNum];
        }

        for (int i = 0; i < _memberNum; ++i) {
            if (i == 0) {
                totalScoreList[i] = totalScore;
                if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH)) {
                    upDownTextList[i] = upDownText;
                }
            } else {
                CalcManager.mCalcVector3 = totalScore.transform.position;
                totalScoreList[i] = Instantiate(totalScore, CalcManager.mCalcVector3 - new Vector3(0.0f, gridSize.y * i, 0.0f), Quaternion.identity) as NumberSpriteManager;
                totalScoreList[i].transform.parent = totalScore.transform.parent;

                if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH)) {
                    CalcManager.mCalcVector3 = upDownText.transform.position;
                    upDownTextList[i] = Instantiate(upDownText, CalcManager.mCalcVector3 - new Vector3(0.0f, gridSize.y * i, 0.0f), Quaternion.identity) as TextMesh;
                    upDownTextList[i].transform.parent = upDownText.transform.parent;
                }
            }

            // pauseでホール０なら計算しない
            if (GameSaveData.GetPlayHoleNo() != _startHoleNo || showLocation != ShowLocation.PAUSE) {

                // スコア合計の計算
                if (showLocation == ShowLocation.RESULT) {
                    // A non-scroll result with the full course selected sums the whole course when
                    // _sub is set, or else the half starting at _startHoleNo. Other results sum
                    // from the start to the current play hole.
                    if (!IsShowScrollType(_final)
                        && GameSaveData.GetSelectHoleNum(false) == GameDataParams.MAX_HOLE_NUM) {
                        // 全ホールのスコア
                        if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                            if (_sub) {
                                // 18この場合
                                CalcManager.mCalcInt = GameSaveData.GetPlayScoreTotal(0, GameDataParams.MAX_HOLE_NUM - 1, i);
                            } else {
                                CalcManager.mCalcInt = GameSaveData.GetPlayScoreTotal(_startHoleNo, (_startHoleNo + (GameDataParams.MAX_HOLE_NUM / 2)) % GameDataParams.MAX_HOLE_NUM, i);
                            }
                        } else {
                            if (_sub) {
                                    CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(_memberNum, 0, GameDataParams.MAX_HOLE_NUM - 1)[i];
                                } else {
                                    CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(_memberNum, _startHoleNo, (_startHoleNo + (GameDataParams.MAX_HOLE_NUM / 2)) % GameDataParams.MAX_HOLE_NUM)[i];
                            }
                        }
                    } else {
                        if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                            CalcManager.mCalcInt = GameSaveData.GetPlayScoreTotal(_startHoleNo, GameSaveData.GetPlayHoleNo(), i);
                        } else {
                            // matchの場合
                            CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(_memberNum, _startHoleNo, GameSaveData.GetPlayHoleNo())[i];
                        }
                    }    
                } else {
                    if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                        // Pause sums up to the hole before the current one, with -1 wrapped to
                        // MAX_HOLE_NUM-1, because the current hole is unfinished.
                        CalcManager.mCalcInt = GameSaveData.GetPlayScoreTotal(_startHoleNo, GameSaveData.GetPlayHoleNo() - 1 >= 0 ? GameSaveData.GetPlayHoleNo() - 1 : GameDataParams.MAX_HOLE_NUM - 1, i);
                    } else {
                        // マッチの場合
                        CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(_memberNum, _startHoleNo, GameSaveData.GetPlayHoleNo() - 1 >= 0 ? GameSaveData.GetPlayHoleNo() - 1 : GameDataParams.MAX_HOLE_NUM - 1)[i];
                    }
                }

                if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                    totalScoreList[i].SetNumber(GameDataParams.GetScoreSigned(CalcManager.mCalcInt), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                    // 数字重なるので調整必要
                    if (CalcManager.mCalcInt >= 100) {
                        totalScoreList[i].SetWidthScale(SCORE_ADJUST_SCALE_TOTAL);
                        totalScoreList[i].SetHeightScale(SCORE_ADJUST_SCALE_TOTAL);
                    }
                } else {
                    // Match totals show only the absolute value, and only when it is nonzero; the
                    // sign goes into the Up/Down text. In Create a zero total leaves the template
                    // number untouched, while UpdateScoreBoard hides it.
                    if (CalcManager.mCalcInt != 0) {
                        totalScoreList[i].SetNumber(Mathf.Abs(CalcManager.mCalcInt).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                        if (Mathf.Abs(CalcManager.mCalcInt) >= 10) {
                            totalScoreList[i].SetWidthScale(SCORE_ADJUST_SCALE_TOTAL);
                            totalScoreList[i].SetHeightScale(SCORE_ADJUST_SCALE_TOTAL);
                        }
                    } 

                    if (CalcManager.mCalcInt == 0) {
                        // 記号表示
                        upDownTextList [i].text = ("Even");

    
                        // "Even" is enlarged to 1.5 and moved to local x -21. Any other result
                        // resets x to 0 and scale to 1, with "Down" (negative totals, since zero
                        // was handled) narrowed to 0.75.
                        upDownTextList [i].transform.SetLocalPositionX (-21);
                        upDownTextList [i].transform.SetLocalScaleX (1.5f);
                        upDownTextList [i].transform.SetLocalScaleY (1.5f);
                     } else {
                        // 記号表示
                        upDownTextList [i].text = CalcManager.mCalcInt < 1 ? "Down" : "Up";

                        upDownTextList [i].transform.SetLocalPositionX (0);
                        upDownTextList [i].transform.SetLocalScaleX (CalcManager.mCalcInt >= 0 ? 1.0f : 0.75f);
                        upDownTextList [i].transform.SetLocalScaleY (1.0f);

                     }
                }
            }
        }

        // Marks the board as built, so later Opens skip Create.
        isCreate = true;
    }

    /// <summary>
    /// Sets showLocation before Create or UpdateScoreBoard, because both depend on it. Then it
    /// shows the board and sets its scale, scroll position and scroll lock.
    /// </summary>
    public void Open(int _holeNum, int _memberNum, int _startHoleNo, ShowLocation _showLocation, bool _final, bool _sub = false) {
        showLocation = _showLocation;

        if (!isCreate) {
            Create(_holeNum, _memberNum, _startHoleNo, _final, _sub);
        } else if (showLocation == ShowLocation.RESULT) {
            // Later result openings add only the current hole's column and totals. Later pause
            // openings keep the existing cells.
            UpdateScoreBoard(_memberNum, _startHoleNo);
        }

        // The flag is true only when the board is shown in pause.
        scrollManager.gsIsUnTimeScale = showLocation == ShowLocation.PAUSE;

        gameObject.SetActive(true);

        // Boards of 9 holes or more either shrink or pre-scroll.
        if (_holeNum >= 9) {
            if (!IsShowScrollType(_final)) {
                // A non-scroll board shrinks to 0.78 along with its scroll area. The size getters
                // below multiply by this scale.
                transform.SetLocalScaleX(0.78f);
                    transform.SetLocalScaleY(0.78f);
                scrollManager.mEffectAreaSize.x *= 0.78f;
                scrollManager.mEffectAreaSize.y *= 0.78f;
            } else if (!_final) {
                // プレイ中でスクロール合計なら中心位置にもってく
                float tempScroll = (GameSaveData.GetPlayHoleNo() + GameDataParams.MAX_HOLE_NUM - _startHoleNo) % GameDataParams.MAX_HOLE_NUM;
                if (tempScroll > 2.5f) {
                    tempScroll -= 2.5f;
                    if (tempScroll < 0) {
                        tempScroll += GameDataParams.MAX_HOLE_NUM;
                    }
                    if (tempScroll > _holeNum - MAX_SHOW_NUM) {
                        tempScroll = _holeNum - MAX_SHOW_NUM;
                    }
                    scrollManager.SetPosX(-tempScroll * gridSize.x);
                }
            }
        }

        // スコアリーザルトでスクロールタイプでスクロールしないタイプのスコアボード
        if (!IsShowScrollType(_final) || _holeNum <= 3) {
            // Non-scroll boards and boards of three holes or fewer cannot be dragged.
            scrollManager.SetDisableFlg(true);
        }
    }

    public void Close () {
        // Only hides the board; the clones and isCreate stay, so the next Open reuses them.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Depends on Create having run, since it uses gridSize, the template positions and
    /// totalScoreList. It adds one score column for the current play hole and then rewrites every
    /// player's total.
    /// </summary>
    private void UpdateScoreBoard(int _memberNum, int _startHoleNo) {
        Debug.Log("UpdateScoreBoard");
      
        CalcManager.mCalcVector3 = score.transform.position;
        // Moves x one cell per hole from the start until it reaches the play hole; the modulo
        // keeps this within MAX_HOLE_NUM steps.
        for (int i = _startHoleNo; ; )  {
            if (i == GameSaveData.GetPlayHoleNo()) {
                break;
            }

            CalcManager.mCalcVector3.x += gridSize.x;
            i = (i + 1) % GameDataParams.MAX_HOLE_NUM;
        }
        for (int i = 0; i < _memberNum; ++i) {
            // Every cell here is a new clone, even row 0; the template stays in the first column.
            scoreTemp = Instantiate(score, CalcManager.mCalcVector3 - new Vector3(0.0f, gridSize.y * i, 0.0f), Quaternion.identity) as NumberSpriteManager;
            scoreTemp.transform.parent = score.transform.parent;

            if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                CalcManager.mCalcInt = GameSaveData.GetPlayScore(GameSaveData.GetPlayHoleNo(), i);
                scoreTemp.SetNumber(GameDataParams.GetScoreSigned(CalcManager.mCalcInt), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                // 数字重なるので調整必要
                if (CalcManager.mCalcInt >= 10) {
                    scoreTemp.SetWidthScale(SCORE_ADJUST_SCALE);
                    scoreTemp.SetHeightScale(SCORE_ADJUST_SCALE);
                }
            } else {
                // The match result shows the same "h"/"c"/"e" mapping as in Create, with the
                // player index first.
                CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(i, GameSaveData.GetPlayHoleNo());
                scoreTemp.SetNumber(CalcManager.mCalcInt == 0 ? "h" : (CalcManager.mCalcInt == 1 ? "c" : "e"), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
            }
        }

        // Totals always run from the start to the current play hole, matching the non-sub branch
        // of Create.
        for (int i = 0; i < _memberNum; ++i) {
            // スコア合計の計算
            if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
                CalcManager.mCalcInt = GameSaveData.GetPlayScoreTotal(_startHoleNo, GameSaveData.GetPlayHoleNo(), i);
                totalScoreList[i].SetNumber(GameDataParams.GetScoreSigned(CalcManager.mCalcInt), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                // 数字重なるので調整必要
                if (CalcManager.mCalcInt >= 100) {
                    totalScoreList[i].SetWidthScale(SCORE_ADJUST_SCALE_TOTAL);
                    totalScoreList[i].SetHeightScale(SCORE_ADJUST_SCALE_TOTAL);
                }
            } else {
                // matchの場合
                CalcManager.mCalcInt = GameSaveData.GetMatchPlayResult(_memberNum, _startHoleNo, GameSaveData.GetPlayHoleNo())[i];
                if (CalcManager.mCalcInt != 0) {
                    // Unlike Create, a zero total hides the number and a nonzero one shows it
                    // again, so values can change between openings.
                    totalScoreList[i].gameObject.SetActive(true);
                    totalScoreList[i].SetNumber(Mathf.Abs(CalcManager.mCalcInt).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
                    if (Mathf.Abs(CalcManager.mCalcInt) >= 10) {
                        totalScoreList[i].SetWidthScale(SCORE_ADJUST_SCALE_TOTAL);
                        totalScoreList[i].SetHeightScale(SCORE_ADJUST_SCALE_TOTAL);
                    }
                } else {
                    totalScoreList[i].gameObject.SetActive(false);
                }

                if (CalcManager.mCalcInt == 0) {
                    // 記号表示
                    upDownTextList [i].text = "Even";

                    upDownTextList [i].transform.SetLocalPositionX (-21);
                    upDownTextList [i].transform.SetLocalScaleX (1.5f);
                    upDownTextList [i].transform.SetLocalScaleY (1.5f);
                } else {
                    // 記号表示
                    upDownTextList [i].text = CalcManager.mCalcInt < 1 ? "Down" : "Up";

                    upDownTextList [i].transform.SetLocalPositionX (0);
                    upDownTextList [i].transform.SetLocalScaleX (CalcManager.mCalcInt >= 0 ? 1.0f : 0.75f);
                    upDownTextList [i].transform.SetLocalScaleY (1.0f);
                }
            }
        }
    }

    /// <summary>
    /// i is the row index, 1 for the second row. Human rows replace every "0" in the texture name
    /// with i. If CPUs number MAX_PLAYER_NUM-1, row 1 gets "text_name_cpu_1_2". In a mixed game
    /// with 2 players and 2 CPUs, row 2 gets "text_name_cpu_2_2".
    /// </summary>
    private void ChangePlayerNoName(int i, tk2dSpriteController _name) {
        // プレイヤー
        if (i < GameSaveData.GetPlayerNum(false)) {
            playerNoTemp.TextureName = playerNoTemp.TextureName.Replace("0", i.ToString());
        // CPU多いとき
        } else if (GameSaveData.GetCpuNum() == GameDataParams.MAX_PLAYER_NUM - 1) {
            playerNoTemp.TextureName = "text_name_cpu_" + i + "_" + (i + 1);
        // プレイヤーとCPUが混ざっているとき
        } else {
            playerNoTemp.TextureName = "text_name_cpu_" + i + "_" +  (GameSaveData.GetCpuNum() - GameSaveData.GetPlayerNum(false) + i);
        }
    }

	/// <summary>
	/// Only a final board in multiplayer non-match play is the non-scroll type; every other board
	/// is.
	/// </summary>
	private bool IsShowScrollType(bool _final)
	{
		return !_final || GameSaveData.IsSinglePlay() || GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH);
	}

    // 枠のサイズ
    public float GetBoeadSizeWidth () {
        // Returns the frame width without the object's scale, whereas the height getter below
        // applies localScale.y.
        return frame.DimensionsX;
    }

    // 枠のサイズ
    public float GetBoeadSizeHeigh() {
        return frame.DimensionsY * base.transform.localScale.y;
    }

    // 枠の追加分のサイズ　scale調整込みの
    public float GetAddLengthHorizontal () {
		// Scales the added width by the board's scale; 260 added at the 0.78 scale from Open gives
		// 202.8.
		return addLengthHorizontal * base.transform.localScale.x;
    }

    public float GetAddLengthVertical() {
		// Same for the added height, using localScale.y.
		return addLengthVertical * base.transform.localScale.y;
    }
}
