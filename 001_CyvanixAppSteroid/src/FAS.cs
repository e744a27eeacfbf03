/*
 * Bootstraps the SDK and runs its startup sequence from a hidden GameObject that persists across
 * scenes. Init checks the stored SDK version, requires an appId and secret key, fills in default
 * orientation, fonts and push settings, and creates the single instance together with a
 * Dispatcher. It also wipes stored users and caches when the app id or environment differs from
 * the last run. Start then waits for provisioning, fetches app preferences and an ad session, and
 * logs in or signs up. After login it loads hidden users and deleted pair groups, sends launch
 * stats and fetches the official user; on mobile it registers push, and with video enabled it
 * loads the capability device lists. Failed requests are mostly retried with a delay that doubles
 * from 1 to at most 256 seconds, and the results land in static fields such as Host,
 * AppPreference, AdSessionId and OfficialUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;
using Cyvanix.AppSteroid.Util;

namespace Cyvanix.AppSteroid
{
	public class FAS : MonoBehaviour
	{

		// This is FAS framework version.
		public static readonly string Version = "1.2.5";
		public static readonly float VersionNum = 1.2f;

        //network
        public static readonly string SchemeHttps = "https";
        public static string Host = string.Empty;
        public static string VideoUploadHost = string.Empty;
        
        //Header
        public static readonly string ReqestHeaderFieldAccept = "Accept";
        public static readonly string HeaderAcceptMediaType = "application/vnd.cyvanix-v1+json";
        public static readonly string HeaderApplicationId = "X-Cyvanix-Application-Id";
        public static readonly string HeaderApplicationVersion = "X-Cyvanix-Application-Version";
        public static readonly string HeaderDeviceTrackableId = "X-Cyvanix-Device-Trackable-Id";
        public static readonly string HeaderDeviceId = "X-Cyvanix-Device-Id";
        public static readonly string HeaderDevicePlatform = "X-Cyvanix-Device-Platform";
        public static readonly string HeaderDeviceSystemVersion = "X-Cyvanix-Device-System-Version";
        public static readonly string HeaderDeviceModel = "X-Cyvanix-Device-Model-Name";
        public static readonly string HeaderDeviceLocale = "X-Cyvanix-Device-Locale";
        public static readonly string HeaderSessionToken = "X-Cyvanix-Session-Token";
        public static readonly string HeaderSignature = "X-Cyvanix-Signature";
        public static readonly string HeaderSDKVersion = "X-Cyvanix-SDK-Version";
        public static readonly string HeaderSessionId = "X-Cyvanix-Session-Id";
        public static readonly string HeaderContentType = "Content-Type";
		//Platform
        public static readonly string PlatformIOS = "Unity-iOS";
        public static readonly string PlatformAndroid = "Unity-Android";
        
		public static readonly uint DefaultPageNumber = 1;

		public static readonly string ProvisioningEndPoint = "https://provisioning.example/";

		/// <summary>
		/// Starts as an empty preference so reads before the server response don't hit null;
		/// GetAppPreference replaces it on success.
		/// </summary>
		public static AppPreference AppPreference = new AppPreference ();
		public static string AdSessionId = string.Empty;

		/// <summary>
		/// Captured once, when the class is first initialized.
		/// </summary>
		public static string persistentDataPath = Application.persistentDataPath;

		public static User OfficialUser;

		#region Enums

		// Please set Unity Version you used.
		public enum BuildUnityVersion
		{
			UNITY_4,
			UNITY_5
		}

		public static BuildUnityVersion BuildFor ()
		{
			return BuildUnityVersion.UNITY_5;
		}

		#endregion

		// The instance of this singleton
		private static FAS instance;

		protected FASClient client;
		protected User currentUser;

		public static FAS Instance {
			get {
				return instance;
			}
		}

		public WWWRunner WWWRunner { get; protected set; }

		public FASClient Client {
			get {
				return client;
			}
		}

		/// <summary>
		/// Goes through Instance, which stays null until Init has created the component, so using
		/// this earlier throws a NullReferenceException.
		/// </summary>
		public static User CurrentUser {
			get {
				return Instance.Client.User;
			}
			set {
				instance.client.User = value;
			}
		}

		/// <summary>
		/// Set only by a successful GetProvisioning; Init returns early once it is true and Start
		/// waits on it.
		/// </summary>
		public static bool ProvisioningIsReday { get; protected set; }

		public static Error initializeError;

        /// <summary>
        /// Id of the last direct message shown, so the same message is not shown twice in a row.
        /// </summary>
        private static string shownDirecetMessageId = string.Empty;

		/// <summary>
		/// Time.time at the last successful stats send; SendPlayerStats measures play time from
		/// here.
		/// </summary>
		private float launchBaseTime;
        /// <summary>
        /// Launches and resumes counted locally but not yet reported by SendPlayerStats.
        /// </summary>
        private uint launchCount;
        /// <summary>
        /// Seconds of play carried over from the previous run through PlayerPrefs, written in
        /// OnDestroy.
        /// </summary>
        private float unrepotedLaunchTime;
		/// <summary>
		/// Set by Init when the stored provisioning environment differs from the configured one.
		/// </summary>
		public bool environmentChanged = false;

        private bool getAppPreferenceRunning = false;

		#region Inspector

		public enum GuiType
		{
			Version1,
			Legacy
		}

		public enum LogLevels
		{
			Verbose,
			Warning,
			Error,
			None,
		}

		public enum ProvisioningEnvironment
		{
			Production,
			Development
		}

		#endregion

		public string Uuid {
			get {
				return FASConfig.Instance.appId;
			}
		}

		/// <summary>
		/// Calling again after provisioning has succeeded does nothing, and Initialize creates the
		/// instance only once.
		/// </summary>
		public static void Init ()
		{
			if (ProvisioningIsReday) {
				return;
			}

			// Runs before the key check, so a version change clears the text cache even when the
			// configuration is incomplete.
			ValidateVersion ();

            // Without both keys no instance is created, so Instance and CurrentUser stay unusable.
            if(string.IsNullOrEmpty(FASConfig.Instance.appId) || string.IsNullOrEmpty(FASConfig.Instance.secretKey))
            {
                return;
            }

            // default orientation setting if orientation is not selected.
			if (FASConfig.Instance.orientation == ScreenOrientation.Unknown) {
				FASConfig.Instance.orientation = ScreenOrientation.AutoRotation;
                // An unset orientation becomes auto-rotation with all four orientations allowed.
                FASConfig.Instance.portrait = FASConfig.Instance.portraitUpsideDown = FASConfig.Instance.landscapeLeft = FASConfig.Instance.landscapeRight = true;
			}

			// Load default fonts from Resource/Fonts folder, if lightFont ~ extraboldFont had not been set
			if (FASConfig.Instance.lightFont == null)
				FASConfig.Instance.lightFont = Resources.Load ("Fonts/Koruri-Light") as Font;
			if (FASConfig.Instance.regularFont == null)
				FASConfig.Instance.regularFont = Resources.Load ("Fonts/Koruri-Regular") as Font;
			if (FASConfig.Instance.semiboldFont == null)
				FASConfig.Instance.semiboldFont = Resources.Load ("Fonts/Koruri-Semibold") as Font;
			if (FASConfig.Instance.boldFont == null)
				FASConfig.Instance.boldFont = Resources.Load ("Fonts/Koruri-Bold") as Font;
			if (FASConfig.Instance.extraboldFont == null)
				FASConfig.Instance.extraboldFont = Resources.Load ("Fonts/Koruri-Extrabold") as Font;

            // auto gcm initialize
			if (!string.IsNullOrEmpty(FASConfig.Instance.gcmProjectNumber) && !string.IsNullOrEmpty(FASConfig.Instance.gcmApiKey)) {
				RemoteNotificationAndroid.SetIdAndApiKey (FASConfig.Instance.gcmProjectNumber, FASConfig.Instance.gcmApiKey);
			}

			// Awake runs during AddComponent, so the client and runner exist once this returns,
			// and the FAS.Instance use below depends on this order.
			Initialize ();

			// The stored marker is the appId passed through Cipher.Encrypt keyed with itself. If
			// Cipher.Decrypt with the current appId does not give it back, signed-up users and the
			// local key-value DB are deleted and the marker is rewritten. An empty marker, as on
			// first run, is only written.
			string uuid = PlayerPrefs.GetString ("AppSteroidUUID", string.Empty);
			if (! string.IsNullOrEmpty (uuid)) {
				if (Cipher.Decrypt (uuid, FASConfig.Instance.appId) != FASConfig.Instance.appId) {
                    // You overwrote appId?
                    // Something wrong
                    // Delete All USERS
                    UserService.DeleteSignUpUserList ();
					KeyValueDataStorageService.DeleteLocalDB ();
                    //Set new uuid.
                    PlayerPrefs.SetString ("AppSteroidUUID", Cipher.Encrypt (FASConfig.Instance.appId, FASConfig.Instance.appId));
				}
			} else {
				PlayerPrefs.SetString ("AppSteroidUUID", Cipher.Encrypt (FASConfig.Instance.appId, FASConfig.Instance.appId));
			}

			// On the first run the environment is only recorded; a later change drops signed-up
			// users, the access token and its expiry, and the text cache.
			string prefEnv = PlayerPrefs.GetString("FASEnvironment", string.Empty);
			if(string.IsNullOrEmpty(prefEnv)){
				PlayerPrefs.SetString("FASEnvironment", FASConfig.Instance.environment.ToString());
			}else if(prefEnv != FASConfig.Instance.environment.ToString()){
				FAS.Instance.environmentChanged = true;
				UserService.DeleteSignUpUserList();
				PlayerPrefs.DeleteKey("AccessToken");
				PlayerPrefs.DeleteKey("ExpiresAt");
				TextCache.Clear();
				PlayerPrefs.SetString("FASEnvironment", FASConfig.Instance.environment.ToString());
			}

			if(FASConfig.Instance.videoEnable && FASConfig.Instance.autoInitializeVideoRecording){
				FASPlayVideo.InitializeRecording(FASConfig.Instance.videoRecordingWithAudio);
			}
		}

		/// <summary>
		/// Clears the text cache whenever the stored SDK version string differs from Version,
		/// including the first run.
		/// </summary>
		private static void ValidateVersion(){
			if (PlayerPrefs.GetString ("FASVersion", string.Empty) != FAS.Version) {
				TextCache.Clear ();
				PlayerPrefs.SetString ("FASVersion", FAS.Version);
			}
		}

		/// <summary>
		/// Keeps the component across scene loads and hides its object from the hierarchy and from
		/// saving.
		/// </summary>
		private void Awake ()
		{
			DontDestroyOnLoad (this);
			gameObject.hideFlags = HideFlags.NotEditable | HideFlags.DontSave | HideFlags.HideInHierarchy;

			WWWRunner = new WWWRunner (this);
			client = new FASClient (this);

			new GameObject("MemoryWarningReciever").AddComponent<MemoryWarningReciever>();

			// A device language tag that differs from the stored one clears the access token and
			// cache before it is stored.
			locale = Locale.GetLanguageTag ();
			if (locale != PlayerPrefs.GetString ("FASLocale", string.Empty)) {
				UserService.ClearAccessTokenAndCache ();
				PlayerPrefs.SetString ("FASLocale", locale);
			}
		}

		private static void Initialize ()
		{
			if (instance != null) {
				return;
			}
			GameObject go = new GameObject ("FAS");
			instance = go.AddComponent<FAS> ();
			go.AddComponent<Dispatcher> ();
		}

		/// <summary>
		/// Default only; Awake overwrites it with the device language tag.
		/// </summary>
		public string locale = Locale.DefaultLocale;

		/// <summary>
		/// Subscription follows the enabled state, so direct-message taps are handled only while
		/// this component is enabled.
		/// </summary>
		private void OnEnable ()
		{
			FASEvent.OnTapDirectMessageCreated += OnTapDirectMessageCreated;
		}

		private void OnDisable ()
		{
			FASEvent.OnTapDirectMessageCreated -= OnTapDirectMessageCreated;
		}

		IEnumerator Start ()
		{
            StartCoroutine(GetProvisioning(0f));

			// Yields a frame at a time until the provisioning callback sets the flag, so the
			// following requests start only after Host is set.
			while (!ProvisioningIsReday) {
				yield return 1;
			}

            StartCoroutine(GetAppPreference(0f));
            StartCoroutine(GetAdSessionId(0f));

			// Login comes from the LogIn or SignUp chain that GetAppPreference starts, so this
			// loop can wait across several retries.
			while (!FASUser.IsLoggedIn ()) {
                yield return 1;
			}

            // The loads are only started; their results are discarded here.
            FASUser.LoadHiddenUsers((List<User> hiddenUsers) => { });
            FASGroup.LoadDeletedPairGroups((List<string> deletedPairGroupIds) => { });

            // repository unreportted launchtime from user data
            unrepotedLaunchTime = PlayerPrefs.GetFloat("unrepotedLaunchTime", 0f);

			// send player stats
            if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // register Push
                if (FASConfig.Instance.registerPushRequestOnStart)
                {
                    StartCoroutine(PushRegisterCoroutine(0f));
                }

                // Counts this launch. Counting and stats are limited to Android and iOS players.
                launchCount++;

                StartCoroutine(SendPlayerStats(0f));
            }

            // get official user
            StartCoroutine(GetOfficialUserCoroutine(0f));

            // ready video recoding
            if (FASConfig.Instance.videoEnable)
            {
                // Requests both lists, the true one and the false one, each retried on its own.
                StartCoroutine(ReadyVideoRecordingCapbilityDeviceList(true, 0f));
                StartCoroutine(ReadyVideoRecordingCapbilityDeviceList(false, 0f));
            }
		}
        /// <summary>
        /// On success it stores the preference, copies the default user name, and then logs in if
        /// any signed-up users are stored locally. Otherwise it signs up when name generation is
        /// enabled, and if not it only logs a message.
        /// </summary>
        private IEnumerator GetAppPreference(float waitTime)
        {
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            // If it is running, do nothing.
            if(getAppPreferenceRunning)
            {
                yield break;
            }

            FASUtility.GetAppPreference(FASConfig.Instance.appId, (AppPreference appPreference, Error error) =>
            {
                // A failure is retried with the back-off and keeps the loaded preference; only a
                // success replaces it.
                if (error != null)
                {
                    // The delay doubles from 1 second: 0 gives 1, then 2, 4 and so on, capped at
                    // 256.
                    StartCoroutine(GetAppPreference(Mathf.Min(256f, waitTime != 0f ? waitTime * 2f : 1f)));
                }
                else
                {
                    getAppPreferenceRunning = false;

                    AppPreference = appPreference;
                    FASConfig.Instance.defaultUserName = appPreference.DefaultUserName;

                    List<User> users = FASUser.LoadSignedUpUsers();
                    if (users.Count > 0)
                    {
                        StartCoroutine(LogIn(0F));
                    }
                    else if (AppPreference.EnableUserNameGeneration)
                    {
                        StartCoroutine(SignUp(0f));
                    }
                    else
                    {
                        Debug.Log("Auto sign up feature is not allowed. Please check the web console settings.");
                    }
                }
            });
        }
		/// <summary>
		/// On success the id is kept in AdSessionId; a failure retries with the doubling delay.
		/// </summary>
		private IEnumerator GetAdSessionId (float waitTime)
		{
			if (waitTime > 0f) {
                yield return new WaitForSeconds(waitTime);
			}

			FASAdvertisement.GenerateSession ((string id, Error error) => {
				if (error == null) {
					AdSessionId = id;
				} else {
					StartCoroutine(GetAdSessionId (Mathf.Min(256f, waitTime != 0f ? waitTime * 2 : 1f)));
				}
			});
		}

		/// <summary>
		/// Waits even when waitTime is 0, and logs a failure only at Verbose level before retrying.
		/// </summary>
		private IEnumerator GetSkinCoroutine (float waitTime)
		{
            yield return new WaitForSeconds(waitTime);

            FASUtility.GetSkin((Error error) =>
            {
                if (error != null)
                {
                    if (FASConfig.Instance.logLevel <= FAS.LogLevels.Verbose)
                    {
                        Debug.LogError("GetSkin Error : " + error);
                    }

                    StartCoroutine(GetSkinCoroutine(Mathf.Min(256f, waitTime != 0f ? waitTime * 2f : 1f)));
                }
            });
		}

        private IEnumerator PushRegisterCoroutine(float waitTime)
        {
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            // Also checked on every retry, so registration is attempted only while a user is
            // logged in.
            while(!FASUser.IsLoggedIn())
            {
                yield return 1;
            }
            FASNotification.RegisterRemoteNotification((Error e) =>
            {
                if (e != null)
                {
                    if (FASConfig.Instance.logLevel <= FAS.LogLevels.Error)
                    {
                        Debug.LogError("RegisterRemoteNotification : " + e);
                    }

                    StartCoroutine(PushRegisterCoroutine(Mathf.Min(256f, waitTime != 0f ? waitTime * 2f : 1f)));
                }
                else
                {
                    Debug.Log("RegisterRemoteNotification : Done");
                }
            });
        }

        private IEnumerator GetOfficialUserCoroutine(float waitTime)
        {
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            FASUser.GetOfficialUser((User user, Error error) =>
            {
                if (error != null)
                {
                    if(FASConfig.Instance.logLevel <= FAS.LogLevels.Error)
                    {
                        Debug.LogError("GetOfficialUser Error : " + error);
                    }

                    StartCoroutine(GetOfficialUserCoroutine(Mathf.Min(256f, waitTime != 0f ? waitTime * 2f : 1f)));
                }
                else
                {
                    // Kept in the static OfficialUser for the rest of the session.
                    OfficialUser = user;
                }
            });
        }

		private IEnumerator GetProvisioning (float waitTime)
		{
            // Started with 0, this waits 1 second. The retry below passes the same waitTime back,
            // so every attempt waits the same 1 second rather than doubling.
            yield return new WaitForSeconds(Mathf.Min(256f, waitTime != 0f ? waitTime * 2 : 1f));

			FASUtility.GetProvisioning (
				FASConfig.Instance.appId,
				FASConfig.Instance.environment,
				delegate(string apiHost, string sipHost, string videoUploadHost, Error error) {

					if (error != null) {
						// Sorry, there were error when preinitializing. Maybe it have too many requests.
						initializeError = error;
						if(FASConfig.Instance.logLevel <= LogLevels.Error)
						Debug.LogError ("Error GetProvisioning : " + error.ToString ());

						StartCoroutine(GetProvisioning(waitTime));

					} else {
						Host = apiHost;
                        VideoUploadHost = videoUploadHost;

						ProvisioningIsReday = true;
						// When the API host differs from the last saved one, the user is logged
						// out and the new host is saved. Sessions from the old host are therefore
						// not reused.
						string host = FASUtility.LoadLatestApiHost ();
						if (host != apiHost) {
							FASUser.LogOut ();
							FASUtility.SaveLatestApiHost (apiHost);
						}
					}
				}
			);
		}

		/// <summary>
		/// A successful sign-up goes straight on to LogIn, which completes the automatic login
		/// chain.
		/// </summary>
		private IEnumerator SignUp (float waitTime)
		{
            yield return new WaitForSeconds(waitTime);

			FASUser.SignUp ((User user, Error e) => {
				if (e != null) {
					StartCoroutine(SignUp(Mathf.Min(256f, waitTime != 0f ? waitTime * 2 : 1f)));
				} else {
					if(FASConfig.Instance.logLevel <= LogLevels.Verbose)
					Debug.Log("Sign up done.");

					StartCoroutine(LogIn(0f));
				}
			});
		}

		/// <summary>
		/// Relogs the stored user. Success loads the skin; failure retries with the doubling delay.
		/// </summary>
		private IEnumerator LogIn (float waitTime)
		{
            yield return new WaitForSeconds(waitTime);

			FASUser.RelogIn ((Error e) => {
				if (e != null) {
					StartCoroutine(LogIn(Mathf.Min(256f, waitTime != 0f ? waitTime * 2 : 1f)));
				} else {
					if(FASConfig.Instance.logLevel <= LogLevels.Verbose)
					Debug.Log("AppSteroid Log in : Success!");
					
					StartCoroutine(GetSkinCoroutine(0f));
				}
			});
		}

        /// <summary>
        /// Reports totals, not increments: the server's launch count plus the local count, and the
        /// server's launch time plus the local seconds. A failure logs the error and schedules no
        /// retry, so the local counts grow until the next send.
        /// </summary>
        private IEnumerator SendPlayerStats (float waitTime)
        {
            while (!FASUser.IsLoggedIn ()) {
                yield return 1;
            }
            if (waitTime > 0f) {
                yield return new WaitForSeconds(waitTime);
            }
            // make for UI objects
            yield return 1;

            FASUser.GetAccount ((User user, Error error) => {
                if (error !=null) {
                    Debug.LogError ("SendPlayerStats GetAccount : " + error.ToString ());
                } else {
                    // Example: Time.time 30, launchBaseTime 0 and 12.5 carried seconds give 42.5,
                    // which the uint cast turns into 42 added seconds; the clamp keeps a negative
                    // value out of that cast.
                    float _launchTime = Time.time - launchBaseTime + unrepotedLaunchTime;
                    if ( _launchTime < 0f ) {
                        _launchTime = 0f;
                    }

                    FASUser.SendStats (user.LaunchCount + launchCount, user.LaunchTime + (uint)_launchTime, (User _user, Error _error) => {
                        if (_error == null) {
                            // Success resets the base time and local counters, including the saved
                            // carry-over, so the next send starts from zero.
                            launchBaseTime = Time.time;
                            launchCount = 0;
                            unrepotedLaunchTime = 0f;

                            PlayerPrefs.SetFloat ("unrepotedLaunchTime", 0f);
                        } else {
                            Debug.LogError ("SendStats Error : " + _error.ToString ());
                        }
                    } );
                }
            });
        }

        private IEnumerator ReadyVideoRecordingCapbilityDeviceList(bool capability, float waitTime)
        {
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            FASVideo.ReadyVideoRecordingCapbilityDeviceList(capability, (Error error) =>
            {
                if (error != null)
                {
                    StartCoroutine(ReadyVideoRecordingCapbilityDeviceList(capability, Mathf.Min(256f, waitTime != 0f ? waitTime * 2f : 1f)));
                }
            });
        }

		void OnDestroy ()
		{
            // Saves the seconds since the last successful send; the next Start reads them back as
            // unrepotedLaunchTime.
            PlayerPrefs.SetFloat("unrepotedLaunchTime", Time.time - launchBaseTime);
		}

		void OnApplicationPause (bool paused)
		{
			// Pause events at frame 0 are ignored, so only a real resume counts as a launch.
			if (Time.frameCount == 0) {
				return;
			}

			if (! paused) {
				ResumeProcess ();
			}
		}

		/// <summary>
		/// Each resume counts as a launch and sends stats after 1 second. It also refetches the
		/// preference, which starts the login or sign-up chain again.
		/// </summary>
		void ResumeProcess ()
		{
			if (FASConfig.Instance.reloginOnResume) {
                FASUser.RelogIn((Error e) => { });
			}

            launchCount++;
            StartCoroutine(SendPlayerStats(1f));
            StartCoroutine (GetAppPreference (0f));
		}

		/// <summary>
		/// Nothing is shown inside the SDK's own GUI scene or for the id just shown. On iOS the
		/// full message is fetched by id before the dialog opens, while Android uses the event's
		/// own subject and text. Other platforms only record the id.
		/// </summary>
		private void OnTapDirectMessageCreated(DirectMessage dm)
		{
			if (SceneManager.GetActiveScene().name == FASGui.CyvanixGUISceneName) {
				return;
			}

            if (shownDirecetMessageId == dm.Id)
            {
                return;
            }

            shownDirecetMessageId = dm.Id;

			if(Application.platform == RuntimePlatform.IPhonePlayer){
				string dmId = dm.Id;
				FASDirectMessage.GetDirectMessage(dmId, (DirectMessage _dm, Error _error) => {
					if(_error == null){
                        DialogManager.Instance.SetLabel("OK", "OK", "OK");
                        DialogManager.Instance.ShowSubmitDialog(_dm.Subject, _dm.Text, (bool del) => { });
					}
				});
			}
			else if (Application.platform == RuntimePlatform.Android)
            {
                DialogManager.Instance.SetLabel("OK", "OK", "OK");
                DialogManager.Instance.ShowSubmitDialog(dm.Subject, dm.Text, (bool del) => { });
			}
		}
	}
}
