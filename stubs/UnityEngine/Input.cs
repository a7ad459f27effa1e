// Stands in for Unity's engine (part: Input, fed by the host).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>One finger on the screen.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	/// <summary>Keys, touches and the accelerometer as the host sets them for each frame.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Touch[] touchesValue = new Touch[0];

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Setting this changes nothing in this stub: touchCount and touches still report every
		/// touch the host sets, unlike Unity, which reports only one touch when it is false.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKey(KeyCode key)
		{
			return keysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		/// <summary>The first touch stands for the left mouse button.</summary>
		public static bool GetMouseButton(int button)
		{
			// Only button 0 can be down here, and only from the host's first touch, while Unity
			// reads the real mouse buttons.
			return button == 0 && touchesValue.Length > 0 && touchesValue[0].phase != TouchPhase.Ended && touchesValue[0].phase != TouchPhase.Canceled;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && touchesValue.Length > 0 && touchesValue[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && touchesValue.Length > 0 && touchesValue[0].phase == TouchPhase.Ended;
		}

		public static int touchCount
		{
			get { return touchesValue.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])touchesValue.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return touchesValue[index];
		}

		public static bool anyKeyDown
		{
			// Only keys pressed through the host count here, while Unity's anyKeyDown is also true
			// on the frame a mouse button goes down.
			get { return keysDown.Count > 0; }
		}

		/// <summary>Keys pressed by the host are down and held for this frame, up the next.</summary>
		internal static void BeginFrame()
		{
			keysUp = keysHeld;
			keysDown = new HashSet<KeyCode>(pendingKeys);
			keysHeld = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			keysDown.Clear();
			keysHeld.Clear();
			keysUp.Clear();
			touchesValue = new Touch[0];
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}
	}
}
