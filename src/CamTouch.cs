/*
 * Sits on the stage's camera and turns each new TouchScript touch into one of the stage's two
 * touches, which PlayerAct then follows. It subscribes to TouchesBegan while enabled, as
 * InputExample does. A touch that lands on a touch button (ButtonShield or ButtonHover) becomes the
 * button touch and brings Toucher2 there with its collider on; any other touch, while no control
 * touch runs (its finger still down), becomes the control touch, keeping the ship's offset from
 * the finger, and brings Toucher1 there with its collider on.
 */
using UnityEngine;
using TouchScript;

public class CamTouch : MonoBehaviour {

	public static GameObject toucher1;
	public static GameObject toucher2;

	private Vector3 touchPoint;

	void Awake () {
		toucher1 = GameObject.Find("Toucher1");
		toucher2 = GameObject.Find("Toucher2");

		// The touch state lives in statics, so a reloaded stage clears what the last one left.
		State.ResetToucher();
	}

	private void OnEnable () {
		if (TouchManager.Instance != null) {
			TouchManager.Instance.TouchesBegan += touchBeganHandler;
		}
	}

	private void OnDisable () {
		if (TouchManager.Instance != null) {
			TouchManager.Instance.TouchesBegan -= touchBeganHandler;
		}
	}

	private void touchBeganHandler (object sender, TouchEventArgs e) {
		foreach (var touch in e.Touches) {
			touchPoint = Camera.main.ScreenToWorldPoint(new Vector3(touch.Position.x, touch.Position.y, -Camera.main.transform.position.z));

			if (IsOnTouchButton(touchPoint)) {
				PlayerAct.onButton = true;
				PlayerAct.buttonIdOnTouch = touch.Id;
				toucher2.transform.position = touchPoint;
				toucher2.GetComponent<Collider2D>().enabled = true;
			} else if (!IsControlRunning(touch)) {
				PlayerAct.onControl = true;
				PlayerAct.controlIdOnTouch = touch.Id;
				PlayerAct.playerFirstClickDelta = State.playerObject.transform.position - touchPoint;
				toucher1.transform.position = touchPoint;
				toucher1.GetComponent<Collider2D>().enabled = true;
			}
		}
	}

	// PlayerAct keeps onControl while paused, so a finger lifted then leaves it set: only a finger
	// still down, other than the new one, runs the control touch.
	private bool IsControlRunning (TouchPoint newTouch) {
		if (PlayerAct.onControl) {
			foreach (TouchPoint active in TouchManager.Instance.ActiveTouches) {
				if (active.Id == PlayerAct.controlIdOnTouch && active != newTouch) {
					return true;
				}
			}
		}
		return false;
	}

	private bool IsOnTouchButton (Vector3 point) {
		foreach (Collider2D hit in Physics2D.OverlapPointAll(point)) {
			if (hit.GetComponent<ButtonShield>() != null || hit.GetComponent<ButtonHover>() != null) {
				return true;
			}
		}
		return false;
	}
}
