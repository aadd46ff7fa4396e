// Stand-in for Unity's UnityEngine.Input (engine not available here): one pointer (mouse button 0 = finger 0) and key presses, fed by the host.
using System.Collections.Generic;
namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position, m_DeltaPosition;
		internal float m_DeltaTime;
		internal int m_TapCount;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_DeltaPosition; } }
		public float deltaTime { get { return m_DeltaTime; } }
		public int tapCount { get { return m_TapCount; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		// host events: 0 down, 1 move, 2 up
		struct PointerEvent { public int kind; public Vector2 pos; }
		static List<PointerEvent> pending = new List<PointerEvent>();
		static List<KeyCode> pendingKeys = new List<KeyCode>();

		static Vector2 m_Position, m_LastPosition;
		static bool m_Held, m_Down, m_Up;
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static bool multiTouchEnabled = true;

		public static Vector3 mousePosition { get { return new Vector3(m_Position.x, m_Position.y, 0f); } }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false here; Unity reports every
		/// mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && m_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && m_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && m_Up; }

		public static int touchCount { get { return (m_Held || m_Up) ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 1 ? new Touch[] { CurrentTouch() } : new Touch[0]; } }
		/// <summary>
		/// The index is ignored and the single pointer touch is returned; Unity throws for an index
		/// outside touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return CurrentTouch(); }

		static Touch CurrentTouch()
		{
			Touch t = new Touch();
			t.m_FingerId = 0;
			t.m_Position = m_Position;
			t.m_DeltaPosition = m_Down ? Vector2.zero : m_Position - m_LastPosition;
			t.m_DeltaTime = Time.deltaTime;
			// The tap count is fixed at 1; Unity counts quick successive taps.
			t.m_TapCount = 1;
			if (m_Down)
				t.m_Phase = TouchPhase.Began;
			else if (m_Up)
				t.m_Phase = TouchPhase.Ended;
			else if (t.m_DeltaPosition != Vector2.zero)
				t.m_Phase = TouchPhase.Moved;
			else
				t.m_Phase = TouchPhase.Stationary;
			return t;
		}

		/// <summary>
		/// A pressed key reads true only in the frame after the press, as with GetKeyDown; Unity's
		/// GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool anyKey { get { return keysDown.Count > 0 || m_Held; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || m_Down; } }

		internal static void Pointer(int kind, Vector2 pos) { pending.Add(new PointerEvent { kind = kind, pos = pos }); }
		internal static void Press(KeyCode key) { pendingKeys.Add(key); }

		// Once per frame, before scripts run: takes the host's events up to one press or release per frame.
		internal static void Update()
		{
			m_LastPosition = m_Position;
			m_Down = false;
			m_Up = false;
			bool moved = false;
			while (pending.Count > 0) {
				PointerEvent e = pending[0];
				if (e.kind == 1) {
					pending.RemoveAt(0);
					m_Position = e.pos;
					moved = true;
					continue;
				}
				if (moved)
					break;
				pending.RemoveAt(0);
				if (e.kind == 0 && !m_Held) {
					m_Position = m_LastPosition = e.pos;
					m_Held = m_Down = true;
				} else if (e.kind == 2 && m_Held) {
					m_Held = false;
					m_Up = true;
				}
				break;
			}
			// a pressed key is down (and held) this frame and up the next
			keysUp = keysDown;
			keysDown = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			pending.Clear();
			pendingKeys.Clear();
			m_Position = m_LastPosition = Vector2.zero;
			m_Held = m_Down = m_Up = false;
			keysDown.Clear();
			keysUp.Clear();
			multiTouchEnabled = true;
		}
	}
}
