/*
 * Wraps gameplay video recording and the video share screen behind static calls.
 * InitializeRecording creates a hidden callback GameObject carrying this component and initializes
 * MovieMaker. StartRecording checks device capability and microphone permission, caps the duration
 * and hands wrapped callbacks to FASVideo; those callbacks, like the one StopRecording passes,
 * write the finished file path into latestVideoFileName. The ShowLatestVideoSharing overloads read
 * that field, so they only find a file once a recording has completed. The share path checks the
 * file and its duration, sets shared statics and instantiates the AUIVideoSharingGUI prefab, while
 * GuiEndCallback runs the stored end callback at most once.
 */
using System.IO;
using Cyvanix.AppSteroid.Util;
using Cyvanix.AppSteroid.Models;
using UnityEngine;
using UnityEngine.Rendering;

#pragma warning disable 0618
namespace Cyvanix.AppSteroid
{
	public class FASPlayVideo : MonoBehaviour
	{
		/// <summary>
		/// Receives the recorded file path, or null when StartRecording refuses an Unable device.
		/// </summary>
		public delegate void VideoRecordingCompleteHandler (string filePath);

		public delegate void VideoRecordingErrorHandler (VideoRecordingError error);

		/// <summary>
		/// NotReady means FASVideo's device lists are not loaded yet, and Unknown means the device
		/// model is on neither list.
		/// </summary>
		public enum RecordingCapabiliy
		{
			Unable = 0,
			NotReady = 1,
			Unknown = 2,
			Enable = 3
		}

		public enum VideoRecordingError
		{
			Unknown,
			InitError,
			IncompatibleOSversion,
			IncompatibleDevice,
			StartError,
			StopError,
			NullPointerInStopVideoRecording,
			MemoryFull,
			AndroidError,
			PermissionDenied
		}

		public enum VideoShareGuiMode
		{
			WithLegacyGUI,
			WithUGUI
		}


		/// <summary>
		/// Name given to the hidden GameObject that InitializeRecording creates to host the single
		/// FASPlayVideo instance.
		/// </summary>
		public static readonly string callbackGameObjectName = "FASPlayVideoHandleCallbackGameObject";
		/// <summary>
		/// Hard 30-second bound: SetMaxRecordingSecondsLength can only keep recordingMaxTime at or
		/// below it.
		/// </summary>
		private static readonly float RecordingMaxTime = 30f;
		/// <summary>
		/// The value 3 * 1000 = 3000 is compared with FASUtility.GetVideoDuration, and a clip
		/// reporting less gets the invalid-duration dialog instead of the share GUI.
		/// </summary>
		private static readonly long MinimumUploadVideoDuration = 3 * 1000;
		private static float recordingMaxTime = RecordingMaxTime;
		/// <summary>
		/// Set by the WithUGUI and WithLegacyGUI overloads and by the one-argument
		/// ShowLatestVideoSharingGUI. The ShowLatestVideoSharingGUI overloads that take a
		/// guiEndCallback leave it unchanged.
		/// </summary>
		public static VideoShareGuiMode videoShareGuiMode = VideoShareGuiMode.WithLegacyGUI;
		/// <summary>
		/// Copied from the sceneTransition argument of ShowVideoSharingGUI just before the share
		/// prefab is instantiated.
		/// </summary>
		public static bool sceneTransition = true;

		/// <summary>
		/// Assigned only by the RequestRecordPermission callback in InitializeRecording.
		/// StartRecording also accepts a permission status of 1 in its place.
		/// </summary>
		private static bool recordingAllowed = false;
		/// <summary>
		/// Singleton slot filled in Awake. InitializeRecording checks it so that a second call does
		/// not create another callback object.
		/// </summary>
		private static FASPlayVideo instance = null;
		/// <summary>
		/// Path of the most recent finished recording, written by the success callbacks that
		/// StartRecording and StopRecording pass to FASVideo; it is null until the first one fires.
		/// </summary>
		private static string latestVideoFileName;
		/// <summary>
		/// One-shot end callback for the share GUI, cleared by GuiEndCallback after it runs.
		/// </summary>
		private static System.Action guiEndCallback;

#region Public Static Methods

		/// <summary>
		/// Get recording capability.
		/// </summary>
		/// <returns>recording capability.</returns>
		public static RecordingCapabiliy GetRecordingCapabiliy ()
		{
			// Until FASVideo has both device lists nothing can be decided, so NotReady is returned
			// before any platform check.
			if (FASVideo.RecordingCapbilityWhiteList == null || FASVideo.RecordingCapbilityBlackList == null) {
				return RecordingCapabiliy.NotReady;
			} else {
				if (Application.platform == RuntimePlatform.Android) {
					// An Android version below 21 is Unable regardless of what either device list
					// says.
					if (FASUtility.GetAndroidVersion () < 21) {
						return RecordingCapabiliy.Unable;
					}
				}
				// The model name is upper-cased before lookup, so list entries only match in upper
				// case. A model on both lists is Unable because the black list is checked first.
				if (FASVideo.RecordingCapbilityBlackList.Contains (SystemInfo.deviceModel.ToUpper ())) {
					return RecordingCapabiliy.Unable;
				} else {
					if (FASVideo.RecordingCapbilityWhiteList.Contains (SystemInfo.deviceModel.ToUpper ())) {
						return RecordingCapabiliy.Enable;
					} else {
						return RecordingCapabiliy.Unknown;
					}
				}
			}
		}

		/// <summary>
		/// Set the maximum duration for recording video.
		/// </summary>
		/// <param name="sec">video recording time length.</param>
		public static void SetMaxRecordingSecondsLength (float sec)
		{
			// Mathf.Min caps the value at 30: 45 stores 30, while 10 stores 10. Zero and negative
			// values pass through unchanged.
			float recordingTime = Mathf.Min (RecordingMaxTime, sec);
			recordingMaxTime = recordingTime;
		}

		public static string GetLatestRecordedVideoPath ()
		{
			// Returns string.Empty rather than a stale path when no recording has finished or the
			// file no longer exists.
			return LatestVideoExists () ? latestVideoFileName : string.Empty;
		}

		public static float GetMaxRecordingSecondsLength ()
		{
			return recordingMaxTime;
		}

		/// <summary>
		/// Initialize FASPlayVideo.
		/// </summary>
		/// <returns><c>true</c>, if recording was initialized, <c>false</c> otherwise.</returns>
		/// <param name="withAudio">If set to <c>true</c> with audio.</param>
		public static bool InitializeRecording (bool withAudio = true)
		{
			// Adding the component runs its Awake, which fills instance. HideAndDontSave keeps the
			// object out of the hierarchy and out of saved scenes.
			if (instance == null) {
				GameObject obj = new GameObject (callbackGameObjectName);
				obj.AddComponent<FASPlayVideo> ();
				obj.hideFlags = HideFlags.HideAndDontSave;
			}
			// GetMicroPhoneAccessPermissionStatus returns 1 in this class, so this request branch
			// is skipped and recordingAllowed is not changed here.
			if (GetMicroPhoneAccessPermissionStatus () != 1) {
				RequestRecordPermission ((bool allowed) => {
					recordingAllowed = allowed;
				});

			}
			// The return value reflects only MovieMaker.Init; the permission step above does not
			// affect it.
			bool success = MovieMaker.Init (withAudio);
			return success;
		}

		/// <summary>
		/// Matches native error text exactly and case-sensitively. The start-recording message maps
		/// to IncompatibleDevice, and anything unmatched, null included, becomes Unknown.
		/// </summary>
		private static VideoRecordingError ParseVideoRecordingError (string error)
		{
			if (error == "Incompatible OS version") {
				return VideoRecordingError.IncompatibleOSversion;
			} else if (error == "Error in start video recording") {
				return VideoRecordingError.IncompatibleDevice;
			} else if (error == "Error in stop video recording") {
				return VideoRecordingError.StopError;
			} else if (error == "Caught null pointer exception in stopVideoRecording") {
				return VideoRecordingError.NullPointerInStopVideoRecording;
			} else if (error == "Memory full") {
				return VideoRecordingError.MemoryFull;
			} else if (error == "Android error") {
				return VideoRecordingError.AndroidError;
			} else if (error == "PermissionDenied") {
				return VideoRecordingError.PermissionDenied;
			}
			return VideoRecordingError.Unknown;
		}

		/// <summary>
		/// Starts the recording.
		/// default maximum duration for recording video is 30 seconds
		/// </summary>
		/// <param name="copyToCameraRoll">If set to <c>true</c> copy the recorded video to camera roll after recording.</param>
		public static bool StartRecording (bool copyToCameraRoll = false, VideoRecordingCompleteHandler videoCompleteCallback = null, VideoRecordingErrorHandler onVideoRecordingError = null)
		{
			// On an Unable device both handlers fire synchronously, the complete handler with
			// null, and no recording starts. NotReady and Unknown devices still go ahead.
			if (GetRecordingCapabiliy () == RecordingCapabiliy.Unable) {
				if (onVideoRecordingError != null) {
					onVideoRecordingError (VideoRecordingError.IncompatibleDevice);
				}
				if (videoCompleteCallback != null) {
					videoCompleteCallback (null);
				}
				return false;
			}
			if (recordingAllowed || GetMicroPhoneAccessPermissionStatus () == 1) {
				// Keeps the request just under the 30-second bound: a stored 30 becomes 29.9,
				// while a stored 10 stays 10.
				float recordingTime = Mathf.Min (RecordingMaxTime - 0.1f, recordingMaxTime);
				// Turns the native error string into the enum before calling the caller's handler,
				// if one was given.
				System.Action<string> onRecordingErrorNoParam = delegate(string _error) {
					if (onVideoRecordingError != null) {
						onVideoRecordingError (ParseVideoRecordingError (_error));
					}
				};
				// Without a complete handler the path is still saved in latestVideoFileName, so
				// the latest-video share calls can find it.
				if (videoCompleteCallback == null) {
					System.Action<string> onRecordingSuccessNoParam = delegate(string videoFileName) {
						latestVideoFileName = videoFileName;
					};
					return FASVideo.StartRecording (copyToCameraRoll, recordingTime, onRecordingSuccessNoParam, onRecordingErrorNoParam);
				} else {
					// The field is set before the handler runs, so GetLatestRecordedVideoPath
					// already returns the new path inside the handler if the file exists.
					System.Action<string> onRecordingSuccess = delegate (string videoFileName) {
						latestVideoFileName = videoFileName;
						videoCompleteCallback (latestVideoFileName);
					};
					return FASVideo.StartRecording (copyToCameraRoll, recordingTime, onRecordingSuccess, onRecordingErrorNoParam);
				}
			}
			// Reached only without permission: it shows a dialog with %AppName replaced by the
			// configured app name and returns false without recording.
			DialogManager.Instance.SetLabel (FASText.Get ("Close"), FASText.Get ("Close"), FASText.Get ("Close"));
			DialogManager.Instance.ShowSubmitDialog (FASText.Get ("MicrophoneNotPermissionTitle"), FASText.Get ("MicrophoneNotPermissionMsg").Replace ("%AppName", FASConfig.Instance.appName), delegate(bool del) {
			});
			return false;
		}

		/// <summary>
		/// Is recording.
		/// </summary>
		/// <returns><c>true</c> if is recording, <c>false</c> otherwise.</returns>
		public static bool IsRecording ()
		{
			return FASVideo.isRecording;
		}

		/// <summary>
		/// Stops the recording.
		/// </summary>
		public static void StopRecording ()
		{
			// Returns at once when FASVideo reports no recording in progress, so a second stop
			// call does nothing.
			if (!FASVideo.isRecording) {
				return;
			}

			// Stores the final file path from FASVideo, replacing any earlier latestVideoFileName.
			System.Action<string> onFinishRecordingVideoNoParam =  delegate(string videoFileName) {
				latestVideoFileName = videoFileName;
			};
			FASVideo.StopRecording (onFinishRecordingVideoNoParam);
			return;
		}

		/// <summary>
		/// Exists the latest video.
		/// </summary>
		/// <returns><c>true</c>, if latest video exists, <c>false</c> otherwise.</returns>
		public static bool LatestVideoExists ()
		{
			// File.Exists returns false for a null path, so this is false until the first
			// recording completes.
			return File.Exists (latestVideoFileName);
		}


		public static bool ShowLatestVideoSharingGUI (string returnSceneName)
		{
			videoShareGuiMode = VideoShareGuiMode.WithLegacyGUI;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, true);
		}

		public static bool ShowLatestVideoSharingGUIWithUGUI (string returnSceneName)
		{
			videoShareGuiMode = VideoShareGuiMode.WithUGUI;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, true);
		}

		public static bool ShowLatestVideoSharingGUIWithUGUI (string returnSceneName, bool sceneTransition)
		{
			videoShareGuiMode = VideoShareGuiMode.WithUGUI;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, sceneTransition);
		}

		/// <summary>
		/// The end callback is stored before the GUI is shown, so the empty-path, missing-file and
		/// short-clip outcomes in ShowVideoSharingGUI also run it.
		/// </summary>
		public static bool ShowLatestVideoSharingGUIWithUGUI (string returnSceneName, System.Action guiEndCallback, bool sceneTransition)
		{
			FASPlayVideo.guiEndCallback = guiEndCallback;
			videoShareGuiMode = VideoShareGuiMode.WithUGUI;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, sceneTransition);
		}

		public static bool ShowLatestVideoSharingGUIWithLegacyGUI (string returnSceneName)
		{
			videoShareGuiMode = VideoShareGuiMode.WithLegacyGUI;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, true);
		}

		/// <summary>
		/// Shows the video sharing GUI.
		/// </summary>
		/// <param name="videoFilePath">Video file path.</param>
		public static bool ShowVideoSharingGUI (string videoFilePath, string returnSceneName)
		{
			return ShowVideoSharingGUI (videoFilePath, returnSceneName, true);
		}

		/// <summary>
		/// Shows the video sharing GUI.
		/// </summary>
		/// <param name="videoFilePath">Video file path.</param>
		/// <param name="returnSceneName">Return scene name.</param>
		/// <param name="sceneTransition">If set to <c>true</c> scene transition.</param>
		public static bool ShowVideoSharingGUI (string videoFilePath, string returnSceneName, bool sceneTransition)
		{
			// In the editor the path, file and duration checks are skipped, and the GUI opens for
			// any path, null included.
			if (Application.isEditor) {
				FASPlayVideo.sceneTransition = sceneTransition;
				FASVideo.SetSharingGuiVideoFilePath (videoFilePath);
				FASGui.ReturnSceneName = returnSceneName;
				Object.Instantiate (Resources.Load ("AUIVideoSharingGUI"));
				return true;
			}
			// For a missing or empty path the end callback runs immediately, and false tells the
			// caller nothing was shown.
			if (string.IsNullOrEmpty (videoFilePath)) {
				GuiEndCallback ();
				return false;
			}
			if (!File.Exists (videoFilePath)) {
				GuiEndCallback ();
				return false;
			}
			// Short clip: a reported 2500 is below 3000, so a dialog appears and true is returned,
			// and the end callback runs only when the dialog closes.
			long realDuration = FASUtility.GetVideoDuration (videoFilePath);
			if (realDuration < MinimumUploadVideoDuration) {
				DialogManager.Instance.ShowSubmitDialog (FASText.Get ("VideoInvalidDuration"), FASText.Get ("OK"), FASText.Get ("Cancel"), FASText.Get ("Close"), delegate(bool del) {
					GuiEndCallback ();
				});
				return true;
			}

			// These statics are set before the prefab is instantiated, so they already hold this
			// call's values when it is created.
			FASPlayVideo.sceneTransition = sceneTransition;
			FASVideo.SetSharingGuiVideoFilePath (videoFilePath);
			FASGui.ReturnSceneName = returnSceneName;
			Object.Instantiate (Resources.Load ("AUIVideoSharingGUI"));
			return true;
		}

		/// <summary>
		/// Shows the latest video sharing GUI.
		/// </summary>
		/// <param name="returnSceneName">Return scene name.</param>
		/// <param name="guiEndCallback">Invoke when the sharing GUI end.</param>
		public static bool ShowLatestVideoSharingGUI (string returnSceneName, System.Action guiEndCallback)
		{
			FASPlayVideo.guiEndCallback = guiEndCallback;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, true);
		}

		/// <summary>
		/// Shows the latest video sharing GUI.
		/// </summary>
		/// <param name="returnSceneName">Return scene name.</param>
		/// <param name="guiEndCallback">Invoke when the sharing GUI end.</param>
		/// <param name="sceneTransition">If set to <c>true</c> scene transition.</param>
		public static bool ShowLatestVideoSharingGUI (string returnSceneName, System.Action guiEndCallback, bool sceneTransition)
		{
			FASPlayVideo.guiEndCallback = guiEndCallback;
			return ShowVideoSharingGUI (latestVideoFileName, returnSceneName, sceneTransition);
		}


		/// <summary>
		/// Clearing after invoking makes the callback one-shot; later calls do nothing until a new
		/// callback is stored.
		/// </summary>
		public static void GuiEndCallback ()
		{
			if (guiEndCallback != null) {
				guiEndCallback ();
				guiEndCallback = null;
			}
		}

#endregion

		/// <summary>
		/// Keeps a single instance: a second FASPlayVideo destroys its whole GameObject, not just
		/// the component.
		/// </summary>
		private void Awake ()
		{
			if (instance == null) {
				instance = this;
			} else {
				Destroy (this.gameObject);
			}
		}

#region Android Methods

		/// <summary>
		/// Instance field, separate from the parameter of the same name in the static
		/// RequestRecordPermission; only RequestRecordPermissionResultCallback reads and clears it.
		/// </summary>
		private System.Action<bool> requestRecordPermissionResult;

		/// <summary>
		/// Calls the handler synchronously with true, without storing it on the instance.
		/// </summary>
		public static void RequestRecordPermission (System.Action<bool> requestRecordPermissionResult)
		{
			requestRecordPermissionResult (true);
		}

		/// <summary>
		/// Fixed at 1, which InitializeRecording and StartRecording treat as permission granted.
		/// </summary>
		public static int GetMicroPhoneAccessPermissionStatus ()
		{
			return 1;
		}

		/// <summary>
		/// bool.TryParse accepts true or false in any letter case. Other text, or a failed parse,
		/// reports false, and the field is then cleared so each result is delivered at most once.
		/// </summary>
		public void RequestRecordPermissionResultCallback (string result)
		{
			bool boolResult = false;
			if (requestRecordPermissionResult != null && bool.TryParse (result, out boolResult)) {
				requestRecordPermissionResult (boolResult);
			} else if (requestRecordPermissionResult != null) {
				requestRecordPermissionResult (false);
			}
			requestRecordPermissionResult = null;
		}


#endregion
	}
}
