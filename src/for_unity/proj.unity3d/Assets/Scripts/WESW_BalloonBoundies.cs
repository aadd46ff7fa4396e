/*
 * Marks which side of the play area a balloon touched, using this object's name to pick the side.
 * Trigger boundaries make the balloon reverse its current velocity. Solid boundaries, whose names
 * end in 2, make it choose a new random velocity, and the side flag set here steers that choice in
 * gameObjectController.FixedUpdate.
 */
using UnityEngine;

public class WESW_BalloonBoundies : MonoBehaviour {

	void OnTriggerEnter (Collider collision){
		gameObjectController collidedObject =  collision.gameObject.GetComponent<gameObjectController>();
		// Colliders without gameObjectController are ignored, as are boundaries with any other
		// name.
		if(collidedObject != null){
			if(this.gameObject.name == "RightBoundary"){
				collidedObject.isCollidedRight = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_REVERSE_VELOCITY;
			}else if(this.gameObject.name == "LeftBoundary"){
				collidedObject.isCollidedLeft = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_REVERSE_VELOCITY;
			}else if(this.gameObject.name == "TopBoundary"){
				collidedObject.isCollidedTop = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_REVERSE_VELOCITY;
			}else if(this.gameObject.name == "BottomBoundary"){
				collidedObject.isCollidedBottom = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_REVERSE_VELOCITY;
			}
		}
	}
	
	/// <summary>
	/// Runs on a physical contact rather than a trigger overlap, so these boundaries need
	/// non-trigger colliders.
	/// </summary>
	void OnCollisionEnter (Collision collision){	
		gameObjectController collidedObject =  collision.gameObject.GetComponent<gameObjectController>();
		if(collidedObject != null){
			if(this.gameObject.name =="RightBoundary2"){
				collidedObject.isCollidedRight = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_SELECT_VELOCITY;
			}else if(this.gameObject.name =="LeftBoundary2"){
				collidedObject.isCollidedLeft = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_SELECT_VELOCITY;
			}else if(this.gameObject.name =="TopBoundary2"){
				collidedObject.isCollidedTop = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_SELECT_VELOCITY;
			}else if(this.gameObject.name =="BottomBoundary2"){
				collidedObject.isCollidedBottom = true;
				collidedObject.currentBallonState = gameObjectController.BallonState.K_SELECT_VELOCITY;
			}
		}
	}
}
