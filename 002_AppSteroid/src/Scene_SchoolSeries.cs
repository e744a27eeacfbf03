/*
 * Scene that lists other apps as panels, each linking to its store page. OnEnable hides the top
 * banner ad, shows the bottom one, and fades and spins the panels in with a per-panel delay. Four
 * seconds later, Update starts shaking one random panel every 5 to 7.5 seconds. Each click handler
 * ignores input during a scene fade and plays the button sound. It then opens the matching store
 * page after 0.5 s, switching the language parameter to English when English is active. A return
 * button goes back to the title scene.
 */
using UnityEngine;
using System.Collections;
using System;

public class Scene_SchoolSeries : MonoBehaviour
{
	
	/// <summary>
	/// The values index appUrl, so the enum order and the URL array order have to stay the same.
	/// </summary>
	public enum APP_TYPE
	{
		RULER_BATTLE = 0,
		GOLF_ON_DESK,
		TABLETENNIS_ON_DESK,
		CHALK_DASH_DX,
		PLEASE_LENDTOM,
		DROP_ERASER,
		ERASER_PARTY,
		BASE_BALL_ON_DESK,
	}

    [SerializeField, Header("広告パネル")]
    private tk2dSpriteController[] appPanel;
    /// <summary>
    /// Countdown to the next shake. It starts at 0, so the first shake fires on the first frame
    /// after the panels become active, and it is not reset on re-enable.
    /// </summary>
    private float vibrationInterval;
    private int vibrationNo;

    private float VIBRATION_INTERVAL = 5f;

    private bool isApperPanel = false;

    [SerializeField, Header("吹き出し")]
    private GameObject linesObj;

    private string[] appUrl = {
        "market://details?id=jp.co.dravito.lormerio.rulerbattle&hl=jp",             // 定規バトル
        "market://details?id=jp.co.dravito.lormerio.golfondesk&hl=jp",              // ゴルフＴＭ
        "market://details?id=jp.co.dravito.lormerio.tabletennisondesk&hl=jp",       // 卓球ＴＭ
        "market://details?id=com.lormerio.chalkdashdx&hl=jp",                      // チョークダッシュＤＸ
        "market://details?id=jp.co.dravito.lormerio.pleaselendtome&hl=ja",          // かしてよ
        "market://details?id=jp.co.dravito.lormerio.droperaser&hl=ja",              // 消しクラなどんと
        "market://details?id=jp.co.dravito.lormerio.eraserparty&hl=ja",             // 消してぱーてぃ
        "market://details?id=jp.co.dravito.lormerio.baseballondesk&hl=ja"           // 野球ＴＭ        
        
    };

    private string urlString;

    void OnEnable()
    {
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        // パネル浮き出るアニメーション実行
		for (int i = 0; i < appPanel.Length; i++)
        {
	        // Each panel starts at alpha 0 with its Y and Z rotation cleared, then fades and turns
	        // in over 1 s with easeOutBack. The delay grows by 0.1 s per index; for example, panel
	        // 3 starts at 0.25 + 0.3 = 0.55 s.
	        iTween.Stop(appPanel[i].gameObject);
	        appPanel[i].ColorA = 0.0f;
	        appPanel[i].transform.SetEulerAnglesY(0);
	        appPanel[i].transform.SetEulerAnglesZ(0);
	        iTween.ColorTo(appPanel[i].gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, new Color(1f,1f,1f,1f),
				iTween.PARAM_LIST.TIME, 1.0f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.DELAY, (0.25f +(float)0.1f *i)));
	        
	        iTween.RotateFrom(appPanel[i].gameObject, iTween.Hash(iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.Y, appPanel[i].transform.localRotation.y + 180f,
				iTween.PARAM_LIST.TIME, 1.0f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.DELAY, (0.25f +(float)0.1f *i)));
        }

        isApperPanel = false;
        // Update stops a panel's tweens before shaking it, so this 4 s wait lets the entrances
        // finish first. The last entrance ends at 0.25 + 0.1 × index + 1 s, which stays under 4 s
        // for indices up to 27.
        StartCoroutine(_OnApperPanel(4f));
    }

    IEnumerator _LinesObjScaling(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        iTween.ScaleTo(linesObj, iTween.Hash(iTween.PARAM_LIST.IS_LOCAL, true,
                                                iTween.PARAM_LIST.X, 1.1f,
                                                iTween.PARAM_LIST.Y, 1.1f,
                                                iTween.PARAM_LIST.TIME, 1f,
                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine,
                                                iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong));
    }
    IEnumerator _OnApperPanel(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        isApperPanel = true;
    }

    void Update()
    {
        if (isApperPanel)
        {
            if (vibrationInterval <= 0.0f)
            {
                vibrationNo = UnityEngine.Random.Range(0, appPanel.Length);
                // Stopping the tweens and zeroing Z first means each shake starts from an upright
                // panel rather than stacking on an earlier one.
                iTween.Stop(appPanel[vibrationNo].gameObject);
                appPanel[vibrationNo].transform.SetLocalEulerAnglesZ(0);
                iTween.ShakeRotation(appPanel[vibrationNo].gameObject, iTween.Hash(iTween.PARAM_LIST.IS_LOCAL, true,
													iTween.PARAM_LIST.Z, 5f,
                                                    iTween.PARAM_LIST.TIME, 1.0f));
        
                // The next shake comes after a random 5 to 7.5 s, that is, between
                // VIBRATION_INTERVAL and 1.5 times it.
                vibrationInterval = UnityEngine.Random.Range(VIBRATION_INTERVAL, VIBRATION_INTERVAL * 1.5f);
            }
            else
            {
                vibrationInterval -= Time.deltaTime;
            }
        }
    }


    void ClickBaseBallOnDesk()
    {
        // Clicks during a scene fade are ignored; every handler below repeats this guard.
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.BASE_BALL_ON_DESK));
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }
    void ClickRulerBattleBtnc()
    {
    	if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.RULER_BATTLE));
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickGolfOnDeskBtn()
    {
	    if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.GOLF_ON_DESK));
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickTableTennisOnDeskBtn()
    {
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.TABLETENNIS_ON_DESK));

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickChalkDashDxBtn()
    {
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.CHALK_DASH_DX));
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickPleaseLendtomBtn()
    {
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.PLEASE_LENDTOM));

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickDropEraserBtn()
    {
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }

	    StartCoroutine(_OpenURL(APP_TYPE.DROP_ERASER));

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    void ClickEraserPartyBtn()
    {
        if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
	    }
	
	    StartCoroutine(_OpenURL(APP_TYPE.ERASER_PARTY));
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    IEnumerator _OpenURL(APP_TYPE _app)
    {
        // The page opens after a 0.5 s delay; the caller has already started the button sound.
        yield return new WaitForSeconds(0.5f);

        urlString = appUrl[(int)_app];

        if (Define.IsEnglishLanguage()) {
            // The source URLs mix hl=jp and hl=ja, so both are replaced to reach hl=en.
            urlString = urlString.Replace("hl=jp", "hl=en").Replace("hl=ja", "hl=en");
        }

        Application.OpenURL(urlString);
    }

    public void ClickReturnBtn()
    {
    	if (SceneManager.Instance.GetFadeFlg() == true)
	    {
		    return;
		}

	    // Returns to the title scene using the OUT fade type.
	    SceneManager.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
	
	    AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }
}
