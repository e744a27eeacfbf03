using System;

namespace Cyvanix.AppSteroid.Api.Gui
{
	/// <summary>
	/// The namespace of the community GUI scene's API (the GUI scene's code, not part of this
	/// source); CommunityMark imports it on the device but uses none of its types.
	/// </summary>
	public static class GuiScene
	{
	}
}
