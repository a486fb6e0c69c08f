// Stand-in of the Unity engine, not Unity itself: the input device. The host sets the mouse, the
// held buttons and keys and the touches; each frame reads them as the scripts see them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<int> buttonsSet = new HashSet<int>();
		static readonly HashSet<KeyCode> keysSet = new HashSet<KeyCode>();
		static HashSet<int> buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static Vector2[] fingers = new Vector2[0];
		static Touch[] touches = new Touch[0];
		static Vector3 lastMouse;
		static Vector2 axes;

		/// <summary>Where the pointer is, set by the host.</summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>The host presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool held) { if (held) buttonsSet.Add(button); else buttonsSet.Remove(button); }
		/// <summary>The host presses or releases a key.</summary>
		public static void SetKey(KeyCode key, bool held) { if (held) keysSet.Add(key); else keysSet.Remove(key); }
		/// <summary>The host puts fingers on the screen at these points (none lifts them all).</summary>
		public static void SetTouches(params Vector2[] positions) => fingers = positions;

		internal static void Reset()
		{
			buttonsSet.Clear();
			keysSet.Clear();
			buttons.Clear();
			lastButtons.Clear();
			keys.Clear();
			lastKeys.Clear();
			fingers = new Vector2[0];
			touches = new Touch[0];
			mousePosition = lastMouse = Vector3.zero;
		}

		internal static void NextFrame()
		{
			lastButtons = buttons;
			buttons = new HashSet<int>(buttonsSet);
			lastKeys = keys;
			keys = new HashSet<KeyCode>(keysSet);
			Touch[] before = touches;
			touches = fingers.Select((p, i) =>
			{
				Touch t = new Touch { position = p, phase = TouchPhase.Began };
				if (i < before.Length)
				{
					t.deltaPosition = p - before[i].position;
					t.phase = t.deltaPosition.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
				}
				return t;
			}).ToArray();
			axes = (touches.Length > 0 ? touches[0].deltaPosition : (Vector2)(mousePosition - lastMouse)) * 0.1f;
			lastMouse = mousePosition;
		}

		public static bool GetMouseButton(int button) => buttons.Contains(button);
		public static bool GetMouseButtonDown(int button) => buttons.Contains(button) && !lastButtons.Contains(button);
		public static bool GetMouseButtonUp(int button) => !buttons.Contains(button) && lastButtons.Contains(button);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && GetMouseButtonDown(0);
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? axes.x : axisName == "Mouse Y" ? axes.y : 0;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}
}
