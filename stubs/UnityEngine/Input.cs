// Stand-in for UnityEngine.Input: nothing is pressed unless a host feeds it.
// Host-side feeding surface (not Unity API):
//   Input.SetMouse(position, down) - moves the pointer and holds mouse button 0 down or up;
//       a change of the button shows as GetMouseButtonDown/Up(0) during the next frame only.
//   Input.SetKeyDown(key)          - GetKeyDown(key) is true during the next frame only.
// "The next frame" is Time.frameCount + 1 at the time of the call, so no per-frame reset is needed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> sKeyDownFrame = new Dictionary<KeyCode, int>();
		static bool sMouseDown;
		static int sMouseEdgeFrame = -1;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return sKeyDownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		public static bool GetMouseButton(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown && sMouseEdgeFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sMouseDown && sMouseEdgeFrame == Time.frameCount; }

		public static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			if (down != sMouseDown) {
				sMouseDown = down;
				sMouseEdgeFrame = Time.frameCount + 1;
			}
		}

		public static void SetKeyDown(KeyCode key) { sKeyDownFrame[key] = Time.frameCount + 1; }

		// PlayerLoop.Reset: frame numbers start again, so a press fed before must not show again
		internal static void Reset()
		{
			sKeyDownFrame.Clear();
			sMouseDown = false;
			sMouseEdgeFrame = -1;
			mousePosition = Vector3.zero;
		}
	}
}
