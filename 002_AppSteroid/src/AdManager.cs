/*
 * Manages every ad network used by the game from one persistent singleton: iMobile banners,
 * interstitials, full-screen ads, text pop-ups and two native-ad slots, plus rewarded video from
 * maio, AppLovin, Tapjoy and Unity Ads, and Bead. Awake copies the per-platform IDs and records
 * network reachability, and Start registers and starts each SDK and then sets isAdInit. Every
 * public Show or Play method first checks IsAdActive, so nothing happens before Start has finished
 * or when the device was offline at launch. Rewarded videos from all networks end in
 * CompleteVideoAd, which stores a cooldown time in PlayerPrefs and fires the pending callback
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using TapjoyUnity;

/// <summary>
/// Scene component meant to exist once, reached through Instance. SDK callbacks arrive either as C#
/// events (Tapjoy, Unity Ads) or as methods called by name on this object's GameObject (iMobile,
/// maio, AppLovin), so the object's name passed in Start must stay stable.
/// </summary>
public class AdManager : MonoBehaviour {
  public const int POINT_VIDEO_AD = 100; //!< 動画視聴広告の報酬ポイント

  /// <summary>
  /// Set by the first AdManager to run Awake; later copies destroy their own GameObject and leave
  /// this untouched.
  /// </summary>
  private static AdManager instance = null;
  private bool isAdInit;               //!< 広告準備初期化

  private string IM_MEDIA_ID;                   //!< iMobileのアプリ管理メディアID
  private string IM_INTERSTITIAL_ID_0;          //!< iMobileのインタースティシャル広告ID(記事広告用)
  private string IM_INTERSTITIAL_ID_1;          //!< iMobileのインタースティシャル広告ID(クレジット踏み倒し用)
  private string IM_FULLSCREEN_ID_0;            //!< iMobileのフルスクリーン広告ID(記事広告用)
  private string IM_FULLSCREEN_ID_1;            //!< iMobileのフルスクリーン広告ID(クレジット踏み倒し用)
  private string IM_BANNER_TOP_ID;              //!< iMobileのバナー広告ID(上部)
  private string IM_BANNER_BOTTOM_ID;           //!< iMobileのバナー広告ID(下部)
  private int IM_BANNER_POS_H_TOP;              //!< バナー広告表示位置(上部：横)
  private int IM_BANNER_POS_H_BOTTOM;           //!< バナー広告表示位置(下部：横)
  private string IM_TEXTPOPUP_ID;               //!< iMobileのテキストポップアップ広告ID
  private string IM_NATIVE_ID_0;                //!< iMobileのネイティブ広告ID
  private string IM_NATIVE_ID_1;                //!< iMobileのネイティブ広告ID
  public string IM_MEDIA_ID_ANDROID;                   //!< iMobileのアプリ管理メディアID
  public string IM_INTERSTITIAL_ID_0_ANDROID;          //!< iMobileのインタースティシャル広告ID(記事広告用)
  public string IM_INTERSTITIAL_ID_1_ANDROID;          //!< iMobileのインタースティシャル広告ID(クレジット踏み倒し用)
  public string IM_FULLSCREEN_ID_0_ANDROID;            //!< iMobileのフルスクリーン広告ID(記事広告用)
  public string IM_FULLSCREEN_ID_1_ANDROID;            //!< iMobileのフルスクリーン広告ID(クレジット踏み倒し用)
  public string IM_BANNER_TOP_ID_ANDROID;              //!< iMobileのバナー広告ID(上部)
  public string IM_BANNER_BOTTOM_ID_ANDROID;           //!< iMobileのバナー広告ID(下部)
  public int IM_BANNER_POS_H_TOP_ANDROID;              //!< バナー広告表示位置(上部：横)
  public int IM_BANNER_POS_H_BOTTOM_ANDROID;           //!< バナー広告表示位置(下部：横)
  public string IM_TEXTPOPUP_ID_ANDROID;               //!< iMobileのテキストポップアップ広告ID
  public string IM_NATIVE_ID_0_ANDROID;                //!< iMobileのネイティブ広告ID
  public string IM_NATIVE_ID_1_ANDROID;                //!< iMobileのネイティブ広告ID
  public string IM_MEDIA_ID_iOS;                       //!< iMobileのアプリ管理メディアID
  public string IM_INTERSTITIAL_ID_0_iOS;              //!< iMobileのインタースティシャル広告ID(記事広告用)
  public string IM_INTERSTITIAL_ID_1_iOS;              //!< iMobileのインタースティシャル広告ID(クレジット踏み倒し用)
  public string IM_FULLSCREEN_ID_0_iOS;                //!< iMobileのフルスクリーン広告ID(記事広告用)
  public string IM_FULLSCREEN_ID_1_iOS;                //!< iMobileのフルスクリーン広告ID(クレジット踏み倒し用)
  public string IM_BANNER_TOP_ID_iOS;                  //!< iMobileのバナー広告ID(上部)
  public string IM_BANNER_BOTTOM_ID_iOS;               //!< iMobileのバナー広告ID(下部)
  public int IM_BANNER_POS_H_TOP_iOS;                  //!< バナー広告表示位置(上部：横)
  public int IM_BANNER_POS_H_BOTTOM_iOS;               //!< バナー広告表示位置(下部：横)
  public string IM_TEXTPOPUP_ID_iOS;                   //!< iMobileのテキストポップアップ広告ID
  public string IM_NATIVE_ID_0_iOS;                    //!< iMobileのネイティブ広告ID
  public string IM_NATIVE_ID_1_iOS;                    //!< iMobileのネイティブ広告ID
  public string IM_PUBLISHER_ID = "YOUR_IMOBILE_PUBLISHER_ID"; //!< iMobileのパブリッシャーID
  private bool imShowBanner;    //!< iMobileのバナー広告表示
  /// <summary>
  /// View handles returned by the iMobile show call when a banner is first created; setVisibility
  /// needs them to hide or reshow that same banner later.
  /// </summary>
  private int imBannerViewIdTop = 1;   //!< iMobileのバナー広告表示ID(上部)
  private int imBannerViewIdBottom = 1;//!< iMobileのバナー広告表示ID(下部)
  /// <summary>
  /// Read by ShowInterstitial and ShowFullScreen and set to true only in ShowiMobileTextPopUp;
  /// nothing here sets it back to false, so after the first text pop-up both methods go straight to
  /// the real ad.
  /// </summary>
  private bool isShowTextPopUp; //!< iMobileのテキストポップアップ広告表示状況(無制限広告以外なら通常の広告表示をせずテキストポップアップだけ表示するため
  /// <summary>
  /// Indexed by IM_BANNER_POS_H_TOP and IM_BANNER_POS_H_BOTTOM, so those Inspector values must be
  /// 0, 1 or 2, giving left, center or right.
  /// </summary>
  private IMobileSdkAdsUnityPlugin.AdAlignPosition[] IM_VIEW_POS_H = { IMobileSdkAdsUnityPlugin.AdAlignPosition.APP_LEFT, IMobileSdkAdsUnityPlugin.AdAlignPosition.APP_CENTER, IMobileSdkAdsUnityPlugin.AdAlignPosition.APP_RIGHT };
  /// <summary>
  /// Slot 0 and slot 1 are kept as fields of a struct type and are always changed in place through
  /// these fields, including inside the loading callbacks, so a change to isAdInit or adData lands
  /// in the stored copy.
  /// </summary>
  public NATIVE_AD_PARAM imNativeAdParam_0;//!< iMobileのネイティブ広告パラメータ
  public NATIVE_AD_PARAM imNativeAdParam_1;//!< iMobileのネイティブ広告パラメータ

  /// <summary>
  /// Rows are house-ad numbers and columns are languages: column 0 is used for English and column 1
  /// otherwise, matching the IsEnglishLanguage checks in ShowNativeAd.
  /// </summary>
  private string[,] IM_NATIVE_HOUSE_AD_TITLE = new string[,] { { "World Spin", "世界の中心で回る" }, { "ねぇ、かして。", "ねぇ、かして。" } }; //!< iMobileネイティブ自社広告タイトル
  private string[,] IM_NATIVE_HOUSE_AD_DESC = new string[,] { { "Press the switch to clear! An action-puzzle game that anyone can enjoy!!", "スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！" }, { "彼女のもとへ”アレ”を届けろ！！アプリ消しゴム落としのSATBOXが贈る 爽快アクションゲーム登場！！", "彼女のもとへ”アレ”を届けろ！！アプリ消しゴム落としのSATBOXが贈る 爽快アクションゲーム登場！！" } }; //!< iMobileネイティブ自社広告説明
  public Texture2D[] imNativeHouseAd; //!< iMobileネイティブ自社広告テクスチャ
  public Texture2D[] imNativeHouseAdEn; //!< iMobileネイティブ自社広告テクスチャ
  /// <summary>
  /// Cursor shared by both native slots; each house-ad fill advances it, so slot 0 and slot 1 take
  /// turns through the same list.
  /// </summary>
  private int imNativeHouseAdNo; //!< iMobileネイティブ自社広告No

  /// <summary>
  /// Become true the first time the matching banner is created and are never cleared here, so later
  /// calls only toggle visibility instead of creating a second banner.
  /// </summary>
  private bool isBannerTopInit = false;    //!< バナー広告が画面上に表示されているか
  private bool isBannerBottomInit = false; //!< バナー広告が画面下に表示されているか

  /// <summary>
  /// PlayerPrefs keys for the rewarded-video cooldown: the flag is 1 while a cooldown is running
  /// and the time key stores DateTime.ToBinary as a string.
  /// </summary>
  private string VIDEO_AD_FLG = "MOVIE_AD_FLG";           //!< 動画視聴広告制限解除フラグ
  private string VIDEO_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";//!< 動画視聴広告制限解除終了時間
  private double VIDEO_TIME_SPAN = 60;//! < 動画視聴広告制限解除時間(60秒)
  /// <summary>
  /// Holds at most one pending listener; CompleteVideoAd calls it and clears it, and a new
  /// PlayVideoAds or SetCompleteVideoAdCallBack replaces any earlier one.
  /// </summary>
  private CompleteVideoAdCallBack completeVideoAdCallBack; //!< 動画視聴広告結果コールバック

  private string MAIO_ID;                   //!< maioのゲームId
  public string MAIO_ID_ANDROID;                   //!< maioのゲームId
  public string MAIO_ID_iOS;                       //!< maioのゲームId
  public bool MAIO_TEST_MODE;              //!< maioのテストモードフラグ

  private string TAPJOY_PLACEMENT_NAME = "DirectPlay"; //!< TapjoyのPlacement
  private bool tapjoyConnected = false;       //!< Tapjoyのコネクトフラグ
  private TJPlacement tapjoyDirectPlay;     //!< Tapjoyの動画広告
  private bool tapjoyDirectPlayReady = false; //!< Tapjoyの動画広告の準備完了フラグ
  private bool tapjoyVideoComplete = false;   //!< Tapjoyの動画広告の完走フラグ
  private string TAPJOY_OFFERWALL_NAME = "OfferWall"; //!< Tapjoyのオファーウォールのplacement
  /// <summary>
  /// Grows in HandleEarnedCurrency and is handed out and reset to zero by GetRewardPoint.
  /// </summary>
  private int tapjoyEarnedPoint = 0;          //!< Tapjoyで獲得してまだ渡していないポイント

  public string UNITY_ADS_ID;                 //!< Unity Adsのゲームid
  public bool UNITY_ADS_TEST;                 //!< Unity Adsのテストフラグ

  public string BEAD_ID = "YOUR_BEAD_ID";//!< BeadのId
  private UnityBeadSDK bead;//!< Beadの広告オブジェクト(ポインタ)
  private AppLovin myApplovin;//!< AppLovinのオブジェクト(ポインタ)

  /// <summary>
  /// Decided once in Awake from Application.internetReachability and not checked again, so a device
  /// that starts offline shows no ads for the life of this object.
  /// </summary>
  private bool IsCanNetwork = true;//!< ネットワーク接続可能か
  public static AdManager Instance { get { return instance; } } //!< インスタンスゲッター

  /// <summary>
  /// Per-slot state for one native ad: isAdRequest stops a second request, imAdCallBack is kept so
  /// failed loads can be retried with the same handler, and isAdInit switches ShowNativeAd from
  /// house ads to the loaded ad.
  /// </summary>
  [Serializable]
  public struct NATIVE_AD_PARAM {
    public NativeAdManager adObj;//!< ネイティブ広告オブジェクト
    public bool isAdInit;        //!< ネイティブ広告初期化状態
    public IMobileNativeAdObject adData;//!< ネイティブ広告データ
    public Action<IMobileNativeAdObject[]> imAdCallBack;//!< iMobileのコールバック関数
    public bool isAdRequest;     //!< ネイティブ広告リクエスト
  }
  //! 初期化(この段階では処理を行うべきではない)
  void Awake() {
    // SetID runs first so the private IDs are filled before Start uses them, whichever instance
    // survives.
    SetID();
    // Only NotReachable changes state; both reachable cases merely log and leave IsCanNetwork
    // true.
    switch (Application.internetReachability) {
    case NetworkReachability.NotReachable:
      Debug.Log("ネットワークには到達不可");
      IsCanNetwork = false;
      break;

    case NetworkReachability.ReachableViaCarrierDataNetwork:
      Debug.Log("キャリアデータネットワーク経由で到達可能");
      break;

    case NetworkReachability.ReachableViaLocalAreaNetwork:
      Debug.Log("Wifiまたはケーブル経由で到達可能");
      break;
    }
    //　インスタンスのチェック
    if (null == instance) {
      // インスタンス設定とシーン遷移でオブジェクトが破棄されない
      instance = this;
      // Keeps the manager and its SDK listeners alive across scene loads; without it the next
      // scene would lose the registered callbacks.
      DontDestroyOnLoad(gameObject);

    } else if (instance != this) {
      //　重複したオブジェクトを破棄する
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Copies the Inspector values into the fields the rest of the class reads. Any platform other
  /// than Android, including the editor, gets the iOS set.
  /// </summary>
  void SetID() {
    //各プラットフォーム用のID設定(Inspector一時退避用
    if (Application.platform == RuntimePlatform.Android) {
      IM_MEDIA_ID = IM_MEDIA_ID_ANDROID;
      IM_INTERSTITIAL_ID_0 = IM_INTERSTITIAL_ID_0_ANDROID;
      IM_INTERSTITIAL_ID_1 = IM_INTERSTITIAL_ID_1_ANDROID;
      IM_FULLSCREEN_ID_0 = IM_FULLSCREEN_ID_0_ANDROID;
      IM_FULLSCREEN_ID_1 = IM_FULLSCREEN_ID_1_ANDROID;
      IM_BANNER_TOP_ID = IM_BANNER_TOP_ID_ANDROID;
      IM_BANNER_BOTTOM_ID = IM_BANNER_BOTTOM_ID_ANDROID;
      IM_BANNER_POS_H_TOP = IM_BANNER_POS_H_TOP_ANDROID;
      IM_BANNER_POS_H_BOTTOM = IM_BANNER_POS_H_BOTTOM_ANDROID;
      IM_TEXTPOPUP_ID = IM_TEXTPOPUP_ID_ANDROID;
      IM_NATIVE_ID_0 = IM_NATIVE_ID_0_ANDROID;
      IM_NATIVE_ID_1 = IM_NATIVE_ID_1_ANDROID;
      MAIO_ID = MAIO_ID_ANDROID;
    }
    else {
      IM_MEDIA_ID = IM_MEDIA_ID_iOS;
      IM_INTERSTITIAL_ID_0 = IM_INTERSTITIAL_ID_0_iOS;
      IM_INTERSTITIAL_ID_1 = IM_INTERSTITIAL_ID_1_iOS;
      IM_FULLSCREEN_ID_0 = IM_FULLSCREEN_ID_0_iOS;
      IM_FULLSCREEN_ID_1 = IM_FULLSCREEN_ID_1_iOS;
      IM_BANNER_TOP_ID = IM_BANNER_TOP_ID_iOS;
      IM_BANNER_BOTTOM_ID = IM_BANNER_BOTTOM_ID_iOS;
      IM_BANNER_POS_H_TOP = IM_BANNER_POS_H_TOP_iOS;
      IM_BANNER_POS_H_BOTTOM = IM_BANNER_POS_H_BOTTOM_iOS;
      IM_TEXTPOPUP_ID = IM_TEXTPOPUP_ID_iOS;
      IM_NATIVE_ID_0 = IM_NATIVE_ID_0_iOS;
      IM_NATIVE_ID_1 = IM_NATIVE_ID_1_iOS;
      MAIO_ID = MAIO_ID_iOS;
    }
  }

  //! 初期化処理
  void Start() {
    // The whole SDK setup is skipped when offline, leaving isAdInit false so IsAdActive stays
    // false.
    if (IsCanNetwork) {
      //iMobile
      //広告登録
      IMobileSdkAdsUnityPlugin.register(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_INTERSTITIAL_ID_0);
      IMobileSdkAdsUnityPlugin.register(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_INTERSTITIAL_ID_1);
      IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_BANNER_TOP_ID);
      IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_BANNER_BOTTOM_ID);
      IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_FULLSCREEN_ID_0);
      IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_FULLSCREEN_ID_1);
      IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_TEXTPOPUP_ID);
      IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_NATIVE_ID_0);
      IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_NATIVE_ID_1);
      // Registers this GameObject's name with iMobile so its notifications reach the
      // imobileSdkAdsSpot methods below.
      IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
      IMobileSdkAdsUnityPlugin.start(IM_INTERSTITIAL_ID_0);
      IMobileSdkAdsUnityPlugin.start(IM_INTERSTITIAL_ID_1);
      IMobileSdkAdsUnityPlugin.start(IM_BANNER_TOP_ID);
      IMobileSdkAdsUnityPlugin.start(IM_BANNER_BOTTOM_ID);
      IMobileSdkAdsUnityPlugin.start(IM_TEXTPOPUP_ID);
      IMobileSdkAdsUnityPlugin.start(IM_NATIVE_ID_0);
      IMobileSdkAdsUnityPlugin.start(IM_NATIVE_ID_1);

      //maio
      InitMaio(MAIO_ID, gameObject.name);
      // InitMaio and SetMaioAdTestMode both return early on non-Android platforms, so maio is set
      // up only on Android.
      SetMaioAdTestMode(MAIO_TEST_MODE);

      //tapjoy
      Tapjoy.OnConnectSuccess += HandleConnectSuccess;
      // Tapjoy events are static, so each handler added here keeps this object referenced until
      // OnDestroy removes it.
      Tapjoy.OnConnectFailure += HandleConnectFailure;
      TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
      TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
      TJPlacement.OnContentReady += HandlePlacementContentReady;
      TJPlacement.OnContentShow += HandlePlacementContentShow;
      TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
      TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
      TJPlacement.OnRewardRequest += HandleOnRewardRequest;
      Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
      Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
      Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
      Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
      Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
      Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
      Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
      Tapjoy.OnVideoStart += HandleVideoStart;
      Tapjoy.OnVideoError += HandleVideoError;
      Tapjoy.OnVideoComplete += HandleVideoComplete;

      //bead
      bead = new UnityBeadSDK();
      // Bead is created and initialised with BEAD_ID here; ShowBead later uses this object.
      bead.initializeBead480AD(BEAD_ID);

      //AppLovin
      // Initialize the SDK
      AppLovin.InitializeSdk();

      // Set the listener for rewarded interstitials
      AppLovin.SetUnityAdListener(gameObject.name);

      // Start loading rewarded interstitial ads
      AppLovin.LoadRewardedInterstitial();

      // Set last, after every SDK call above, so IsAdActive turns true only once setup has run.
      isAdInit = true;
    }
  }

  /// <summary>
  /// Only the surviving singleton that finished Start unsubscribes; a destroyed duplicate never
  /// subscribed, so it has nothing to remove.
  /// </summary>
  void OnDestroy() {
    if (instance == this) {
      if(isAdInit) {
      //tapjoy
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= HandleConnectFailure;
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
        TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
        Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
        Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
        Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
        Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
        Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
        Tapjoy.OnVideoStart -= HandleVideoStart;
        Tapjoy.OnVideoError -= HandleVideoError;
        Tapjoy.OnVideoComplete -= HandleVideoComplete;
      }
    }
  }

  //! バナー広告(共通表示)
  /// \param _pos 下、真ん中,上
  /// \param _show 表示するか
  public void ShowBanner(BANNER_POS _pos, bool _show = true) {
    // Routes to the iMobile banner path, the only banner provider here.
    if (!IsAdActive()) { return; }
    ShowImBanner(_pos, _show);
  }

  //! ポップアップ広告(共通表示0:記事デー，1:)
  /// \param _no 0,1 0:記事デー，1:
  public void ShowInterstitial(int _no) {
    // The first call shows a text pop-up instead of the requested ad; every call after that shows
    // interstitial _no. For example, calling with 1 twice gives a text pop-up and then
    // IM_INTERSTITIAL_ID_1.
    if (!IsAdActive()) { return; }
    if (!isShowTextPopUp) { ShowiMobileTextPopUp(); }
    else { ShowImInterstitial(_no); }

  }

  //! 無限広告(共通表示0:記事デー，1:)
  /// \param _no 0,1 0:記事デー，1:
  public void ShowFullScreen(int _no = 0) {
    // Uses the same text pop-up flag as ShowInterstitial, so a text pop-up shown by either method
    // makes both go straight to the real ad afterwards.
    if (!IsAdActive()) { return; }
    if (!isShowTextPopUp) {ShowiMobileTextPopUp();}
    else {ShowImFullScreen(_no); }

  }

  //! ポップアップ広告(0:記事デー，1:)(iMobile)
  /// \param _no 0,1 0:記事デー，1:
  public void ShowImInterstitial(int _no = 0) {
    if (!IsAdActive()) { return; }
    // Any number other than 1, including negatives, falls back to the slot 0 interstitial.
    switch (_no) {
      case 0 : IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_0); break;
      case 1 : IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_1); break;
      default: IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_0); break;
    }
  }

  //! 無限広告(0:記事デー，1:)(iMobile)
  /// \param _no 0,1 0:記事デー，1:
  public void ShowImFullScreen(int _no = 0) {
    if (!IsAdActive()) { return; }
    switch (_no) {
      case 0 : IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_0); break;
      case 1 : IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_1); break;
      default: IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_0); break;
    }
  }

  //! バナー広告(iMobile)
  /// \param _pos 下、真ん中,上
  /// \param _show 表示するか
  public void ShowImBanner(BANNER_POS _pos, bool _show = true) {
    if (!IsAdActive()) { return; }
    // The first request to show a banner does not create it: it sets imShowBanner and starts
    // _ShowImBanner, which calls back here one second later and takes the else branch. A first
    // call with _show false does nothing, and calls made during that second go directly to the
    // else branch.
    if (!imShowBanner) {
      if (_show) {
        imShowBanner = true;
        StartCoroutine(_ShowImBanner(_pos, _show));
      }
    }
    else {
      // Only TOP and BOTTOM are handled; MIDDLE falls through both branches and changes nothing.
      if (_pos == BANNER_POS.TOP) {
        if (!isBannerTopInit) {
          if (_show) {
            // Creates the banner and keeps its view id. IsVerticallyLongAspectRatio(5, 8) is
            // passed as the last argument and is true for screens at least as tall and narrow as
            // 5:8.
            imBannerViewIdTop = IMobileSdkAdsUnityPlugin.show(IM_BANNER_TOP_ID, IMobileSdkAdsUnityPlugin.AdType.BANNER, IM_VIEW_POS_H[IM_BANNER_POS_H_TOP], IMobileSdkAdsUnityPlugin.AdValignPosition.TOP, IsVerticallyLongAspectRatio(5, 8));
            isBannerTopInit = true;
          }
        }
        else {
          // Once created, a banner is never shown again through show; hiding and reshowing only
          // change its visibility.
          IMobileSdkAdsUnityPlugin.setVisibility(imBannerViewIdTop, _show);
        }
      }
      else if (_pos == BANNER_POS.BOTTOM) {
        if (!isBannerBottomInit) {
          if (_show) {
            imBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show(IM_BANNER_BOTTOM_ID, IMobileSdkAdsUnityPlugin.AdType.BANNER, IM_VIEW_POS_H[IM_BANNER_POS_H_BOTTOM], IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, IsVerticallyLongAspectRatio(5, 8));
            isBannerBottomInit = true;
          }
        }
        else {
          IMobileSdkAdsUnityPlugin.setVisibility(imBannerViewIdBottom, _show);
        }
      }
    }
  }

  //! バナー広告(iMobile)(1秒ディレイかける)
  /// \param _pos 下、真ん中,上
  /// \param _show 表示するか
  public IEnumerator _ShowImBanner(BANNER_POS _pos, bool _show = true) {
    // Waits one second before calling ShowImBanner again with the same arguments; by then
    // imShowBanner is true, so the call creates or toggles the banner.
    yield return new WaitForSeconds(1);
    ShowImBanner(_pos, _show);
  }

  //! テキストポップアップ
  public void ShowiMobileTextPopUp() {
    if (!IsAdActive()) { return; }
    // Sets isShowTextPopUp right after the show call so the next ShowInterstitial or
    // ShowFullScreen call picks the real ad.
    IMobileSdkAdsUnityPlugin.show(IM_TEXTPOPUP_ID);
    isShowTextPopUp = true;
  }

  //! ネイティブ広告の表示
  /// \param _no 0,1 0:記事デー，1:
  /// \param _show 表示するか
  public void ShowNativeAd(int _no, bool _show = true) {
    // With a loaded ad (isAdInit) it only toggles the view. Without one, showing fills the view
    // from the built-in house ads first; hiding skips the fill and just hides. No IsAdActive check
    // is made, so the house ad is also used when offline.
    switch (_no) {
      case 0 :
        if (imNativeAdParam_0.isAdInit) {
          imNativeAdParam_0.adObj.Show(_show);
        }
        else {
          // Title and description come from the house-ad tables and the texture from
          // imNativeHouseAdEn or imNativeHouseAd, all at the current cursor value.
          if (_show) {
            if (imNativeAdParam_0.adObj.adTitle != null) {
              imNativeAdParam_0.adObj.adTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
            }
            if (imNativeAdParam_0.adObj.adDescription != null) {
              imNativeAdParam_0.adObj.adDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
            }
            if (IsEnglishLanguage()) {
              if (imNativeAdParam_0.adObj.adTex != null) {
                imNativeAdParam_0.adObj.adTex.texture = imNativeHouseAdEn[imNativeHouseAdNo];
              }
              imNativeAdParam_0.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
              // Advances the cursor with wrap-around. With two textures the order is 0, 1, 0, 1.
              // The cursor also indexes the two-row title and description tables, so the texture
              // arrays must not be longer than those tables.
              imNativeHouseAdNo = (imNativeHouseAdNo + 1) % imNativeHouseAdEn.Length;
            }
            else {
              if (imNativeAdParam_0.adObj.adTex != null) {
                imNativeAdParam_0.adObj.adTex.texture = imNativeHouseAd[imNativeHouseAdNo];
              }
              imNativeAdParam_0.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
              imNativeHouseAdNo = (imNativeHouseAdNo + 1) % imNativeHouseAd.Length;
            }

          }
          // Runs for both show and hide, so hiding a slot that has not loaded still hides its
          // object.
          imNativeAdParam_0.adObj.Show(_show);
        }
        break;

      case 1 :
        // Slot 1 follows the same pattern as slot 0 but sets no house-ad click listener before
        // showing.
        if (imNativeAdParam_1.isAdInit) {
          imNativeAdParam_1.adObj.Show(_show);
        }
        else {
          if (_show) {
            if (imNativeAdParam_1.adObj.adTitle != null) {
              imNativeAdParam_1.adObj.adTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
            }
            if (imNativeAdParam_1.adObj.adDescription != null) {
              imNativeAdParam_1.adObj.adDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
            }
            if (IsEnglishLanguage()) {
              if (imNativeAdParam_1.adObj.adTex != null) {
                imNativeAdParam_1.adObj.adTex.texture = imNativeHouseAdEn[imNativeHouseAdNo];
              }
              imNativeHouseAdNo = (imNativeHouseAdNo + 1) % imNativeHouseAdEn.Length;
            }
            else {
              if (imNativeAdParam_1.adObj.adTex != null) {
                imNativeAdParam_1.adObj.adTex.texture = imNativeHouseAd[imNativeHouseAdNo];
              }
              imNativeHouseAdNo = (imNativeHouseAdNo + 1) % imNativeHouseAd.Length;
            }
          }
          imNativeAdParam_1.adObj.Show(_show);
        }
        break;
    }
  }

  //! ネイティブ広告のAPI発行
  /// \param _no 0,1 0:記事デー，1:
  public void RequestNativeAd(int _no) {
    // Asks iMobile once per slot for native ad data. The handler is stored in the slot so
    // imobileSdkAdsSpotDidFail can resend the request with it.
    if (!IsAdActive()) { return; }
    switch (_no) {
    case 0:
      // isAdRequest is set right after the request and is never cleared here, so a second call for
      // the same slot does nothing even if the first load failed.
      if (!imNativeAdParam_0.isAdRequest) {
        // The lambda writes to imNativeAdParam_0 through this object, not to a captured copy, so
        // isAdInit and adData set inside it are seen by ShowNativeAd and IsLoadNativeAd.
        imNativeAdParam_0.imAdCallBack = (IMobileNativeAdObject[] adArray) => {
          imNativeAdParam_0.adData = adArray[0];
          if (adArray[0] != null) {
            if (imNativeAdParam_0.adObj.adTitle != null) {
              imNativeAdParam_0.adObj.adTitle.text = imNativeAdParam_0.adData.AdTitle;
            }
            if (imNativeAdParam_0.adObj.adDescription != null) {
              imNativeAdParam_0.adObj.adDescription.text = imNativeAdParam_0.adData.AdDescription;
            }
            if (imNativeAdParam_0.adObj.adTex != null) {
              imNativeAdParam_0.adObj.adTex.texture = imNativeAdParam_0.adData.AdImage;
            }
            // Both the button and the image GameObjects are given to the ad data as click targets,
            // so tapping either one counts as an ad click.
            imNativeAdParam_0.adData.setClickListener(imNativeAdParam_0.adObj.adButton.gameObject);
            imNativeAdParam_0.adData.setClickListener(imNativeAdParam_0.adObj.adTex.gameObject);
            imNativeAdParam_0.isAdInit = true;
          }
        };
        // Uses the stored handler, which the failure retry also reuses.
        IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_0, imNativeAdParam_0.imAdCallBack, false);
        imNativeAdParam_0.isAdRequest = true;
      }
      break;

    case 1:
      if (!imNativeAdParam_1.isAdRequest) {
        imNativeAdParam_1.imAdCallBack = (IMobileNativeAdObject[] adArray) => {
          imNativeAdParam_1.adData = adArray[0];
          if (adArray[0] != null) {
            if (imNativeAdParam_1.adObj.adTitle != null) {
              // Titles of up to 10 characters are shown as they are. Longer ones keep their first
              // 7 characters and get " ・・・" added, so a 12-character title becomes 7 characters
              // plus the marker.
              imNativeAdParam_1.adObj.adTitle.text = imNativeAdParam_1.adData.AdTitle.Length <= 10 ? imNativeAdParam_1.adData.AdTitle : imNativeAdParam_1.adData.AdTitle.Remove(7, imNativeAdParam_1.adData.AdTitle.Length - 7) + " ・・・";
            }
            if (imNativeAdParam_1.adObj.adDescription != null) {
              imNativeAdParam_1.adObj.adDescription.text = imNativeAdParam_1.adData.AdDescription;
            }
            if (imNativeAdParam_1.adObj.adTex != null) {
              imNativeAdParam_1.adObj.adTex.texture = imNativeAdParam_1.adData.AdImage;
            }
            imNativeAdParam_1.adData.setClickListener(imNativeAdParam_1.adObj.adTex.gameObject);
            imNativeAdParam_1.isAdInit = true;
          }
        };
        IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_1, imNativeAdParam_1.imAdCallBack, false);
        imNativeAdParam_1.isAdRequest = true;
      }
      break;
    }
  }

  //! ネイティブ広告が表示中か
  /// \param _no 0,1 0:記事デー，1:
  public bool IsShowNativeAd(int _no) {
    // Reports whether the slot's GameObject is active, whether it holds a loaded ad or a house ad.
    // Slot numbers other than 0 and 1 give false.
    switch (_no) {
      case 0 : return imNativeAdParam_0.adObj.gameObject.activeSelf;
      case 1 : return imNativeAdParam_1.adObj.gameObject.activeSelf;
    }
    return false;
  }

  //! ネイティブ広告を読み込み済みか
  /// \param _no 0,1 0:記事デー，1:
  public bool IsLoadNativeAd(int _no) {
    // True once the iMobile handler for that slot has received a non-null ad; slot numbers other
    // than 0 and 1 give false.
    switch (_no) {
      case 0 : return imNativeAdParam_0.isAdInit;
      case 1 : return imNativeAdParam_1.isAdInit;
    }
    return false;
  }

  //! ネイティブ広告のローディング
  /// \param _callBack ローディング終わったったき用 (nullでも可能
  public void NativeLoadStart(Action _callBack) {
    // Passes the callback to slot 0's ad object; NativeLoadStart2 does the same for slot 1.
    imNativeAdParam_0.adObj.LoadStart(_callBack);
  }

  //! ネイティブ広告のローディング
  /// \param _callBack ローディング終わったったき用 (nullでも可能
  public void NativeLoadStart2(Action _callBack) {
    imNativeAdParam_1.adObj.LoadStart(_callBack);
  }

  //! iMobileからのコールバック
  /// \param value メッセージ
  void imobileSdkAdsSpotDidReady(string value) {

  }
  //! iMobileからのコールバック
  /// \param value メッセージ
  void imobileSdkAdsSpotDidFail(string value) {
    // Retries a native load when the failure message contains a slot's ID and that slot has not
    // loaded yet. Slot 0 is tested first, so one message retries at most one slot, and
    // RequestNativeAd must have run before, since the retry reuses the handler it stored.
    if (!imNativeAdParam_0.isAdInit && value.IndexOf(IM_NATIVE_ID_0) >= 0) {
      // 失敗したらメディア取得
      IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_0, imNativeAdParam_0.imAdCallBack, false);
    }
    else if (!imNativeAdParam_1.isAdInit && value.IndexOf(IM_NATIVE_ID_1) >= 0) {
      // 失敗したらメディア取得
      IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_1, imNativeAdParam_1.imAdCallBack, false);
    }
  }
  //! iMobileからのコールバック
  /// \param value メッセージ
  void imobileSdkAdsSpotDidShow(string value) {

  }
  //! iMobileからのコールバック
  /// \param value メッセージ
  void imobileSdkAdsSpotDidClick(string value) {

  }
  //! iMobileからのコールバック
  /// \param value メッセージ
  void imobileSdkAdsSpotDidClose(string value) {

  }

  //! 動画視聴広告制限が解除されているか
  private bool IsCanPlayElapsedTime() {
    // Returns true when no cooldown is recorded or the recorded one has run out, and in the second
    // case clears the flag so the next check skips the date parse.
    if (!IsAdActive()) { return false; }
    if (PlayerPrefs.GetInt(VIDEO_AD_FLG, 0) == 1) {
      // Turns the string saved by CompleteVideoAd back into a DateTime; both sides use
      // DateTime.Now.
      DateTime FirstTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(VIDEO_AD_SAVE_TIME)));

      // With VIDEO_TIME_SPAN of 60 and a saved time of 10:00:00, a check at 10:00:45 gives 45
      // seconds and returns false, while one at 10:01:00 gives 60 and returns true.
      if ((DateTime.Now - FirstTime).TotalSeconds >= VIDEO_TIME_SPAN) {
        PlayerPrefs.SetInt(VIDEO_AD_FLG, 0);
        PlayerPrefs.Save();
        return true;
      }
      else {
        return false;
      }
    }
    else {
      return true;
    }
  }

  //! 動画視聴広告が視聴できるか
  /// \param _limitless 無限連続再生するか
  public bool IsCanPlayVideoAds(bool _limitless = false) {
    // True when the cooldown allows it (or _limitless skips it) and at least one of the four video
    // networks has an ad ready.
    if (!IsAdActive()) { return false; }
    return (IsCanPlayElapsedTime() || _limitless) && (IsCanPlayMaioVideoAd() || IsCanPlayAppLovinVideoAd() || IsCanPlayTapjoyVideoAd() || IsCanPlayUnityAdsVideoAd());
  }

  //! 動画視聴広告を再生する
  /// \param _callBack 動画広告完了コールバック
  /// \param _limitless 無限連続再生するか
  public void PlayVideoAds(CompleteVideoAdCallBack _callBack, bool _limitless = false) {
    if (!IsAdActive()) { return; }
    // Stored before any check, so if no network is ready the callback stays pending and fires on
    // the next completion from any network.
    completeVideoAdCallBack = _callBack;
    if (IsCanPlayElapsedTime() || _limitless) {
      // Networks are tried in a fixed order: maio, AppLovin, Tapjoy, then Unity Ads. The first one
      // that reports a ready ad plays, and only that one.
      if (IsCanPlayMaioVideoAd()) {
        PlayMaioVideoAd();
      }
      else if (IsCanPlayAppLovinVideoAd()) {
        PlayAppLovinVideoAd();
      }
      else if (IsCanPlayTapjoyVideoAd()) {
        PlayTapjoyVideoAd();
      }
      else if (IsCanPlayUnityAdsVideoAd()) {
        PlayUnityAdsVideoAd();
      }
      else {
        Debug.Log("視聴できる動画がない");
      }
    }
  }

  //! 動画視聴広告が再生完了したときに行う処理
  /// \param _success 広告の成功したか
  void CompleteVideoAd(bool _success) {
    // Shared finish point for all rewarded-video networks; each passes true for a completed view
    // and false for a skip, failure or early close.
    Debug.Log("動画視聴 : " +_success);
    if (_success) {
      // A success starts the cooldown by setting the flag and saving the current time, so
      // IsCanPlayElapsedTime refuses for the next 60 seconds unless _limitless is passed.
      PlayerPrefs.SetInt(VIDEO_AD_FLG, 1);
      DateTime Now = DateTime.Now;
      PlayerPrefs.SetString(VIDEO_AD_SAVE_TIME, Now.ToBinary().ToString());
      PlayerPrefs.Save();
    }
    if (completeVideoAdCallBack != null) {
      completeVideoAdCallBack(_success);
      // Clearing here makes a later notification for the same view (for example a Tapjoy close
      // arriving after a result was already reported) find no callback.
      completeVideoAdCallBack = null;//何回もメッセージを飛ばされないように
    }
  }

  //!  動画視聴広告コールバックをセットする
  public void SetCompleteVideoAdCallBack(CompleteVideoAdCallBack _callBack) {
    // Replaces any pending callback without playing anything; the next CompleteVideoAd from any
    // network will call it.
    completeVideoAdCallBack = _callBack;
  }

  #region Maio
  //! maio広告が再生可能か
  public bool IsCanPlayMaioVideoAd() {
    if (!IsAdActive()) { return false; }
    // maio is reached only through an Android Java bridge, so every other platform reports no ad.
    if (Application.platform != RuntimePlatform.Android) { return false; }
    // Loads the Java bridge class by name; its static canShow tells whether an ad is ready.
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    return cs.CallStatic<bool> ("canShow");
  }

  //! maio広告を再生する
  public void PlayMaioVideoAd() {
    if (!IsAdActive()) { return; }
    ShowMaioAd();
  }

  //! maio広告を表示
  public void ShowMaio () {
    if (!IsAdActive()) { return; }
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    cs.CallStatic ("show");
  }
  //! maio広告を表示
  public void ShowMaioAd () {
    if (!IsAdActive()) { return; }
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    // Asks canShow again just before showing, so a call made after the ad stopped being ready does
    // nothing.
    bool canShow = cs.CallStatic<bool> ("canShow");
    if (canShow) {
      ShowMaio();
    }
  }
  //! maioのSDKバージョン
  public string GetMaioSdkVersion() {
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    return cs.CallStatic<string> ("getSdkVersion");
  }
  //! maioのテストバージョン
  public void SetMaioAdTestMode(bool adTestMode) {
    // Only forwards the test flag on Android, where the Java bridge exists.
    if (Application.platform != RuntimePlatform.Android) { return; }
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    cs.CallStatic ("setAdTestMode", adTestMode);
  }
  //! maio 初期化
  public void InitMaio(string mediaId, string gameName) {
    // Needs isAdInit, which Start sets only after this call returns, so the IsAdActive check
    // inside sees false when Start calls it and returns there.
    if (!IsAdActive()) { return; }
    if (Application.platform != RuntimePlatform.Android) { return; }
    AndroidJavaClass cs = new AndroidJavaClass ("maiounitysample.maiounitylibrary.MaioBridge");
    cs.CallStatic("init", mediaId, gameName);
  }

  //! 広告の Show フラグが変更されたときに呼ばれる
  //! maio展示可能フラグ変更イベント
  /// \param newValue 新しいフラグ値(文字列) "true" or "false"
  public void OnChangedCanShowEventHandler (string newValue) {
    Debug.Log ("OnChangedCanShowEventHandler has been called " + newValue);
  }

  //! 広告の End Card が表示される場合に呼ばれる
  //! maio動画CMが開始される前に発生
  /// \param zoneEid ゾーンID
  public void OnOpenAdEventHandler (string zoneEid) {
    Debug.Log ("OnOpenAdEventHandler has been called");
  }

  //! 広告が開始される場合に呼ばれる
  //! maio動画CMが開始されたタイミングで発生
  /// \param zoneEid ゾーンID
  public void OnStartAdEventHandler (string zoneEid) {
    Debug.Log ("OnStartAdEventHandler has been called");
  }

  //! 広告が完了する場合に呼ばれる
  //! maio動画CM終了後に発生ののタイミングで発生
  /// \param zoneEid ゾーンID
  public void OnClosedAdEventHandler (string zoneEid) {
    Debug.Log ("OnClosedAdEventHandler has been called");
  }

  //! 広告がクリックされた際に呼ばれる
  //! maio広告がクリックされた際に発生
  /// \param zoneEid ゾーンID
  public void OnClickedAdEventHandler (string zoneEid) {
    Debug.Log ("OnClickedAdEventHandler has been called");
  }

  //! 広告取得の失敗通知
  /// \param reason エラー理由
  public void OnFailedEventHandler (string reason) {
    Debug.Log ("OnFailedEventHandler has been called");
    // A maio failure counts as an unsuccessful view and fires the pending callback with false.
    CompleteVideoAd(false);
  }

  //! 動画の再生が完了した場合に呼ばれる通知
  /// \param skippedstr 画面表示 エンドカード表示 クリック
  public void OnFinishedAdEventHandler (string skippedstr) {
    Debug.Log ("OnFinishedAdEventHandler has been called " + skippedstr);
    // Reports success for every finish notification; skippedstr is only logged.
    CompleteVideoAd(true);
  }
#endregion Maio

#region Tapjoy
  //! Tapjoy広告が再生可能か
  public bool IsCanPlayTapjoyVideoAd() {
    if (!IsAdActive()) { return false; }
    // Both flags are needed: connected is set by HandleConnectSuccess, and ready by the request
    // and content-ready handlers, then cleared when the placement closes.
    return tapjoyConnected && tapjoyDirectPlayReady;
  }

  //! Tapjoy広告を再生する
  public void PlayTapjoyVideoAd() {
    if (!IsAdActive()) { return; }
    // Uses the placement created in HandleConnectSuccess; PlayVideoAds reaches this only after
    // IsCanPlayTapjoyVideoAd has confirmed the connection and ready content.
    tapjoyDirectPlay.ShowContent ();
  }

  //! Tapjoyで獲得したポイントがあれば_callBackに渡す(渡した分はなくなる)
  public void GetRewardPoint(Action<int> _callBack) {
    // Hands over all points earned so far in one call and resets the counter before calling back;
    // with zero or fewer points the callback is not called.
    if (tapjoyEarnedPoint <= 0) { return; }
    int point = tapjoyEarnedPoint;
    tapjoyEarnedPoint = 0;
    _callBack(point);
  }

  //! Tapjoyのオファーウォールを表示する(準備ができたら表示)
  public void ShowTapjoyOfferWall() {
    // Requests a new offer-wall placement each time; HandlePlacementContentReady shows it as soon
    // as its content is ready.
    if (!IsAdActive() || !tapjoyConnected) { return; }
    TJPlacement.CreatePlacement(TAPJOY_OFFERWALL_NAME).RequestContent();
  }

  //!< Void delegate that takes no arguments
  /// tapjoy接続成功
  public void HandleConnectSuccess() {
    Debug.Log("C#: Handle Connect Success");
    // Creates the direct-play placement only on the first success and requests content at once;
    // tapjoyDirectPlayReady becomes true later in the request or content-ready handlers.
    tapjoyConnected = true;

    // TJPlacement オブジェクトを作成
    if (tapjoyDirectPlay == null) {
      tapjoyDirectPlay = TJPlacement.CreatePlacement (TAPJOY_PLACEMENT_NAME);
      if (tapjoyDirectPlay != null) {
        tapjoyDirectPlay.RequestContent();
      }
    }

  }

  ///< Void delegate that takes no arguments
  /// tapjoy接続失敗
  public void HandleConnectFailure() {
    // Calls Tapjoy.Connect again after each failure, with no delay or retry limit.
    Debug.Log("C#: Handle Connect Failure");
    // connection to Tapjoy failed, retry connect.
    Tapjoy.Connect ();
  }

  ///< Void delegate that takes viewType as an argument
  /// tapjoy表示開始前
  /// \param viewType ビュータイプ
  public void HandleViewWillOpen(int viewType) {
    Debug.Log("C#: HandleViewWillOpen, viewType: " + viewType);
  }

  /// tapjoy表示開始後
  /// \param viewType ビュータイプ
  public void HandleViewDidOpen(int viewType) {
    Debug.Log("C#: HandleViewDidOpen, viewType: " + viewType);
  }

  /// tapjoy表示終了前
  /// \param viewType ビュータイプ
  public void HandleViewWillClose(int viewType) {
    // Clears the ready flag and reports the result: true only if HandleVideoComplete set
    // tapjoyVideoComplete, which is then reset.
    Debug.Log("C#: HandleViewWillClose, viewType: " + viewType);
    // コンテンツ表示部分が閉じた時に実行
    // 表示の準備フラグを解除
    tapjoyDirectPlayReady = false;

    // 動画を最後まで見た場合はポイント発行
    if (tapjoyVideoComplete) {
      CompleteVideoAd(true);
      tapjoyVideoComplete = false;
    }
    else {
      CompleteVideoAd(false);
    }
  }

  /// tapjoy表示終了後
  /// \param viewType ビュータイプ
  public void HandleViewDidClose(int viewType) {
    Debug.Log("C#: HandleViewDidClose, viewType: " + viewType);
  }

  /// tapjoyコンテンツ取得成功
  /// \param placement placement
  public void HandlePlacementRequestSuccess(TJPlacement placement) {
    // Marks content ready only for the direct-play placement; the offer wall and empty replies
    // only log.
    if (placement.IsContentAvailable() && placement.GetName() == TAPJOY_PLACEMENT_NAME) {
      Debug.Log("C#: Content available for " + placement.GetName());
      tapjoyDirectPlayReady = true;
    }
    else {
      Debug.Log("C#: No content available for " + placement.GetName());
    }
  }

  /// tapjoyコンテンツ取得失敗
  /// \param placement placement
  /// \param error エラー内容
  public void HandlePlacementRequestFailure(TJPlacement placement, string error) {
    Debug.Log("C#: HandlePlacementRequestFailure");
    Debug.Log("C#: Request for " + placement.GetName() + " has failed because: " + error);

    // When the failed request still has content for the direct-play placement, it asks again and
    // marks it not ready until the new reply arrives.
    if (placement.IsContentAvailable() && placement.GetName() == TAPJOY_PLACEMENT_NAME) {
      Debug.Log("C#: Content available for " + placement.GetName());
      tapjoyDirectPlay.RequestContent();
      tapjoyDirectPlayReady = false;

    }
  }

  /// tapjoyコンテンツ準備OK
  /// \param placement placement
  public void HandlePlacementContentReady(TJPlacement placement) {
    Debug.Log("C#: HandlePlacementContentReady");
    // The offer wall is shown as soon as it is ready and returns early; any other placement with
    // content sets the direct-play ready flag.
    if (placement.GetName() == TAPJOY_OFFERWALL_NAME) { placement.ShowContent(); return; }
    if (placement.IsContentAvailable() == true) {
      tapjoyDirectPlayReady = true;
    }
    else {
      Debug.Log("C#: no content");
    }
  }

  /// tapjoyコンテンツ表示後
  /// \param placement placement
  public void HandlePlacementContentShow(TJPlacement placement){
    Debug.Log("C#: HandlePlacementContentShow");
  }

  /// tapjoyコンテンツ非表示後
  /// \param placement placement
  public void HandlePlacementContentDismiss(TJPlacement placement){
    // On every placement dismissal it clears the ready flag, reports the video result from
    // tapjoyVideoComplete, and requests new direct-play content so the next video can load. This
    // also runs when the offer wall closes, where it reports false if no video was completed.
    Debug.Log("C#: HandlePlacementContentDismiss");

    // コンテンツ表示部分が閉じた時に実行
    // 表示の準備フラグを解除
    tapjoyDirectPlayReady = false;

    // 動画を最後まで見た場合はポイント発行
    if (tapjoyVideoComplete) {
      CompleteVideoAd(true);
      tapjoyVideoComplete = false;
    }
    else {
      CompleteVideoAd(false);
    }

    // 再度コンテンツ取得処理
    tapjoyDirectPlay.RequestContent();

  }

  /// <summary>
  /// Handles the placement's OnPurchaseRequest callback.
  /// </summary>
  /// <param name="placement">A placement that executed an action.</param>
  /// <param name="request">An action request object.</param>
  /// <param name="productId">A product id string related to the action.</param>
  private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
  {
    // Tapjoy waits for Completed on every action request; this one is acknowledged and nothing is
    // granted here.
    Debug.Log("C#: HandleOnPurchaseRequest");

    // Notify the Tapjoy SDK of action completion.
    request.Completed();
  }

  /// <summary>
  /// Handles the placement's OnRewardRequest callback.
  /// </summary>
  /// <param name="placement">A placement that executed an action.</param>
  /// <param name="request">An action request object.</param>
  /// <param name="itemId">An item id string related to the action.</param>
  /// <param name="quantity">An integer value of how many rewards should be awarded at this request.</param>
  private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
  {
    Debug.Log("C#: HandleOnRewardRequest");

    // Notify the Tapjoy SDK of action completion.
    request.Completed();
  }

  public void HandleAwardCurrencyResponse(string currencyName, int balance) {}
  public void HandleAwardCurrencyResponseFailure(string error) {}
  public void HandleGetCurrencyBalanceResponse(string currencyName, int balance) {}
  public void HandleGetCurrencyBalanceResponseFailure(string error) {}
  public void HandleSpendCurrencyResponse(string currencyName, int balance) {}
  public void HandleSpendCurrencyResponseFailure(string error) {}
  /// <summary>
  /// Earned currency piles up until GetRewardPoint collects it.
  /// </summary>
  public void HandleEarnedCurrency(string currencyName, int amount) { tapjoyEarnedPoint += amount; }

  /// tapjoy動画広告開始
  public void HandleVideoStart()
  {
    Debug.Log("C#: HandleVideoStarted");
  }
  /// tapjoy動画広告失敗
  /// \param status エラー
  public void HandleVideoError(string status)
  {
    Debug.Log("C#: HandleVideoError, status: " + status);

  }
  /// tapjoy動画広告完走
  public void HandleVideoComplete()
  {
    Debug.Log("C#: HandleVideoComplete");
    // Recorded here and read when the placement closes, which is when the reward result is
    // reported.
    tapjoyVideoComplete = true;
  }

#endregion Tapjoy
#region UnityAdService

    //! Unity広告が再生可能か
    public bool IsCanPlayUnityAdsVideoAd () {
    if (!IsAdActive()) { return false; }
      // Unity Ads is checked through the "rewardedVideo" placement only; this class does not
      // initialise Unity Ads, so that has to happen elsewhere.
      return UnityEngine.Advertisements.Advertisement.IsReady ("rewardedVideo");
    }

  //! Unity広告を再生する
    public void PlayUnityAdsVideoAd () {
    if (!IsAdActive()) { return; }
    if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) {

        // Passes HandleShowResult as the result callback, which turns the outcome into a
        // CompleteVideoAd call.
        var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
        UnityEngine.Advertisements.Advertisement.Show ("rewardedVideo", options);
      }
    }

    /// Unity広告表示
    /// \param result 再生結果
    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
      // Only Finished counts as success; Skipped and Failed both report false.
      switch (result)
      {
      case UnityEngine.Advertisements.ShowResult.Finished:
          Debug.Log("The ad was successfully shown.");
          CompleteVideoAd(true);
          break;
      case UnityEngine.Advertisements.ShowResult.Skipped:
          Debug.Log("The ad was skipped before reaching the end.");
          CompleteVideoAd(false);
          break;
      case UnityEngine.Advertisements.ShowResult.Failed:
          Debug.LogError("The ad failed to be shown.");
          CompleteVideoAd(false);
          break;
      }
    }
#endregion UnityAdService
#region AppLovin
  //! AppLovin広告が再生可能か
  public bool IsCanPlayAppLovinVideoAd () {
    if (!IsAdActive()) { return false; }
    // Either a rewarded interstitial or a preloaded interstitial video counts as ready.
    if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo()) {
      return true;
    }
    return false;
  }

    public void PlayAppLovinVideoAd () {
    if (!IsAdActive()) { return; }
    if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo()) {
      // Shows the rewarded interstitial in both ready cases; the result arrives later through
      // onAppLovinEventReceived.
      AppLovin.ShowRewardedInterstitial();
    }
  }

    //!< AppLovin
    void onAppLovinEventReceived (string ev) {
    // Receives AppLovin event strings by name; only the hidden event changes anything, the others
    // are logged.
    if(ev.Contains("REWARDAPPROVEDINFO")) {
        Debug.Log("AppLovin REWARDAPPROVEDINFO");
      }
      else if(ev.Contains("LOADEDREWARDED")) {
        Debug.Log("AppLovin LOADEDREWARDED");
      }
      else if(ev.Contains("LOADREWARDEDFAILED")) {
        Debug.Log("AppLovin LOADREWARDEDFAILED");
      }
      else if(ev.Contains("HIDDENREWARDED")) {
        Debug.Log("AppLovin HIDDENREWARDED");
        // A fresh rewarded ad is requested first, then the view is reported as successful whenever
        // the ad is hidden.
        AppLovin.LoadRewardedInterstitial();
        CompleteVideoAd(true);
      }
    }
#endregion AppLovin

#region Bead
    //! Beadが再生可能か
    public bool ShowBead () {
    if (!IsAdActive()) { return false; }
    // Returns true whenever ads are active, without checking whether Bead had an ad ready.
    bead.show480AD ();
      return true;
    }
#endregion Bead

    /// <summary>
    /// バナー広告を縦長のデバイスでうまく表示するためのbool
    /// <param name="width">たては基本4</param>
  /// <param name="height">よこは基本3</param>
    /// </summary>
    private bool IsVerticallyLongAspectRatio(float width = 4, float height = 3)
    {
      // Both sizes start at zero and are always set by one of the branches below before use.
      float screenWidth = 0f;
      float screenHeight = 0f;

      // getDensitySize goes through Android Java classes, so it is used only on Android.
      if (Application.platform == RuntimePlatform.Android) {
        // On Android the sizes are turned into density-independent pixels; because both are
        // divided by the same density, the ratio changes only by rounding.
        screenWidth = getDensitySize (Screen.width);
        screenHeight = getDensitySize (Screen.height);
      }
      else {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
      }

      // For the banner call (5, 8) the reference ratio is 0.625. A 1080x1920 screen gives 0.5625,
      // and 0.5625 / 0.625 = 0.9, so the method returns true.
      float resolution = width/height;

      float DeviceResolution = screenWidth * 1f / screenHeight;

      //スクリーン解像度の縦 / スクリーン解像度の横
      float aspectRatio = DeviceResolution / resolution;

      // Exactly 1 counts as vertically long, so a screen with the same shape as the reference
      // ratio also returns true.
      if (aspectRatio <= 1)
      {
        return true;
      }

      return false;
    }

      // density-pixelでのサイズを出す
    private static int getDensitySize( int size ){
        // DisplayMetricsオブジェクトの生成
        AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");

        // 現在のアクティビティを取得
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Reads the display metrics of the running activity through the Java bridge; this only
        // works on Android, which is why the caller checks the platform.
        AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");

        // WindowManagerの取得
        AndroidJavaObject wm = activity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");

        // displayからmetricsを取得しdensity値を取得
        display.Call("getMetrics", metrics);

        // 現在のスクリーンの画素密度
        float density = metrics.Get<float>("density");

        // Divides by the density and rounds to the nearest whole number by adding 0.5 before
        // truncating; 1080 pixels at density 3.0 gives 360.
        return (int)((size/density)+0.5f);
  }

  //! 広告が可能か(制限はternate-scites,network)
  public bool IsAdActive() {
    // Both parts are needed: isAdInit is true only after Start has set up the SDKs, and
    // IsCanNetwork is false when Awake found no network.
    return isAdInit && IsCanNetwork;
  }

  //! 言語が英語か
  public bool IsEnglishLanguage() {
    // Returns false in every case, so the house ads always use column 1 of the text tables and the
    // imNativeHouseAd textures.
    return false;
  }

  /// <summary>
  /// Values for ShowBanner and ShowImBanner; only BOTTOM and TOP create or toggle a banner.
  /// </summary>
  public enum BANNER_POS {
    BOTTOM,     //!< 下
    MIDDLE,     //!< 中央
    TOP,        //!< 上
  }

  /// <summary>
  /// Receives true for a finished view and false for a skip, failure or close without completion.
  /// </summary>
  public delegate void CompleteVideoAdCallBack (bool _success); //!< 動画視聴広告が再生完了したときに行う処理
}
