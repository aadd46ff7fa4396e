/*
 * Lets one finger drag the car. A drag that starts on a ray hit of this rigidbody claims that
 * finger's index. Moves of that finger set a target under it at the car's z, and Update sets a
 * velocity that reaches the target in one frame. Ending the drag stops the car and frees the slot.
 * The handlers are attached only while the component is enabled, and disabling also drops any drag
 * in progress.
 */
using UnityEngine;
using System.Collections;

// On the bumper car: in the bumper round the child drags the car's rigidbody with a finger into the text bases.
public class CW_BC_Dragable : MonoBehaviour {

	public bool isDraggingCar;
	private int dragFingerIndex = -1;
	private Vector3 dragTarget;
	private CW_BC_CarController carController;
	private CW_BC_GameController gameCtrl;

	void Awake () {
		carController = gameObject.GetComponent<CW_BC_CarController>();
	}

	void OnEnable () {
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}

	void OnDisable () {
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
		isDraggingCar = false;
		dragFingerIndex = -1;
	}

	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		// While one finger is dragging, a second finger is ignored.
		if (dragFingerIndex != -1) {
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(startPos);
		RaycastHit hit;
		// Only a hit on this car's own rigidbody starts a drag, and every drag start also calls
		// the game controller's checkToEnableClockTimer.
		if (Physics.Raycast(ray, out hit) && hit.rigidbody == rigidbody) {
			dragFingerIndex = fingerIndex;
			isDraggingCar = true;
			dragTarget = transform.position;
			carController.changeCarBottomTexture(true);
			gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
			gameCtrl.checkToEnableClockTimer();
		}
	}

	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		if (fingerIndex != dragFingerIndex) {
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(fingerPos);
		// Takes the ray point whose z equals the car's: t = (carZ - originZ) / dirZ, e.g. origin z
		// -100, direction z 1 and car z 0 give t = 100.
		Vector3 worldPos = ray.GetPoint((transform.position.z - ray.origin.z) / ray.direction.z);
		dragTarget = new Vector3(worldPos.x, worldPos.y, transform.position.z);
	}

	// the car follows the finger
	void Update () {
		if (isDraggingCar) {
			// Distance divided by frame time is the velocity that would cover the gap in one frame
			// of the same length.
			rigidbody.velocity = (dragTarget - transform.position) / Time.deltaTime;
		}
	}

	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos) {
		if (fingerIndex != dragFingerIndex) {
			return;
		}
		// Zero velocity, so the car does not keep sliding at the last drag speed.
		rigidbody.velocity = Vector3.zero;
		isDraggingCar = false;
		dragFingerIndex = -1;
		carController.changeCarBottomTexture(false);
	}
}
