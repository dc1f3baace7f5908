/*
 * Turns LeanTouch finger events into Entitas input entities, one per event, each carrying the
 * finger plus flags for being inside the game area, over GUI and to be destroyed. Handlers are
 * subscribed in OnEnable and removed in both OnDisable and OnDestroy; removing a handler that is
 * no longer attached to a C# event has no effect, so the second removal changes nothing.
 */
namespace BrataRen.Bounzy {
	using Entitas;
	using Lean;

	using UnityEngine;
	using UnityEngine.UI;

	public class InputController : MonoBehaviour {
		/// <summary>
		/// World-space rectangle from (-15, -8.45) sized 30 × 25, so it covers x -15..15 and y
		/// -8.45..16.55.
		/// </summary>
		Rect gameArea = new Rect(new Vector2(-15, -8.45f), new Vector2(30, 25));

		#region Unity lifecycle
		void OnEnable() {
			LeanTouch.OnFingerDown += OnFingerDown;
			LeanTouch.OnFingerUp += OnFingerUp;
			LeanTouch.OnFingerDrag += OnFingerDrag;
			LeanTouch.OnFingerSwipe += OnFingerSwipe;
			LeanTouch.OnFingerHeldDown += OnFingerHeldDown;
			LeanTouch.OnFingerHeldUp += OnFingerHeldUp;
			LeanTouch.OnFingerSet += OnFingerSet;
		}

		void OnDisable() {
			LeanTouch.OnFingerDown -= OnFingerDown;
			LeanTouch.OnFingerUp -= OnFingerUp;
			LeanTouch.OnFingerDrag -= OnFingerDrag;
			LeanTouch.OnFingerSwipe -= OnFingerSwipe;
			LeanTouch.OnFingerHeldDown -= OnFingerHeldDown;
			LeanTouch.OnFingerHeldUp -= OnFingerHeldUp;
			LeanTouch.OnFingerSet -= OnFingerSet;
		}

		void OnDestroy() {
			LeanTouch.OnFingerDown -= OnFingerDown;
			LeanTouch.OnFingerUp -= OnFingerUp;
			LeanTouch.OnFingerDrag -= OnFingerDrag;
			LeanTouch.OnFingerSwipe -= OnFingerSwipe;
			LeanTouch.OnFingerHeldDown -= OnFingerHeldDown;
			LeanTouch.OnFingerHeldUp -= OnFingerHeldUp;
			LeanTouch.OnFingerSet -= OnFingerSet;
		}
		#endregion Unity lifecycle

		#region Lean input events
		public void OnFingerDown(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerDown(finger);
		}

		public void OnFingerUp(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerUp(finger);
		}

		public void OnFingerDrag(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerDrag(finger);
		}

		public void OnFingerSwipe(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerSwipe(finger);
		}

		public void OnFingerHeldDown(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerHeldDown(finger);
		}

		public void OnFingerHeldUp(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerHeldUp(finger);
		}

		public void OnFingerSet(LeanFinger finger) {
			CreateInputEntity(finger)
				.AddFingerSet(finger);
		}
		#endregion Lean input events

		#region Utils
		/// <summary>
		/// Creates an input entity for the given Lean.LeanFinger.
		/// </summary>
		/// <param name="finger">Finger.</param>
		Entity CreateInputEntity(LeanFinger finger) {
			// Every entity is flagged IsInputDestroy, and the flags are set before each handler
			// adds its finger component.
			return Pools.sharedInstance.input.CreateEntity()
				.IsInsideGameArea(IsInsideGameArea(finger))
				.IsOnGUI(finger.IsOverGui)
				.IsInputDestroy(true);
		}

		/// <summary>
		/// Determines whether the finger is inside game area.
		/// </summary>
		/// <returns><c>true</c> if is inside game area; otherwise, <c>false</c>.</returns>
		/// <param name="finger">Finger.</param>
		bool IsInsideGameArea(LeanFinger finger) {
			// A finger counts only when its world point at depth 0 lies in gameArea and
			// GameManager.InAngle accepts the two angles measured from the mage's screen position.
			Vector2 position = finger.GetWorldPosition(0f, Camera.main);
			Vector3 magePosition = Camera.main.WorldToScreenPoint(
				Pools.sharedInstance.common.magePosition.position + Constants.ATTACK_LINE_DIFF);
			Vector2 diff = finger.ScreenPosition - (Vector2)magePosition;
			// Both angles are signed degrees; a finger straight above the mage gives diff (0, 1),
			// so leftAngle and rightAngle are both 90.
			float leftAngle = Vector2.SignedAngle(diff, Vector2.left);
			float rightAngle = Vector2.SignedAngle(Vector2.right, diff);
			bool isInside = gameArea.Contains(position) && GameManager.Instance.InAngle(
				leftAngle, rightAngle, (Vector2)magePosition);
			return isInside;
		}
		#endregion Utils
	}
}
