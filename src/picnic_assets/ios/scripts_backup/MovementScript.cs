using UnityEngine;
using System.Collections;

/// <summary>
/// Drags a dynamic body toward the finger with a clamped force. When not dragged it stops, or
/// springs back to its start if shouldMoveBack is set.
/// </summary>
public class MovementScript : MonoBehaviour
{
	
	public Camera cam;
	
	Rigidbody2D myRigidbody;
	
	private bool canMove = false;
	
	private Vector3 differenceBWAnchor;
	
	public bool shouldMoveBack;
	
	Vector3 origionalPosition;
	Vector3 destinationPoint;
	
	public float toVel = 2.5f;
	public float maxVel = 100;
	public float maxForce = 5000;
	public float gain = 50;
	
	int touchIndex = -1;
	
	float speed = 0.1f;
	
	// Use this for initialization
	void Start ()
	{
		
		origionalPosition = gameObject.transform.position;
		myRigidbody = rigidbody2D;
		
		if (!cam) {
			cam = Camera.main;
		}
		
		if (!cam) {
			Debug.LogError("Can't find camera tagged MainCamera");
			return;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 position;
	}
	
	void FixedUpdate ()
	{
		if (!canMove) {
			myRigidbody.velocity = new Vector3 (0, 0, 0);
			if (shouldMoveBack) {
				Vector3 deviation = origionalPosition - transform.position; // distance between player and real origin
				// Velocity equals displacement, so a body 3 units away moves at 3 units/s and
				// slows as it closes in.
				myRigidbody.velocity = deviation; // move in direction of origin, speed proportional to displacement from origin
			}
			return;
			
		} else {


			Vector3 goalPos = destinationPoint - (transform.position + differenceBWAnchor);
			goalPos.z = 0;

			// The target speed is 2.5 × the distance, capped at 100, and the force is 50 × the
			// velocity error, capped at 5000. At 4 units away the target speed is 10.
			var targetVel = Vector3.ClampMagnitude (toVel * goalPos, maxVel);
			
			var deltaVel = targetVel - new Vector3 (rigidbody2D.velocity.x, rigidbody2D.velocity.y, 0.0f);
			var forceVec = Vector3.ClampMagnitude (gain * deltaVel, maxForce);

			myRigidbody.AddForce (forceVec);
		}
		
	}

	
	// After Event callbacks

	private void objectTapped (System.Collections.Hashtable table) {
		
	}
	
	private void touchBegan (System.Collections.Hashtable table) {
		
		if (touchIndex == -1 ) {
			
			// touchPosition is given in raw form
			int index = (int) table ["fingerIndex"];
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];
			
			touchIndex = index;

			myRigidbody.gravityScale = 0; // so player does not drop under own weight while being dragged
			
			PicnicEventHandler.sharedHandlre().mainLayer.toucheClaimed (index, gameObject);

		}
	}

	private void touchMoved (System.Collections.Hashtable table) {

		int index = (int) table ["fingerIndex"];
		
		if (index == touchIndex) {
			
			// canMove is set only on the first move, so a touch that never moves does not drive
			// the body.
			canMove = true;
			
			// touchPosition is given in raw form
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];

			// destinationPoint = Point you are touching on screen
			destinationPoint = new Vector3 (touchPosition.x, touchPosition.y, gameObject.transform.position.z);
			destinationPoint = cam.ScreenToWorldPoint (destinationPoint);

			Vector3 pp = gameObject.transform.position - destinationPoint;
			// The destination keeps the body's own z, so only x and y steer it.
			destinationPoint.z = gameObject.transform.position.z;
			
		}
	}

	private void touchEnded (System.Collections.Hashtable table) {

		int index = (int) table ["fingerIndex"];
		
		if (index == touchIndex) {
			Vector3 deviation = new Vector3 (0, 0, 0);
			myRigidbody.AddForce (deviation);
			
			PicnicEventHandler.sharedHandlre().mainLayer.touchesReleased (index, gameObject);
			
			touchIndex = -1;
			
			canMove = false;
		}
	}
	
}
