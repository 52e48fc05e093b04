// Stand-in for UnityEngine.Input (Unity is not here): the keys, buttons, axes and joysticks that the
// host sets through EngineHost; a press or release counts as "down"/"up" for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, A, D, S, W, X, UpArrow, DownArrow, RightArrow, LeftArrow, RightControl }

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> pressed = new HashSet<string>();
		internal static HashSet<string> released = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];

		internal static void set(string name, bool down)
		{
			if (down == held.Contains(name)) return;
			if (down) { held.Add(name); pressed.Add(name); } else { held.Remove(name); released.Add(name); }
		}

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		public static bool GetButton(string buttonName) { return held.Contains("button " + buttonName); }

		public static bool GetButtonDown(string buttonName) { return pressed.Contains("button " + buttonName); }

		public static bool GetButtonUp(string buttonName) { return released.Contains("button " + buttonName); }

		public static string[] GetJoystickNames() { return joysticks; }

		public static bool GetKey(KeyCode key) { return held.Contains("key " + key); }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains("key " + key); }

		public static bool GetKeyUp(KeyCode key) { return released.Contains("key " + key); }
	}
}
