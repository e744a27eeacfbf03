/*
 * An empty utility class with no members, state or behaviour.
 */
using UnityEngine;
using Cyvanix.AppSteroid.GUIAPI;

namespace Cyvanix.AppSteroid.Gui{
	public class CyvanixGUIUtility {
	}
}
