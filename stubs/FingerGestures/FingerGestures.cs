// Stand-in for FingerGestures 2.x (the third-party gesture library, not shipped here): its static finger events, raised from
// the engine stand-in's Input (mouse button 0 = finger 0) polled once a frame on Host.BeforeUpdate, positions in screen pixels.
// Down -> OnFingerDown; moving -> OnFingerMove, and past MoveTolerance pixels DragBegin (with the touch-down point) then DragMove;
// up -> OnFingerUp, then DragEnd after a drag, else a tap (OnFingerTap + OnTap) unless a long press was raised;
// held still for Defaults.Fingers[0].LongPress.Duration -> OnFingerLongPress + OnLongPress, once.
using UnityEngine;
using System;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler (int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerMoveEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerTapEventHandler (int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerLongPressEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragBeginEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void TapEventHandler (Vector2 fingerPos, int tapCount);
	public delegate void LongPressEventHandler (Vector2 fingerPos);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerMoveEventHandler OnFingerMove;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerLongPressEventHandler OnFingerLongPress;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event TapEventHandler OnTap;
	public static event LongPressEventHandler OnLongPress;

	public class LongPressSettings
	{
		public float Duration = 1f;
	}

	public class FingerSettings
	{
		public LongPressSettings LongPress = new LongPressSettings ();
		public float MoveTolerance = 5f;
	}

	public class DefaultSettings
	{
		public FingerSettings[] Fingers = new FingerSettings[] { new FingerSettings () };
	}

	static DefaultSettings defaults = new DefaultSettings ();

	public static DefaultSettings Defaults {
		get { return defaults; }
	}

	// state of finger 0
	static bool isDown;
	static bool dragging;
	static bool longPressed;
	static float downTime;
	static Vector2 startPos;
	static Vector2 lastPos;

	static FingerGestures ()
	{
		Host.BeforeUpdate += Poll;
	}

	/// <summary>
	/// Only finger 0, driven by the mouse, is tracked in this stub; FingerGestures tracks every
	/// touch.
	/// </summary>
	static void Poll ()
	{
		try {
			Vector3 mouse = Input.mousePosition;
			Vector2 pos = new Vector2 (mouse.x, mouse.y);
			FingerSettings settings = defaults.Fingers [0];

			// the host was reset (time went back): forget the finger without raising anything
			if (isDown && Time.time < downTime)
				isDown = false;

			if (!isDown && (Input.GetMouseButtonDown (0) || Input.GetMouseButton (0))) {
				isDown = true;
				dragging = false;
				longPressed = false;
				downTime = Time.time;
				startPos = pos;
				lastPos = pos;
				if (OnFingerDown != null)
					OnFingerDown (0, pos);
			}

			if (isDown && pos != lastPos) {
				Vector2 delta = pos - lastPos;
				lastPos = pos;
				if (OnFingerMove != null)
					OnFingerMove (0, pos);
				if (!dragging && (pos - startPos).magnitude > settings.MoveTolerance) {
					dragging = true;
					if (OnFingerDragBegin != null)
						OnFingerDragBegin (0, pos, startPos);
					if (OnFingerDragMove != null)
						OnFingerDragMove (0, pos, pos - startPos);
				} else if (dragging) {
					if (OnFingerDragMove != null)
						OnFingerDragMove (0, pos, delta);
				}
			}

			if (isDown && !dragging && !longPressed && Time.time - downTime >= settings.LongPress.Duration && Input.GetMouseButton (0)) {
				longPressed = true;
				if (OnFingerLongPress != null)
					OnFingerLongPress (0, pos);
				if (OnLongPress != null)
					OnLongPress (pos);
			}

			if (isDown && (Input.GetMouseButtonUp (0) || !Input.GetMouseButton (0))) {
				isDown = false;
				bool wasDragging = dragging;
				dragging = false;
				if (OnFingerUp != null)
					OnFingerUp (0, pos, Time.time - downTime);
				if (wasDragging) {
					if (OnFingerDragEnd != null)
						OnFingerDragEnd (0, pos);
				} else if (!longPressed) {
					if (OnFingerTap != null)
						OnFingerTap (0, pos, 1);
					if (OnTap != null)
						OnTap (pos, 1);
				}
			}
		} catch (Exception e) {
			Debug.LogError (e.ToString ());
		}
	}
}
