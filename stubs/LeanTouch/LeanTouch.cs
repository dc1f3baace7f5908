// Stand-in for the Lean Touch plug-in (namespace Lean): fingers fed by the host through LeanTouch.SimulateFinger.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Lean
{
	public class LeanFinger
	{
		public int Index;
		// Seconds since the finger went down.
		public float Age;
		public bool Set;
		public bool Down;
		public bool Up;
		public bool Tap;
		public bool Swipe;
		public bool HeldSet;
		public Vector2 StartScreenPosition;
		public Vector2 LastScreenPosition;
		public Vector2 ScreenPosition;
		internal float StartTime;

		// Movement since the finger went down.
		public Vector2 SwipeDelta
		{
			get { return ScreenPosition - StartScreenPosition; }
		}

		// Movement since the last update.
		public Vector2 ScreenDelta
		{
			get { return ScreenPosition - LastScreenPosition; }
		}

		// Whether a raycast-target UI element lies under the finger.
		public bool IsOverGui
		{
			get
			{
				var results = new List<RaycastResult>();
				EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = ScreenPosition }, results);
				return results.Count > 0;
			}
		}

		public Vector3 GetWorldPosition(float distance, Camera camera = null)
		{
			if (camera == null)
			{
				camera = Camera.main;
			}
			return camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
		}
	}

	public class LeanTouch : MonoBehaviour
	{
		// A finger that goes up within TapThreshold seconds is a tap when it moved less than
		// SwipeThreshold pixels, else a swipe; one held HeldThreshold seconds is held down.
		public static float TapThreshold = 0.2f;
		public static float SwipeThreshold = 50f;
		public static float HeldThreshold = 0.5f;

		public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

		public static event Action<LeanFinger> OnFingerDown;
		public static event Action<LeanFinger> OnFingerSet;
		public static event Action<LeanFinger> OnFingerDrag;
		public static event Action<LeanFinger> OnFingerHeldDown;
		public static event Action<LeanFinger> OnFingerHeldUp;
		public static event Action<LeanFinger> OnFingerUp;
		public static event Action<LeanFinger> OnFingerTap;
		public static event Action<LeanFinger> OnFingerSwipe;

		/// <summary>
		/// The host's touch: phase 0 puts a finger down at the screen position, 1 moves/holds it
		/// (call it each frame the finger stays down), 2 lifts it. Raises the events Lean raises and
		/// keeps Input's mouse (button 0 and position) in step.
		/// </summary>
		public static void SimulateFinger(int phase, Vector2 screenPosition)
		{
			LeanFinger finger = Fingers.Count > 0 ? Fingers[0] : null;
			if (phase == 0 || finger == null)
			{
				if (finger != null)
				{
					SimulateFinger(2, finger.ScreenPosition);
				}
				finger = new LeanFinger
				{
					Index = 0,
					StartTime = Time.unscaledTime,
					StartScreenPosition = screenPosition,
					LastScreenPosition = screenPosition,
					ScreenPosition = screenPosition,
					Set = true,
					Down = true,
				};
				Fingers.Add(finger);
				StandInMouse(0, screenPosition);
				Raise(OnFingerDown, finger);
				Raise(OnFingerSet, finger);
				if (phase == 0)
				{
					return;
				}
			}

			finger.Down = false;
			finger.LastScreenPosition = finger.ScreenPosition;
			finger.ScreenPosition = screenPosition;
			finger.Age = Time.unscaledTime - finger.StartTime;
			if (phase == 1)
			{
				StandInMouse(1, screenPosition);
				Raise(OnFingerSet, finger);
				if (!finger.HeldSet && finger.Age >= HeldThreshold)
				{
					finger.HeldSet = true;
					Raise(OnFingerHeldDown, finger);
				}
				if (finger.ScreenDelta != Vector2.zero)
				{
					Raise(OnFingerDrag, finger);
				}
				return;
			}

			finger.Set = false;
			finger.Up = true;
			Fingers.Remove(finger);
			StandInMouse(2, screenPosition);
			Raise(OnFingerUp, finger);
			if (finger.Age <= TapThreshold)
			{
				if (finger.SwipeDelta.magnitude < SwipeThreshold)
				{
					finger.Tap = true;
					Raise(OnFingerTap, finger);
				}
				else
				{
					finger.Swipe = true;
					Raise(OnFingerSwipe, finger);
				}
			}
			if (finger.HeldSet)
			{
				Raise(OnFingerHeldUp, finger);
			}
		}

		static void Raise(Action<LeanFinger> handler, LeanFinger finger)
		{
			if (handler != null)
			{
				handler(finger);
			}
		}

		// The touch is also the legacy Input's mouse button 0, as on a phone.
		static void StandInMouse(int phase, Vector2 screenPosition)
		{
			Input.StandInSetMouse(phase != 2, screenPosition);
		}
	}
}
