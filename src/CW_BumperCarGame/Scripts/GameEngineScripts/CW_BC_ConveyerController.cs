using UnityEngine;

// At the lower end of the conveyor belt: an object that slides off the belt is taken off the game's list, which refills the belt when it is empty.
public class CW_BC_ConveyerController : MonoBehaviour {
	void OnCollisionEnter(Collision col) {
		if ((col.gameObject.tag).Equals("CW_Objects")) {
			CW_BC_GameController gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
			gameCtrl.deleteObjectFromConveyerBelt(col.gameObject);
		}
	}
}
