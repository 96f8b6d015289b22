// Stand-in for the UnityEngine engine API (Input): keys, mouse buttons, axes and mouse position, set by the host's driver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps keys, mouse buttons, axes and mouse position as the host sets them, and judges "down
	/// this frame" against the copy EndFrame takes of the previous frame.
	/// </summary>
	public sealed class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], prevButtons = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse = new Vector3(640f, 360f, 0f);

		// ------------------------------------------------ host side
		public static void SetKey(KeyCode k, bool down) { if (down) keys.Add(k); else keys.Remove(k); }
		public static void SetMouseButton(int b, bool down) { buttons[b] = down; }
		public static void SetAxis(string name, float v) { axes[name] = v; }
		public static void SetMousePosition(Vector3 p) { mouse = p; }

		internal static void Clear()
		{
			keys.Clear(); prevKeys.Clear(); axes.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = prevButtons[i] = false;
			mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		}

		internal static void EndFrame()
		{
			prevKeys.Clear();
			prevKeys.UnionWith(keys);
			Array.Copy(buttons, prevButtons, 3);
		}

		// ------------------------------------------------ Unity API
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !prevKeys.Contains(k); }
		public static bool GetKeyDown(string name) { return GetKeyDown(ToKeyCode(name)); }

		// The key that went down in this frame (for Event.current), None when none did.
		internal static KeyCode KeyDownThisFrame()
		{
			foreach (KeyCode k in keys) if (!prevKeys.Contains(k)) return k;
			return KeyCode.None;
		}

		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return buttons[b] && !prevButtons[b]; }

		/// <summary>
		/// An axis never set gives 0 here, unlike Unity, which throws; GetAxisRaw gives the same
		/// unsmoothed value.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		public static Vector3 mousePosition { get { return mouse; } }

		/// <summary>Unity key names ("escape", "left shift", "a", "1", "f1") to KeyCode.</summary>
		internal static KeyCode ToKeyCode(string name)
		{
			string n = name.Replace(" ", "").ToLowerInvariant();
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			if (n == "enter") return KeyCode.Return;
			if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if (k.ToString().ToLowerInvariant() == n) return k;
			return KeyCode.None;
		}
	}
}
