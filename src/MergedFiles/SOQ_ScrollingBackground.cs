/*
 * Moves this object left to x = -1900 with iTween. On arrival it jumps back to x = 2500.8 and
 * starts again, without end.
 */
using UnityEngine;

public class SOQ_ScrollingBackground : MonoBehaviour {

	// Use this for initialization
	void Start () {

		moveBackgroungToLeft ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void resetBackgroundPosition(){

		gameObject.transform.position = new Vector3 (2500.8f, gameObject.transform.position.y, gameObject.transform.position.z);
		moveBackgroungToLeft ();
	}

	void moveBackgroungToLeft(){

		float speed = 35;
		// Moves that start beyond x = 2000, which includes every restart from 2500.8, take 67.5
		// seconds; other starts take 35.
		if (gameObject.transform.position.x > 2000)
			speed = 67.5f;

		iTween.MoveTo (gameObject, iTween.Hash (
			"time", speed,
			"position", new Vector3 (-1900, gameObject.transform.position.y, gameObject.transform.position.z),
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "resetBackgroundPosition"));
	}
}
