/*
 * Shows or hides a quit-confirmation dialog with a randomly picked house ad, and offers buttons to
 * open the ad's URL, cancel, or quit the app. SetHouseAdData must run before the first Show. Each
 * state change draws one random number and uses it to index both the texture array and the URL
 * array, so the two arrays need the same length. A new ad is picked on every change, hiding
 * included.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AppQuitDialog : MonoBehaviour
{

    [SerializeField, Header("ダイアログアンカー")]
    private GameObject dialogAnchor;

    [SerializeField, Header("広告画像")]
    private RawImage adImage;
    private int showAdNo;
    private string showAdUrl;

    private bool isShow = false;
    /// <summary>
    /// Debounce timer: Update counts it down, Show refuses any call while it is above zero, and
    /// each change rearms it to 0.1 s, so two toggles can never land within 0.1 s of each other.
    /// </summary>
    private float pushInterval = 0.1f;

    private Texture[] adTex;
    private string[] adUrl;

    [SerializeField, Header("ボタン")]
    private Button[] btnTex;

    [SerializeField, Header("ボタンテキスト")]
    private Text[] btnText;


    // Update is called once per frame
    void Update () {
        pushInterval -= Time.deltaTime;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Show(false);
            }
    }

    public void Show(bool _show)
    {
        if (pushInterval > 0.0f)
        {
            return;
        }
        
        if (isShow != _show)
        {
            dialogAnchor.SetActive(_show);

            isShow = _show;

            showAdNo = UnityEngine.Random.Range(0, adTex.Length);
            adImage.texture = adTex[showAdNo];
            showAdUrl = adUrl[showAdNo];
            
            pushInterval = 0.1f;
        }
    }
    
    void OnDisable()
    {
        Show(false);
    }

    public void Hide()
    {
        Show(false);
    }

    public void SetHouseAdData(Texture[] _tex, string[] _url)
    {
        adTex = _tex;
        adUrl = _url;
    }

    public void ClickAdBtn()
    {
        Debug.Log("ClickAdBtn");
        Application.OpenURL(showAdUrl);
    }

    public void ClickCancelBtn()
    {
        Debug.Log("ClickCancelBtn");

        Hide();
    }

    public void ClickAppQuitBtn()
    {
        Debug.Log("ClickAppQuitBtn");

        Application.Quit();
    }
}
