using UnityEngine;

public class CW_ConveyerController : MonoBehaviour {
	private void deleteThePassedObjectFromTheList(GameObject obj) {
		//get the reference of the main camera in front of all the other cameras working on this scene
		CW_GameController _CW_GAMECONTROLLER = Camera.main.camera.GetComponent <CW_GameController>();
		// The collider sits on a child, so the parent is what the controller tracks.
		_CW_GAMECONTROLLER.deleteObjectFromConveyerBelt(obj.transform.parent.gameObject);	// delete this object
	}
	void checkIfAnyObjectIsLeftOnBelt() {
		CW_GameController _CW_GAMECONTROLLER = Camera.main.camera.GetComponent <CW_GameController>();
		_CW_GAMECONTROLLER.checkIfThereAreAnyObjectsOnConveyorBelt();
	}
	
	void OnCollisionEnter(Collision col) {
		if ((col.gameObject.tag).Equals("CW_Objects")) {
			Debug.Log("New Obj added:" + col.gameObject.name);
		}
	}
	
	void OnCollisionStay(Collision col) {
		// Only the lower mask removes objects; every other belt part ignores them.
		if ((col.gameObject.tag).Equals ("CW_Objects") && (gameObject.name).Equals ("ConveyerBelt_Mask_Down")) {
			deleteThePassedObjectFromTheList (col.gameObject);
		}
	}
}
