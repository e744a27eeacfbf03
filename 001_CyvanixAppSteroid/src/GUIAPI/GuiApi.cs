using System;

namespace Cyvanix.AppSteroid.GUIAPI
{
	/// <summary>
	/// The namespace of the community GUI's API (the GUI scene's code, not part of this
	/// source); the game's GUI helpers import it but use none of its types.
	/// </summary>
	public static class GuiApi
	{
	}
}
