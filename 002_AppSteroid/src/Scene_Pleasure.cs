/*
 * Runs the once-a-day mini game scene as a state machine: help, a server time request, play, an
 * ending camera move and the result screen. Closing the help or pressing start requests the time,
 * and accessFlg blocks a second request while one is pending. CallbackTime allows play only when
 * no PlayerPrefs key exists for the returned date, and writes that key when play starts. Play ends
 * when NearPinManager reports the ball stopped or dropped, and the result shows its stop point.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Scene_Pleasure : StateBaseClass
{
    [SerializeField]
    UnityEngine.Camera courseCamera;
    [SerializeField]
    Pleasure_GolfBall golfBall;

    /// <summary>
    /// True while a time request is pending. It blocks start and title clicks and a repeat request
    /// from StateHelp, and only CallbackTime clears it.
    /// </summary>
    bool accessFlg;

    /// <summary>
    /// Set when start or title is pressed; a layer close returns to the title only while it is
    /// false.
    /// </summary>
    bool isStart;

    void OnEnable()
    {
        OpenLayer();
        // Help appears after a 0.5 s delay, and the MAIN_0 BGM is restarted each time the scene is
        // enabled.
        SetState(StateHelpInit, StateHelp, 0.5f);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_0,true,0f,GameDataParams.BGM_VOLUME);

        isStart = false;
    }

    void OnDisable() 
    {
        // Cancels a pending ShowResult so the result cannot appear after the scene is disabled.
        CancelInvoke();
    }

    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        if (!isStart)
        {
            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        }
    }

    private void OpenLayer()
    {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    private void ReturnScene()
    {
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
    }

    public void StateHelpInit()
    {
        SingletonCustom<Pleasure_GUIManager>.Instance.ShowPleasureHelp();
    }

    public void StateHelp()
    {
        // After the help closes, the time is requested only once, and the scene waits in StateWait
        // for CallbackTime.
        if (!SingletonCustom<Pleasure_GUIManager>.Instance.IsShowPleasureHelp())
        {
            if (accessFlg)
            {
                return;
            }
            SingletonCustom<NiftyNetwork>.Instance.CallTime(CallbackTime);
            SetState(StateWait, 0f, false);
            accessFlg = true;
        }
    }

    public void StateWait()
    {

    }

    public void StatePlayInit()
    {
        SingletonCustom<NearPinManager>.Instance.GameStart();
    }

    public void StatePlay()
    {
        // Play ends when NearPinManager reports the ball either stopped or dropped.
        if (SingletonCustom<NearPinManager>.Instance.IsBallStop() || SingletonCustom<NearPinManager>.Instance.IsBallDrop())
        {
            SetState(StateEndProductionInit, StateEndProduction);
        }
    }

    public void StateEndProductionInit()
    {
        //コースカメラが落下を追う演出
        if (!golfBall.IsDrop())
        {
            // If the ball did not drop, the camera moves to 1.5 units above it over 1.5 s and the
            // result follows at 2.5 s, leaving 1 s on the final view. A dropped ball goes straight
            // to the result.
            iTween.MoveTo(courseCamera.gameObject, iTween.Hash("position", new Vector3(
              golfBall.transform.position.x,
              golfBall.transform.position.y + 1.5f,
              golfBall.transform.position.z),
              "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));

            Invoke("ShowResult",2.5f);
        }
        else
        {
            SetState(StateResultInit, StateResult);
        }
    }

    public void StateEndProduction()
    {
    }
    void ShowResult()
    {
        SetState(StateResultInit, StateResult);
    }
    public void StateResultInit()
    {
        SingletonCustom<Pleasure_GUIManager>.Instance.ShowResult(SingletonCustom<NearPinManager>.Instance.GetStopPoint());
    }

    public void StateResult()
    {

    }

    public void ClickStartButton()
    {
        if (!IsActive())
        {
            Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack());
            return;
        }

        if (accessFlg) { return; }
        if (isStart) { return; }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        SingletonCustom<NiftyNetwork>.Instance.CallTime(CallbackTime);
        SingletonCustom<Pleasure_GUIManager>.Instance.ShowAccessDialog();
        // Start sets both flags, so further start and title clicks do nothing; only CallbackTime
        // clears accessFlg.
        SetState(StateWait, 0f, false);
        accessFlg = true;
        isStart = true;
    }


    public void ClickTitleButton()
    {
        if (!IsActive())
        {
            Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack());
            return;
        }

        if (accessFlg) { return; }
        if (isStart) { return; }
        // isStart stops a second title press from repeating the scene change.
        isStart = true;
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void CallbackTime(NiftyNetwork.ReturnData _data)
    {
        // The flag and the access dialog are cleared first, so neither outcome leaves a request
        // pending.
        accessFlg = false;
        SingletonCustom<Pleasure_GUIManager>.Instance.HideAccessDialog();

        // A failed request shows an error dialog whose button returns to the title; play does not
        // start.
        if (_data.result == NiftyNetwork.RESULT.FALSE)
        {
            //ダイアログの表示を被らないようにするためにここに描く
            SingletonCustom<DM>.Instance.OpenDialog(
                 DM.PARAM_LIST.DIALOG_TEXT, "<size=50>通信に失敗しました。</size>" + System.Environment.NewLine + "<size=42>通信環境の良い場所でお試し下さい。</size>" + System.Environment.NewLine,
                 DM.PARAM_LIST.DIALOG_SIZE_W, 700f,
                 DM.PARAM_LIST.DIALOG_SIZE_H, 350f,
                 DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
                 DM.PARAM_LIST.BUTTON_CHAR_SIZE, 7f,
                 DM.PARAM_LIST.CALL_BACK, DM.List(CallBackAccessFailedButton),
                 DM.PARAM_LIST.SHOW_BACK_FADE, true);
            return;
        }

        // Play is allowed only when today's key is unset. The key is written before play starts,
        // so a later request on the same date takes the refusal branch.
        if(CheckDayGame(SingletonCustom<NiftyNetwork>.Instance.GetClock()))
        {
            SetDayGameNum(SingletonCustom<NiftyNetwork>.Instance.GetClock());

            mIntervalTime = 0.5f;
            SetState(StatePlayInit, StatePlay, 0.5f);

            SingletonCustom<Pleasure_GUIManager>.Instance.ClickPleasureHelpButton();
        }
        else
        {
            // The last played date saved by SetDayGameNum. A year of 0 means nothing was saved, so
            // the date line is left out.
            int year = PlayerPrefs.GetInt("DEFINE_MINI_GAME_YEAR", 0);
            int month = PlayerPrefs.GetInt("DEFINE_MINI_GAME_MONTH", 0);
            int day = PlayerPrefs.GetInt("DEFINE_MINI_GAME_DAY", 0);

            string dateText = string.Empty;
            if (year == 0) { dateText = string.Empty; }
            else { dateText = "<size=42>最後に遊んだ日 </size>" + year + "<size=42>年</size>" + month + "<size=42>月</size>" + day + "<size=42>日</size>"; }

            SingletonCustom<DM>.Instance.OpenDialog(
          DM.PARAM_LIST.DIALOG_TEXT, "<size=50>１日１回遊ぶことができます。</size>" + System.Environment.NewLine +
            "<size=50>日付が変更されるまでお待ち  </size>" + System.Environment.NewLine +
            "<size=50>ください。                  </size>" + System.Environment.NewLine +
            System.Environment.NewLine + dateText,
                 DM.PARAM_LIST.DIALOG_SIZE_W, 700f,
                 DM.PARAM_LIST.DIALOG_SIZE_H, 520f,
                 DM.PARAM_LIST.BUTTON_TEXT, DM.List("タイトル"),
                 DM.PARAM_LIST.BUTTON_CHAR_SIZE, 7f,
                 DM.PARAM_LIST.CALL_BACK, DM.List(CallBackAccessFailedButton),
                 DM.PARAM_LIST.SHOW_BACK_FADE, true);
        }
    }

    void SetDayGameNum(System.DateTime dateTime)
    {
        // One key per calendar day, named with the date formatted as yyyy/MM/dd. In .NET the '/'
        // in that format is the culture's date separator, so the key text follows the current
        // culture.
        PlayerPrefs.SetInt("DEFINE_MINI_GAME_" + dateTime.ToString("yyyy/MM/dd"), 1);
        PlayerPrefs.SetInt("DEFINE_MINI_GAME_YEAR", dateTime.Year);
        PlayerPrefs.SetInt("DEFINE_MINI_GAME_MONTH", dateTime.Month);
        PlayerPrefs.SetInt("DEFINE_MINI_GAME_DAY", dateTime.Day);
    }

    bool CheckDayGame(System.DateTime dateTime) 
    {
        bool isUse = true;

        // Any nonzero value under today's key means a game was already played that day.
        int playNum = PlayerPrefs.GetInt("DEFINE_MINI_GAME_" + dateTime.ToString("yyyy/MM/dd"), 0);


        if (playNum != 0)
        {
            isUse = false;
        }
       
        return isUse;
    }

    void CallBackAccessFailedButton()
    {
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
    }

    void DebugCallBack()
    {
        // Takes the same start path as a successful CallbackTime, but without checking the result
        // or today's key.
        SetDayGameNum(SingletonCustom<NiftyNetwork>.Instance.GetClock());

        mIntervalTime = 0.5f;
        SetState(StatePlayInit, StatePlay, 0.5f);

        SingletonCustom<Pleasure_GUIManager>.Instance.ClickPleasureHelpButton();
    }
}
