/*
 * Drives a first-run tutorial across the title, area select, mode select, club select and main
 * game scenes, with a caddie and a speech balloon showing one message per step. Progress is kept
 * in two places: PlayerPrefs flags record whether the tutorial was ever started and whether it is
 * running, and stateNo picks the message within the current scene. StartTutorial sets the flags
 * and draws step 0. ClickNextWord advances a step and calls PlayTutorial to redraw; PlayTutorial
 * reads the current scene to choose the text array, anchor and caddie face. ClickNextButton
 * changes scene and resets stateNo. FinishTutorial clears the running flag after the last
 * main-game message.
 */
using UnityEngine;

/// <summary>
/// チュートリアルのマネージャー
/// </summary>
public class TutorialManager : SingletonCustom<TutorialManager>
{ /// <summary>
  /// 定数
  /// </summary>
    public const string ALREADY_PLAYED_TUTORIAL = "ALREADY_PLAYED_TUTORIAL";
    /// <summary>
    /// While this flag is 1, PlayTutorial draws; at 0 it returns at once. HideTutorial leaves the
    /// flag alone, so the tutorial can continue in the next scene.
    /// </summary>
    public const string PLAYING_TUTORIAL = "PLAYING_TUTORIAL";
    /// <summary>
    /// In this class the flag is only read and written through SetReplayTutorial and
    /// IsReplayTutorial.
    /// </summary>
    public const string REPLAY_TUTORIAL = "REPLAY_TUTORIAL";

    /// <summary>
    /// チュートリアルオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject tutorialObject;

    /// <summary>
    /// 吹き出し
    /// </summary>
    [SerializeField]
    private tk2dSlicedSprite wordBalloon;

    /// <summary>
    /// 吹き出し位置
    /// </summary>
    private Vector2 defBalloonPos = new Vector2(-363f, 69.6f);

    /// <summary>
    /// 説明テキスト
    /// </summary>
    [SerializeField]
    private TextMesh wordText;

    /// <summary>
    /// キャディーアンカーオブジェクト
    /// </summary>
    [SerializeField]
    private Transform[] charaAnchor;

    /// <summary>
    /// 次へボタンオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject[] nextButtonObj;

    /// <summary>
    /// メイン画面表示オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject[] mainObj;

    /// <summary>
    /// タッチ
    /// </summary>
    [SerializeField]
    private GameObject colliderObj;

    /// <summary>
    /// 説明テキスト
    /// </summary>
    private string[] titleText =
    {
                         "初めまして！" + System.Environment.NewLine +
                         "「机でGOLF」を遊んで" + System.Environment.NewLine +
                         "くれてありがとう！",

                         "まずは一人用を選んで" + System.Environment.NewLine +  
                         "ください！"
    };

    /// <summary>
    /// Four steps: step 3 is the last, and it shows nextButtonObj[1] with the SP_2 face.
    /// </summary>
    private string[] areaSelectText =
    {
        "ここでは遊ぶエリアを" + System.Environment.NewLine +
        "選びます",

        "エリアはポイントで開放" + System.Environment.NewLine +
        "することができます",

        "気になったエリアから" + System.Environment.NewLine +
        "遊んでみてくださいね！",

        "それでは普通エリアへ" + System.Environment.NewLine +
        "進みましょう！"
    };

    /// <summary>
    /// Two steps: step 0 brings the caddie in, and step 1 is the last and shows nextButtonObj[2].
    /// </summary>
    private string[] modeSelectText =
    {
        "次は、まわるホール数と" + System.Environment.NewLine +
        "開始ホールを選びます",

        "今回は３ホールで" + System.Environment.NewLine +
        "開始ホールは１ホール目" + System.Environment.NewLine +
        "から始めますね"
    };

    /// <summary>
    /// Four steps, with faces NORMAL, NORMAL and SP_0, then SP_2 together with nextButtonObj[3] on
    /// step 3.
    /// </summary>
    private string[] clubSelectText =
    {
        "次は、クラブを選びます" + System.Environment.NewLine +
        "今使えるのは初期クラブ" + System.Environment.NewLine +
        "だけです",

        "クラブはガチャから獲得" + System.Environment.NewLine +
        "できます",

        "様々なクラブがあります" + System.Environment.NewLine +
        "ので自分に合ったクラブ" + System.Environment.NewLine +
        "を見つけてくださいね！",

        "それでは" + System.Environment.NewLine +
        "スタートしましょう！"
    };

    /// <summary>
    /// Nine steps, numbered 0 to 8. No next button is shown in the main scene; tapping past step 8
    /// ends the tutorial.
    /// </summary>
    private string[] mainText =
    {
        "最後に、" + System.Environment.NewLine +
        "ゲーム画面の説明です",

        "まずは画面をタッチして" + System.Environment.NewLine +
        "スライドするとボール" + System.Environment.NewLine +
        "から矢印がでます",

        "矢印の向きと引っ張る" + System.Environment.NewLine +
        "強さで、飛ばす方向と" + System.Environment.NewLine +
        "威力を決めます",

        "ゲージの三角が白い場所" + System.Environment.NewLine +
        "に来たら指を離すと" + System.Environment.NewLine +
        "ボールが飛びます",

        "ボールが机から落ちると" + System.Environment.NewLine +
        "OBとなってしまうので" + System.Environment.NewLine +
        "気をつけてください！",

        "画面を２本指でタッチし" + System.Environment.NewLine +
        "スライドすると全体を" + System.Environment.NewLine +
        "見回すことができます",

        "２本指で指を開いたり" + System.Environment.NewLine +
        "閉じたりすると画面を" + System.Environment.NewLine +
        "拡縮することができます",

        "なお、打数がコースの" + System.Environment.NewLine +
        "パー数x3で自動的に" + System.Environment.NewLine +
        "ギブアップとなります",

        "これで説明は終わりです" + System.Environment.NewLine +
        "さあ、カップイン目指し" + System.Environment.NewLine +
        "て頑張ってくださいね！"
    };

    /// <summary>
    /// 初期化
    /// </summary>
	private void Start () 
	{
        // The view stays hidden until a step is drawn, and the collider stays off until
        // SetActiveCollider turns it on.
        tutorialObject.SetActive(false);
        colliderObj.SetActive(false);
	}

    /// <summary>
    /// チュートリアルを開始する
    /// </summary>
    public void StartTutorial()
    {
        //プレイフラグが立っていなかったら開始
        if (PlayerPrefs.GetInt(ALREADY_PLAYED_TUTORIAL, 0) == 0)
        {
            //プレイフラグとプレイ中フラグを立てる
            PlayerPrefs.SetInt(ALREADY_PLAYED_TUTORIAL, 1);
            // Both flags are saved before the first step is drawn, so ALREADY_PLAYED_TUTORIAL is
            // already 1 even if the app closes partway through.
            PlayerPrefs.SetInt(PLAYING_TUTORIAL, 1);
            PlayerPrefs.Save();

            // Restarts from the first title message.
            stateNo = 0;

            PlayTutorial();
        }
    }

    /// <summary>
    /// 状況
    /// </summary>
    private int stateNo = 0;

    /// <summary>
    /// チュートリアルを進行
    /// </summary>
    public void PlayTutorial()
    {
        // Every redraw passes this gate, so calls made after FinishTutorial draw nothing.
        if (PlayerPrefs.GetInt(PLAYING_TUTORIAL, 0) == 0)
            return;

        tutorialObject.SetActive(true);

        // Every next button and main-game guide object is hidden first; only the ones for the
        // current step are turned back on below.
        for(int i = 0; i < nextButtonObj.Length; ++i)
        {
            nextButtonObj[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mainObj.Length; ++i)
        {
            mainObj[i].SetActive(false);
        }

        //キャディーが女フィロの時は別のキャディーも出るプログラミングされているため
        int caddieNo = GameSaveData.GetCaddieSelectNo();
        // Caddie number 2 is replaced by caddie 0 in every tutorial scene.
        if (caddieNo == 2)
            caddieNo = 0;

        // Each scene branch sets the same balloon size and the X from defBalloonPos, then a
        // scene-specific Y, and indexes its own text array with stateNo.
        if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.TITLE))
        {
            wordBalloon.dimensions = new Vector2(440f, 171f);
            wordBalloon.transform.SetLocalPositionX(defBalloonPos.x);
            wordBalloon.transform.SetLocalPositionY(defBalloonPos.y);
            wordText.text = titleText[stateNo];

            // With two title messages, step 1 is both the last step and the one that shows
            // nextButtonObj[0] with the SP_2 face.
            if (stateNo == 0)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[0].position, CaddieManager.FaceType.NORMAL, 0.95f, false, 0.5f);

            if (stateNo == titleText.Length - 1)
            {
                nextButtonObj[0].gameObject.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[0].position, CaddieManager.FaceType.SP_2, 0.95f, false, 0.5f);
            }
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.AREA_SELECT))
        {
            wordBalloon.dimensions = new Vector2(440f, 171f); 
            wordBalloon.transform.SetLocalPositionX(defBalloonPos.x);
            // Area select uses its own balloon height instead of defBalloonPos.y.
            wordBalloon.transform.SetLocalPositionY(178f);
            wordText.text = areaSelectText[stateNo];

            // Steps 0 to 2 only set the face; step 3 equals Length - 1 and also shows the next
            // button.
            if (stateNo == 0)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[1].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
            else if (stateNo == 1)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[1].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
            else if (stateNo == 2)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[1].position, CaddieManager.FaceType.SP_3, 1f, false, 0.5f);
            else if (stateNo == areaSelectText.Length - 1)
            {
                nextButtonObj[1].gameObject.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[1].position, CaddieManager.FaceType.SP_2, 1f, false, 0.5f);
            }
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.MODE_SELECT))
        {
            wordBalloon.dimensions = new Vector2(440f, 171f);
            wordBalloon.transform.SetLocalPositionX(defBalloonPos.x);
            // Mode select places the balloon higher still, at Y 494.
            wordBalloon.transform.SetLocalPositionY(494f);
            wordText.text = modeSelectText[stateNo];

            if (stateNo == 0)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[2].position, CaddieManager.FaceType.NORMAL, 0.8f, false, 0.5f);
            else if (stateNo == modeSelectText.Length - 1)
            {
                nextButtonObj[2].gameObject.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[2].position, CaddieManager.FaceType.SP_2, 0.8f, false, 0.5f);
            }

                
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.CLUB_SELECT))
        {
            wordBalloon.dimensions = new Vector2(440f, 171f);
            wordBalloon.transform.SetLocalPositionX(defBalloonPos.x);
            wordBalloon.transform.SetLocalPositionY(defBalloonPos.y);
            wordText.text = clubSelectText[stateNo];

            if (stateNo == 0)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[3].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
            else if (stateNo == 1)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[3].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
            else if (stateNo == 2)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[3].position, CaddieManager.FaceType.SP_0, 1f, false, 0.5f);
            else if (stateNo == clubSelectText.Length - 1)
            {
                nextButtonObj[3].gameObject.SetActive(true);
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[3].position, CaddieManager.FaceType.SP_2, 1f, false, 0.5f);
            }

        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.MAIN))
        {
            wordBalloon.dimensions = new Vector2(440f, 171f);
            wordBalloon.transform.SetLocalPositionX(defBalloonPos.x);
            wordBalloon.transform.SetLocalPositionY(defBalloonPos.y);
            wordText.text = mainText[stateNo];

            // Steps 1, 2, 3, 5 and 6 each reveal one guide: mainObj[0] for steps 1 and 2, then
            // mainObj[1], mainObj[2] and mainObj[3]. Because all of them were hidden above, at
            // most one is visible per step.
            if (stateNo == 0)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_2, 1f, false, 0.5f);
            else if (stateNo == 1)
            {
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
                mainObj[0].SetActive(true);
            }
            else if (stateNo == 2)
            {
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_3, 1f, false, 0.5f);
                mainObj[0].SetActive(true);
            }
            else if (stateNo == 3)
            {
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
                mainObj[1].SetActive(true);
            }
            else if (stateNo == 4)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_4, 1f, false, 0.5f);
            else if (stateNo == 5)
            {
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.NORMAL, 1f, false, 0.5f);
                mainObj[2].SetActive(true);
            }
            else if (stateNo == 6)
            {
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_3, 1f, false, 0.5f);
                mainObj[3].SetActive(true);
            }
            
            else if (stateNo == 7)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_3, 1f, false, 0.5f);
            else if (stateNo == mainText.Length - 1)
                SingletonCustom<CaddieManager>.Instance.Show(caddieNo, charaAnchor[4].position, CaddieManager.FaceType.SP_2, 1f, false, 0.5f);

        }
    }

    /// <summary>
    /// 次へを押下
    /// </summary>
    public void ClickNextWord()
    {
        bool isFinish = false;
        // stateNo is advanced before the scene check, so the clamp and finish tests see the new
        // value.
        ++stateNo;

        if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.TITLE))
        {
            // The step is clamped to the last index instead of wrapping. At title step 1, a tap
            // gives 2, which is set back to 1, so the same message and next button are redrawn.
            if (stateNo >= titleText.Length - 1)
                stateNo = titleText.Length - 1;
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.AREA_SELECT))
        {
            if (stateNo >= areaSelectText.Length - 1)
                stateNo = areaSelectText.Length - 1;
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.MODE_SELECT))
        {
            if (stateNo >= modeSelectText.Length - 1)
                stateNo = modeSelectText.Length - 1;
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.CLUB_SELECT))
        {
            if (stateNo >= clubSelectText.Length - 1)
                stateNo = clubSelectText.Length - 1;
        }
        else if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.MAIN))
        {
            // The main scene is not clamped. From step 8, a tap gives 9, which equals
            // mainText.Length, so the tutorial finishes instead of redrawing.
            if (stateNo >= mainText.Length)
            {
                isFinish = true;
            }
        }

        // In a scene that matches none of the checks, PlayTutorial still runs with the incremented
        // value but only toggles the shared objects.
        if (!isFinish)
        {
            PlayTutorial();
        }
        else
        {
            FinishTutorial();
        }
    }

    /// <summary>
    /// 次へのボタン押下
    /// </summary>
    /// <param name="_no"></param>
    public void ClickNextButton(int _no)
    {
        // Each index moves on to the next scene in tutorial order. Other values change no scene
        // but still reset stateNo and play the sound.
        switch (_no)
        {
            case 0:
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT, false, 0f);
                break;
            case 1:
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false, 0f);
                break;
            case 2:
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CLUB_SELECT, LoadingManager.FADE_TYPE.OUT, false, 0f);
                break;
            case 3:
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT, false, 0f);
                // Only the step into the main game hides the tutorial here; the flags stay set so
                // it carries on in that scene.
                HideTutorial();
                break;
        }

        // Each new scene's messages start from their first entry.
        stateNo = 0;

        // The sound plays only when an AudioManager instance exists.
        if (AudioManager.Instance != null)
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, default(float), 1f, 1f);
    }

    /// <summary>
    /// チュートリアルを隠す
    /// </summary>
    public void HideTutorial()
    {
        // Hides the view without touching the PlayerPrefs flags, which is the difference from
        // FinishTutorial.
        tutorialObject.SetActive(false);
        SingletonCustom<CaddieManager>.Instance.Hide(0f, false, 0.5f);
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    public void FinishTutorial()
    {
        tutorialObject.SetActive(false);
        SingletonCustom<CaddieManager>.Instance.Hide(0f, false, 0.5f);

        // Clearing PLAYING_TUTORIAL makes later PlayTutorial calls return at once;
        // ALREADY_PLAYED_TUTORIAL is set again in case SetPlayedTutorial cleared it meanwhile.
        PlayerPrefs.SetInt(PLAYING_TUTORIAL, 0);
        PlayerPrefs.SetInt(ALREADY_PLAYED_TUTORIAL, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// チュートリアル中かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsPlaying()
    {
        // Any stored value other than 1, including the default 0, counts as not playing.
        return PlayerPrefs.GetInt(PLAYING_TUTORIAL, 0) == 1;
    }

    /// <summary>
    /// プレイ済みかどうか
    /// </summary>
    /// <param name="_value"></param>
    public void SetPlayedTutorial(bool _value)
    {
        // Writing 0 lets StartTutorial run again; no Save call is made here.
        PlayerPrefs.SetInt(ALREADY_PLAYED_TUTORIAL, _value ? 1 : 0);
    }

    /// <summary>
    /// プレイ済みかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsPlayedTutorial()
    {
        return PlayerPrefs.GetInt(ALREADY_PLAYED_TUTORIAL, 0) == 1;
    }

    /// <summary>
    /// リプレイするかどうか
    /// </summary>
    /// <param name="_value"></param>
    public void SetReplayTutorial(bool _value)
    {
        // The flag is stored as 1 or 0 without an explicit Save.
        PlayerPrefs.SetInt(REPLAY_TUTORIAL, _value ? 1 : 0);
    }

    /// <summary>
    /// リプレイするかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsReplayTutorial()
    {
        return PlayerPrefs.GetInt(REPLAY_TUTORIAL, 0) == 1;
    }

    /// <summary>
    /// タッチ判定を有効にする
    /// </summary>
    /// <param name="_value"></param>
    public void SetActiveCollider(bool _value)
    {
        // Toggles the touch object that Start turned off.
        colliderObj.SetActive(_value);
    }


}
