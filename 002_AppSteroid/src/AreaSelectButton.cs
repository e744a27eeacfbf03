/*
 * One button on the area select grid. SetData sets the illustration, click callback, lock and New
 * badge, and starts a looping pulse on the badge. SetNew refreshes only the lock and badge. Unlock
 * hides the lock and plays an opening effect for one second. Whether the lock object is active is
 * the only record of the locked state, so IsUnlock reads it straight from the lock object.
 */
using UnityEngine;
using System.Collections;

public class AreaSelectButton : MonoBehaviour {
    // ボタンに押されたときの動作
    public delegate void ButtonCallBack(int _no);

    /// <summary>
    /// イラスト
    /// </summary>
    [Header ("イラスト")]
    [SerializeField] tk2dSprite image;
    
    /// <summary>
    /// フレーム
    /// </summary>
    [Header ("フレーム")]
    [SerializeField] tk2dButtonController frame;

    /// <summary>
    /// エリアの鍵
    /// </summary>
    [Header ("鍵")]
    [SerializeField] GameObject lockObj;
    [Header("New")]
    [SerializeField] GameObject NewObj;

    int buttonNo;

    ButtonCallBack buttonCallBack;

    [SerializeField] ParticleSystem openEffect;

    // ボタン情報の作成
    public void SetData(int _no, ButtonCallBack _buttonCallBack, bool _unlock) {
        openEffect.gameObject.SetActive(false);

        buttonNo = _no;
        string num = _no.ToString("00");

        // Only area numbers below 14 get an illustration; higher numbers keep the sprite the
        // prefab already has.
        if (_no < 14) {
            // イラストの設定
            image.SetSprite("select_area" + num);
        }

        // The handler reads the buttonNo field when it runs, so it always passes the number from
        // the latest SetData call rather than a captured _no.
        frame.AddClickEvent(() => { _buttonCallBack(buttonNo); });

        // 解放処理
        lockObj.SetActive(!_unlock);

        if (_unlock)
        {
            // The key is "AREA_PLAYED" followed by the unpadded number, so area 5 reads
            // "AREA_PLAYED5". A missing key reads as 0, which counts as not yet played and shows
            // the badge.
            if (PlayerPrefs.GetInt("AREA_PLAYED" + _no, 0) == 0)
            {
                NewObj.SetActive(true);
            }
            else {
                NewObj.SetActive(false);
            }
        }
        else {
            NewObj.SetActive(false);
        }

        // Scales the badge toward 0.9 and back in an endless ping-pong loop. This starts even when
        // the badge has just been hidden.
        iTween.ScaleTo(NewObj, iTween.Hash("x", 0.9, "y", 0.9, "time", 0.25f, "islocal", true, "EaseType", iTween.EaseType.linear
                                            , "looptype", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// Applies the same lock and New rules as SetData but leaves the sprite, click handler and
    /// pulse tween alone.
    /// </summary>
    public void SetNew(int _no, bool _unlock)
    {
        lockObj.SetActive(!_unlock);

        if (_unlock)
        {
            if (PlayerPrefs.GetInt("AREA_PLAYED" + _no, 0) == 0)
            {
                NewObj.SetActive(true);
            }
            else
            {
                NewObj.SetActive(false);
            }
        }
        else
        {
            NewObj.SetActive(false);
        } 
    }

    // 解放処理
    public void Unlock()
    {
        lockObj.SetActive(false);
        openEffect.gameObject.SetActive(true);
        openEffect.Play();
        // EffectEnd is started by name; after a one-second wait it hides the effect again.
        StartCoroutine("EffectEnd");
    }

    IEnumerator EffectEnd()
    {
        yield return new WaitForSeconds(1.0f);
        openEffect.gameObject.SetActive(false);
    }

    // 解放されているか
    public bool IsUnlock() {
        return lockObj.activeSelf == false;
    }

    // ボタンの取得
    public tk2dButtonController Button() {
        return frame;
    }
}
