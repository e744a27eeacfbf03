using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using GuiSceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The community GUI: a scene of its own that ShowGUI loads over the game. The GUI scene reads
	/// the mode it was opened with and calls CloseGUI when the user leaves it; a modal GUI then
	/// goes back to the scene it was opened from, any other to ReturnSceneName, and the onEnded
	/// callback of ShowGUI runs.
	/// </summary>
	public class FASGui
	{
		public enum Mode
		{
			GAME,
			RANKING,
			RANKING_SIGNUP
		}

		public static readonly string CyvanixGUISceneName = "CyvanixGUI";

		// the game's scene that the GUI (and the video sharing GUI) returns to
		public static string ReturnSceneName = string.Empty;

		public static Mode SelectedMode { get; private set; }
		public static bool IsModal { get; private set; }

		private static string openedFromSceneName;
		private static Action onEnded;

		public static void ShowGUI(Mode guiMode, string returnScene, Mode selected, bool isModal, Action onEnded)
		{
			SelectedMode = selected;
			IsModal = isModal;
			ReturnSceneName = returnScene;
			FASGui.onEnded = onEnded;
			openedFromSceneName = GuiSceneManager.GetActiveScene().name;
			GuiSceneManager.LoadScene(CyvanixGUISceneName);
		}

		// Called by the GUI scene when the user closes it; nothing happens when no GUI is open.
		public static void CloseGUI()
		{
			if (GuiSceneManager.GetActiveScene().name != CyvanixGUISceneName) {
				return;
			}
			GuiSceneManager.LoadScene(IsModal || string.IsNullOrEmpty(ReturnSceneName) ? openedFromSceneName : ReturnSceneName);
			Action ended = onEnded;
			onEnded = null;
			if (ended != null) {
				ended();
			}
		}

		// true when a group has messages that the logged-in user has not read; false without a
		// session or when the server cannot be asked.
		public static void HasNotifcations(Action<bool> callback)
		{
			if (FAS.Instance == null || !FASUser.IsLoggedIn()) {
				callback(false);
				return;
			}
			FASGroup.GetGroupMessageGroupList((IList<Group> groups, Error error) => {
				bool unread = false;
				if (error == null) {
					foreach (Group group in groups) {
						unread |= group.UnreadCount > 0;
					}
				}
				callback(unread);
			});
		}
	}
}
