// Stand-in for Unity's Input: the player presses a key for one frame or holds an axis
// (its commands `key` and `axis`) and pinches with two fingers (`pinch`); there is no mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space, Return, Backspace, Tab, UpArrow, DownArrow, LeftArrow, RightArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, LeftShift, RightShift, LeftControl, Mouse0, Mouse1 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position, deltaPosition; public TouchPhase phase; public int fingerId; }

	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The player's `key` command: the key (a KeyCode name or a button name) is down for this frame.</summary>
		public static void Press(string key) { down.Add(key); }
		/// <summary>The player's `axis` command: the axis keeps this value until changed.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>The player's `pinch`: two touches, FROM apart in the last frame and TO apart now, for this frame.</summary>
		public static void Pinch(float from, float to)
		{
			held = new[] { new Touch { phase = TouchPhase.Moved }, new Touch { position = new Vector2(to, 0), deltaPosition = new Vector2(to - from, 0), phase = TouchPhase.Moved, fingerId = 1 } };
		}
		static Touch[] held = new Touch[0];
		internal static void EndFrame() { down.Clear(); held = new Touch[0]; }
		internal static void Reset() { down.Clear(); axes.Clear(); held = new Touch[0]; }

		public static bool GetKeyDown(KeyCode k) { return down.Contains(k.ToString()); }
		public static bool GetKey(KeyCode k) { return down.Contains(k.ToString()); }
		public static bool GetKeyUp(KeyCode k) { return false; }
		public static bool GetKeyDown(string k) { return down.Contains(k); }
		public static bool GetKey(string k) { return down.Contains(k); }
		public static bool GetButtonDown(string b) { return down.Contains(b); }
		public static bool GetButton(string b) { return down.Contains(b); }
		public static bool GetButtonUp(string b) { return false; }
		public static float GetAxis(string a) { return axes.TryGetValue(a, out float v) ? v : 0f; }
		public static float GetAxisRaw(string a) { return GetAxis(a); }
		public static bool GetMouseButtonDown(int b) { return down.Contains("Mouse" + b); }
		public static bool GetMouseButton(int b) { return down.Contains("Mouse" + b); }
		public static bool GetMouseButtonUp(int b) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return held.Length; } }
		public static Touch GetTouch(int i) { if (i < 0 || i >= held.Length) throw new ArgumentException("Index out of bounds."); return held[i]; }
		public static Touch[] touches { get { return (Touch[])held.Clone(); } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool multiTouchEnabled;
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}
}
