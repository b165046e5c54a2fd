// Stand-in for the Unity engine's input: Input, Touch, TouchPhase, KeyCode; the host fills it through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftControl = 306, Menu = 319,
	}

	/// <summary>
	/// Touches come from EngineHost.Touches, keys from EngineHost.PressKey (down for one frame).
	/// The mouse follows the first touch while simulateMouseWithTouches is on, as on a phone; else it is up.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>(), s_frameKeys = new HashSet<KeyCode>();
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;

		internal static void Press(KeyCode key) => s_pressed.Add(key);
		internal static void BeginFrame()
		{
			s_frameKeys = s_pressed;
			s_pressed = new HashSet<KeyCode>();
		}
		internal static void Reset() { s_pressed.Clear(); s_frameKeys.Clear(); }

		static List<Touch> Touches => EngineHost.Touches ?? new List<Touch>();
		public static int touchCount => Touches.Count;
		public static Touch GetTouch(int index) => Touches[index];

		public static bool GetKey(KeyCode key) => s_frameKeys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_frameKeys.Contains(key);
		public static bool anyKey => s_frameKeys.Count > 0 || GetMouseButton(0);

		static bool Mouse => simulateMouseWithTouches && touchCount > 0;
		public static bool GetMouseButton(int button) => button == 0 && Mouse && GetTouch(0).phase != TouchPhase.Ended && GetTouch(0).phase != TouchPhase.Canceled;
		public static bool GetMouseButtonDown(int button) => button == 0 && Mouse && GetTouch(0).phase == TouchPhase.Began;
		public static Vector3 mousePosition => Mouse ? (Vector3)GetTouch(0).position : Vector3.zero;
		/// <summary>Fire1 is the left mouse button or left control; other buttons are never down.</summary>
		public static bool GetButtonDown(string buttonName) =>
			buttonName == "Fire1" && (GetMouseButtonDown(0) || GetKeyDown(KeyCode.LeftControl));
	}
}
