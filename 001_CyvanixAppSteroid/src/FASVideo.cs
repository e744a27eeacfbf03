using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's side of the native screen recorder (MovieMaker): the device lists that say which
	/// models can record (loaded from the lists shipped in Resources), the recording state, and
	/// the file that the video sharing GUI opens.
	/// </summary>
	public class FASVideo
	{
		// null until loaded; upper-case model names
		public static List<string> RecordingCapbilityWhiteList;
		public static List<string> RecordingCapbilityBlackList;

		public static bool isRecording;

		// the video that the sharing GUI shows
		public static string SharingGuiVideoFilePath { get; private set; }

		// capability true loads the white list, false the black list.
		public static void ReadyVideoRecordingCapbilityDeviceList(bool capability, Action<Error> callback)
		{
			FAS.Instance.Client.VideoService.ReadyVideoRecordingCapbilityDeviceList(capability, (List<string> deviceModels, Error error) => {
				if (error == null) {
					if (capability) {
						RecordingCapbilityWhiteList = deviceModels;
					} else {
						RecordingCapbilityBlackList = deviceModels;
					}
				}
				callback(error);
			});
		}

		// Records at most maxSeconds. onDone gets the video file's path when the recording ends;
		// onError gets the recorder's error text, and false is returned when it cannot start.
		public static bool StartRecording(bool copyToCameraRoll, float maxSeconds, Action<string> onDone, Action<string> onError)
		{
			if (isRecording) {
				return false;
			}
			isRecording = MovieMaker.StartRecording(copyToCameraRoll, maxSeconds, (string path) => {
				isRecording = false;
				onDone(path);
			}, (string error) => {
				isRecording = false;
				onError(error);
			});
			return isRecording;
		}

		public static void StopRecording(Action<string> onDone)
		{
			MovieMaker.StopRecording(onDone);
			isRecording = false;
		}

		public static void SetSharingGuiVideoFilePath(string videoFilePath)
		{
			SharingGuiVideoFilePath = videoFilePath;
		}
	}
}
