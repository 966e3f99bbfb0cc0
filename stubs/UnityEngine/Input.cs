// Stand-in for Unity's Input: the mouse (button 0) and keys the host sets for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 mousePositionValue;
		internal static bool mouseDown;
		internal static bool mouseHeld;
		internal static bool mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition
		{
			get { return mousePositionValue; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// The frame's input is over; mousePosition stays.
		internal static void Clear()
		{
			mouseDown = false;
			mouseHeld = false;
			mouseUp = false;
			keysDown.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}
}
