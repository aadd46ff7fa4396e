using UnityEngine;
using System.Collections;

/// <summary>
/// A draggable napkin. Dragging past dragMargin opens it for sweeping, and on release it glides
/// back. A tap without a drag resets its position and cycles its shape.
/// </summary>
public class NapkinLayerScript : MonoBehaviour {

	private bool canMove = false;
	private bool hasBeenDragged = false;
	private bool shouldFloat = false;
	private Camera cam;
	
	private Vector3 differenceBWAnchor;
	
	private Vector3 origionalPosition;
	private Vector3 tempOrigionalPosition;

	private Vector3 touchPosition;

	private Vector2 previousDelta;
	
	private int napkinType;

	private RippleScript ripple;

	private int touchIndex = -1;
	
	// Create your objects of Rigidbody and boxCollider
	private Rigidbody2D myRigidbody;
	private BoxCollider2D myBoxCollider;

	private GameObject plate;
	
	// Texture.
	private GameObject napkinSprite1;
	private GameObject napkinSprite2;
	private SpriteRenderer napkinRenderer1;
	private SpriteRenderer napkinRenderer2;

	// This function is called when the script is loaded.
	void Start () {

		// Just to restart nkapking state
		hasBeenDragged = false;

		cam = Camera.main;
		
		myRigidbody = rigidbody2D;
		myBoxCollider = GetComponent<BoxCollider2D> ();

		// Set player origional position
		origionalPosition = gameObject.transform.position;

		// For sweeping FX
		// Putting the napkin little back
		gameObject.transform.Translate (0, 0, -15);
		// tempOrigionalPosition is taken after the first -15 shift. After the second shift the
		// napkin rests 30 units nearer the camera than origionalPosition.
		tempOrigionalPosition = gameObject.transform.position;
		gameObject.transform.Translate (0, 0, -15);
		
		Transform[] childTransforms = GetComponentsInChildren<Transform> ();

		// Index 0 is the napkin's own transform, so [1] and [2] are descendants. At least two are
		// required, or this throws IndexOutOfRangeException.
		napkinSprite1 = childTransforms[2].gameObject;
		napkinSprite2 = childTransforms[1].gameObject;
		
		napkinRenderer1 = napkinSprite1.GetComponent <SpriteRenderer> ();
		napkinRenderer2 = napkinSprite2.GetComponent <SpriteRenderer> ();

	}

	// Update is called once per frame
	void Update () {
	
		
	}

	// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	void FixedUpdate () {
		// While solid, velocity equals displacement, so the napkin springs back to
		// origionalPosition.
		if (myBoxCollider.isTrigger == false) {
			Vector3 deviation = origionalPosition - transform.position; // distance between player and real origin
			myRigidbody.velocity = deviation; // move in direction of origin, speed proportional to displacement from origin
		}		
	}
	
	/* GAME EVENT CALLBACKS */
	/*
	 	NOTE: All Events with hashtable is given in EventHandler.cs
	 */
	
	// Called after object is tapped
	void objectTapped (System.Collections.Hashtable table) {

		// Reset napkin to origional position
		gameObject.transform.position = origionalPosition;
		changeNapkinRandomly ();
		myBoxCollider.isTrigger = false;
		
		PicnicSoundManager.getSoundManager ().playSoundEffect ("RWM_napkin_clean");
	}
	
	// Called after touch is began
	void touchBegan (System.Collections.Hashtable table) {
		
		// Codition to prevent touches while movement
		if (touchIndex == -1 ) {

			// Putting the thing in front
			gameObject.transform.Translate (new Vector3(0,0,-15));

			// touchPosition is given in raw form
			int index = (int) table ["fingerIndex"];
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];
			
			touchIndex = index;
			
			// When I put my finger on it
			StopCoroutine ("MoveToActualPosition");
			myRigidbody.isKinematic = true;
			myBoxCollider.isTrigger = true;
			canMove = true;

			// Records the napkin's world position at touch start as the drag origin for the
			// dragMargin test.
			this.touchPosition = gameObject.transform.position;
			
			
			// After touch callback will return you object which recieved touch
			PicnicEventHandler.sharedHandlre().mainLayer.toucheClaimed (index, gameObject);
		}

	}
	
	// Called after touch is moved
	void touchMoved (System.Collections.Hashtable table) {
		
		int index = (int) table ["fingerIndex"];
		
		if (index == touchIndex) {
			
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];

			// Check if swiped
			if ((previousDelta.x > 0 && deltaFingerMoved.x < 0) || (previousDelta.x < 0 && deltaFingerMoved.x > 0)){
				// Call delegate of plate
				// This will disable plate to be dragged by player. Player can drag only in napkin zone now.
				if (plate != null) {
					// The plate object must carry a PlateLayerScript.
					PlateLayerScript plateScript = plate.GetComponent <PlateLayerScript>();
					plateScript.napkinLayerSwiped();
				}
			}

			previousDelta = deltaFingerMoved;

			Vector3 movePosition = new Vector3 (touchPosition.x, touchPosition.y, gameObject.transform.position.z);
			
			movePosition = cam.ScreenToWorldPoint (movePosition);
			
			movePosition = new Vector3 (movePosition.x, movePosition.y, gameObject.transform.position.z);
			
			// This code stops player from moving outside
			if (movePosition.x > 14.25f) {
				movePosition.x = 14.25f;
			}
			if (movePosition.x < -14.3f) {
				movePosition.x = -14.3f;
			}
			if (movePosition.y > 8.85f) {
				movePosition.y = 8.85f;
			}
			if (movePosition.y < -8.85f) {
				movePosition.y = -8.85f;
			}
			
			// Set the player position to finger position
			gameObject.transform.position = movePosition;

			Vector3 difference = movePosition - this.touchPosition;

			// Opens at most once per touch; hasBeenDragged is cleared when the touch ends.
			if (difference.magnitude > PicnicGameManager.dragMargin && !hasBeenDragged) {
				hasBeenDragged = true;
				// Change Shape to Open
				openNapkinForSweeping ();
			}
		}
	}
	
	// Called after touch is ended
	void touchEnded (System.Collections.Hashtable table) {
		
		int index = (int) table ["fingerIndex"];
		
		if (index == touchIndex) {

			// +15 undoes the touchBegan shift. After a drag it is shifted -15 again so the glide
			// starts from the nearer depth.
			gameObject.transform.Translate (new Vector3 (0, 0, 15));
			

			if (hasBeenDragged) {
				gameObject.transform.Translate (new Vector3 (0, 0, -15));
				StartCoroutine ("MoveToActualPosition");
			}
			else {
				// This is not intutive at all. 
				// In designers opinion if user taps on napkin he user doen't want to sweep hence we should bring napkin back to initial position.
				gameObject.transform.position = origionalPosition;

				// We should change shape too on tap for the obvious reasons
				changeNapkinRandomly ();

				myBoxCollider.isTrigger = false;
			}

			hasBeenDragged = false;

			touchIndex = -1;

			// This is callback method to send callbacks of release meassage of touches
			PicnicEventHandler.sharedHandlre().mainLayer.touchesReleased (index, gameObject);
		}
	}

	// This function moves the player to his origional position with lerp
	IEnumerator MoveToActualPosition () {
		
		float speed = 10.0f;
		Vector3 difference = gameObject.transform.position - tempOrigionalPosition;
		
		while (difference.magnitude > 0.05f) {

			gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, origionalPosition, Time.deltaTime*speed);
			difference = gameObject.transform.position - origionalPosition;
			
			yield return null;
		}
		shouldFloat = false;
		gameObject.transform.position = origionalPosition;
		// Turning the trigger off here hands the napkin to the FixedUpdate spring, which holds it
		// at origionalPosition.
		myBoxCollider.isTrigger = false;

		changeNapkinShape("napkin-crumpled");
		
		yield return null;
	}

	/* NAPKIN SHAPING */

	// Napkin is not sweeped raw
	void openNapkinForSweeping () {

		changeNapkinShape ("napkin-open");
	}

	/// <summary>
	/// Cycles rather than picks at random: boat, butterfly, duck, normal, then boat again, starting
	/// from napkinType 0. Only boat and duck float.
	/// </summary>
	void changeNapkinRandomly () {
		napkinType ++;
		
		shouldFloat = false;
		
		string shapeName = "napkin-crumpled";
		switch (napkinType) {
			case 1:
				shapeName = "napkin-boat";
				shouldFloat = true;
				break;
			case 2:
				shapeName = "napkin-butterfly";
				break;
			case 3:
				shapeName = "napkin-duck";
				shouldFloat = true;
				break;
			default:
				shapeName = "napkin-normal";
				break;
		}
		
		if (napkinType >= 4) {
			napkinType = 0;
		}
		
		changeNapkinShape (shapeName);
	}

	void changeNapkinShape (string shapeName) {

		string texturePath = PicnicConstants.texturePath + shapeName;
			Sprite tempSprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(texturePath);
		
		// we are changing texturePath of one only and then playing the animation to make it look better
		napkinRenderer2.sprite = tempSprite;

		StartCoroutine ("SwapeFrames");

	}

	/// <summary>
	/// The incoming frame starts at scale 2 and alpha 0, then shrinks by 7 per second in x and
	/// fades in by 7 per second, taking about 0.14 s. The outgoing frame fades out at the same
	/// rate.
	/// </summary>
	IEnumerator SwapeFrames () {

		napkinSprite2.renderer.material.color = new Color (napkinSprite2.renderer.material.color.r, napkinSprite2.renderer.material.color.g, napkinSprite2.renderer.material.color.b, 0); 
		napkinSprite2.transform.localScale = new Vector3 (2.0f,2.0f,1);

		float speedFactor = 7.0f;

		while (napkinSprite2.transform.localScale.x > 1) {

			float currentScale2 = napkinSprite2.transform.localScale.x;
			float currentScale1 = napkinSprite1.transform.localScale.x;

			napkinSprite2.transform.localScale = new Vector3 (currentScale2-Time.deltaTime*speedFactor, currentScale2-Time.deltaTime, 1);
			napkinSprite2.renderer.material.color = new Color (napkinSprite2.renderer.material.color.r, napkinSprite2.renderer.material.color.g, napkinSprite2.renderer.material.color.b, napkinSprite2.renderer.material.color.a + Time.deltaTime*speedFactor); 

			napkinSprite1.transform.localScale = new Vector3 (currentScale1+Time.deltaTime, currentScale1-Time.deltaTime, 1);
			napkinSprite1.renderer.material.color = new Color (napkinSprite1.renderer.material.color.r, napkinSprite1.renderer.material.color.g, napkinSprite1.renderer.material.color.b, napkinSprite1.renderer.material.color.a - Time.deltaTime*speedFactor); 

			if (napkinSprite2.transform.localScale.x > 0.5f) {
				yield return null;
			}

		}
		
		// Floating shapes are pushed 2 units right and 15 nearer the camera, then glide back.
		if (shouldFloat) {
			
			gameObject.transform.Translate (2,0,-15);
			StartCoroutine("MoveToActualPosition");
		}

		napkinSprite2.transform.localScale = new Vector3 (1.0f,1.0f,1);
		napkinSprite1.transform.localScale = new Vector3 (1.0f,1.0f,1);

		napkinSprite2.renderer.material.color = new Color (napkinSprite2.renderer.material.color.r, napkinSprite2.renderer.material.color.g, napkinSprite2.renderer.material.color.b, 1); 
		napkinSprite1.renderer.material.color = new Color (napkinSprite1.renderer.material.color.r, napkinSprite1.renderer.material.color.g, napkinSprite1.renderer.material.color.b, 0); 

		// Change frame
		
		SpriteRenderer tempRenderer = napkinRenderer1;
		// After the swap, napkinRenderer1 and napkinSprite1 refer to the frame that now shows the
		// new shape.
		napkinRenderer1 = napkinRenderer2;
		napkinRenderer2 = tempRenderer;
		
		napkinSprite1 = napkinRenderer1.gameObject;
		napkinSprite2 = napkinRenderer2.gameObject;
		
		yield return null;
		
	}
	
	// This function is called when the Collider other enters the trigger.
	void OnTriggerEnter2D(Collider2D collider) {

		GameObject obj = collider.gameObject;
		// Only a collider named exactly "Plate" is tracked. Any trigger exit clears it.
		if (obj.name == "Plate") {
			plate = obj ;
		}
		
	}
	
	// This function is called every frame for every other collider that is touching the trigger.
	void OnTriggerStay2D(Collider2D collider) {
	}
	
	// This function is called when the Collider other has stopped touching the trigger.
	void OnTriggerExit2D(Collider2D collider) {
		
		plate = null;

	}
}
