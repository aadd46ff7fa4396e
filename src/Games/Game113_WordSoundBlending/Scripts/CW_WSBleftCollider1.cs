using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The join of Word Sound Blending, on each character (with its trigger collider and a kinematic rigidbody):
// when the character the child is holding touches its neighbour, the outer chunk becomes a child of the middle
// one (char2), named "char51" (chunk 1 joined to 2) or "char53" (chunk 3 joined to 2), the blend is shown and
// sounded, and the controller counts the stage. Characters that are not neighbours (char1 and char3) do not join.
public class CW_WSBleftCollider1 : MonoBehaviour {
	public static bool hasCollidedFromLeft;		// the joined child sits on the left (its letters come first)

	void OnTriggerEnter(Collider col) {
		CW_WSBGameController gameController = Camera.main.GetComponent<CW_WSBGameController>();

		if (gameController.collisionCheck == true) {
			return;
		}

		GameObject draggedObj = characterOf(gameController, gameObject);
		GameObject touchedObj = characterOf(gameController, col.gameObject);

		if (draggedObj == null || touchedObj == null || draggedObj == touchedObj) {
			return;
		}

		// Only the character held by a finger makes the join
		int fingerIndex = -1;
		foreach (KeyValuePair<int, GameObject> pair in gameController.charaSelection) {
			if (pair.Value == draggedObj) {
				fingerIndex = pair.Key;
			}
		}

		if (fingerIndex == -1) {
			return;
		}

		GameObject parentObj;
		GameObject childObj;

		if ((draggedObj.name == "char1" && touchedObj.name == "char2") || (draggedObj.name == "char2" && touchedObj.name == "char1")) {
			parentObj = GameObject.Find("char2");
			childObj = GameObject.Find("char1");
			childObj.name = "char51";
			hasCollidedFromLeft = true;
		}
		else if ((draggedObj.name == "char3" && touchedObj.name == "char2") || (draggedObj.name == "char2" && touchedObj.name == "char3")) {
			parentObj = GameObject.Find("char2");
			childObj = GameObject.Find("char3");
			childObj.name = "char53";
			hasCollidedFromLeft = false;
		}
		else {
			return;
		}

		gameController.collisionCheck = true;

		iTween.Stop(parentObj);
		iTween.Stop(childObj);

		CW_WSBCharacterMainScript parentScript = parentObj.GetComponent<CW_WSBCharacterMainScript>();

		// The pair stands side by side on the middle character's place
		float width = parentObj.collider.bounds.size.x;
		childObj.transform.parent = parentObj.transform;
		childObj.transform.position = new Vector3(parentObj.transform.position.x + (hasCollidedFromLeft ? -width : width), parentObj.transform.position.y, childObj.transform.position.z);

		// The finger now holds the pair: its drag ends by taking the pair back home
		gameController.charaSelection[fingerIndex] = parentObj;
		gameController.selectionPos[(float)fingerIndex] = parentScript.CharPosition;

		if (hasCollidedFromLeft) {
			gameController.char1combTemp();
			gameController.lettersJoinedHalf(parentObj, childObj, 1);
		}
		else {
			gameController.char2combTemp();
			gameController.lettersJoinedHalf(parentObj, childObj, 2);
		}

		gameController.counterAddition(parentObj);
	}

	// The character (a child of the stage container) that holds this object
	GameObject characterOf(CW_WSBGameController gameController, GameObject obj) {
		Transform t = obj.transform;
		while (t.parent != null && t.parent != gameController.stageContainer.transform) {
			t = t.parent;
		}
		if (t.parent == null) {
			return null;
		}
		return t.gameObject;
	}
}
