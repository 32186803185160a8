// Stand-in for the Unity engine, written for this project: keys and the mouse button, pressed by the
// host and down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, Menu, R }

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(); //Keys pressed for the next frame
		static bool mouse; //Left button pressed for the next frame

		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		public static void Click()
		{
			mouse = true;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse;
		}

		internal static void Release()
		{
			keys.Clear();
			mouse = false;
		}
	}
}
