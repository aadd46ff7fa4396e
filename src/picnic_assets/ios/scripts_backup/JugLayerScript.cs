using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A draggable jug that pours into a glass. While held it is a kinematic trigger. On release below
/// y 0.5 it stays put as a solid body; otherwise it glides back to where it started.
/// </summary>
public class JugLayerScript : MonoBehaviour {

	private bool inCollision = false;
	private bool canMove = false;
	private Camera cam;
	
	private Vector3 differenceBWAnchor;

	public int	jugType;			// 0: for Water, 1: for Juice
	public GameObject waterFlowObject;
	public GameObject contentLayer;

	private Vector3 origionalPosition;
	private RippleScript ripple;
	
	
	private Rigidbody2D myRigidbody;
	private BoxCollider2D myBoxCollider;
	private SpriteRenderer waterFlowRenderer;
	private Sprite waterFlowTexture1;
	private Sprite waterFlowTexture2;
	private int waterFrameToPlay = 1;
	private GlassLayerScript collidingGlass;

	public bool isAnimating = false;
	private int touchIndex = -1;

	/* JUG CALLBACKS */

	// This function is called when the script instance is being loaded.
	void Start () {
		cam = Camera.main;
		origionalPosition = gameObject.transform.position;
		
		myRigidbody = rigidbody2D;
		myBoxCollider = GetComponent<BoxCollider2D> ();
		
		// Starting as a kinematic trigger keeps the jug from falling and lets it only report
		// overlaps until it is released low.
		myRigidbody.isKinematic = true;
		myBoxCollider.isTrigger = true;
		
		ripple = contentLayer.GetComponentInChildren<RippleScript>();
		
		// Initially player is of 70% size 
		gameObject.transform.localScale = new Vector3 (0.7f, 0.7f, 1);

		waterFlowRenderer = waterFlowObject.GetComponent<SpriteRenderer>();
		
		string texturePath;
		if (jugType == 1) {
			texturePath = PicnicConstants.texturePath + "juice";
		}
		else {
			texturePath = PicnicConstants.texturePath + "water";
		}
		
		// Appending an int concatenates its digits, so "...water" becomes "...water1" and
		// "...water2".
		string texturePath1 = texturePath + 1;
		string texturePath2 = texturePath + 2;
		
		
		Sprite tempSprite = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(texturePath1); 
		waterFlowTexture1 = tempSprite;
		
		Sprite tempSprite2 = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(texturePath2);
		// If the second frame is not found, waterFlowTexture2 keeps its previous value.
		if (tempSprite2 != null) {
			waterFlowTexture2 = tempSprite2;
		}
		
		// The flow sprite stays invisible (alpha 0) until a pour starts.
		waterFlowRenderer.color = new Color(waterFlowRenderer.color.r, waterFlowRenderer.color.g, waterFlowRenderer.color.b, 0);
	}
	
	// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	void FixedUpdate () {
		// Once the jug is released as a solid body, its velocity is zeroed every physics step, so
		// gravity and pushes never build up motion.
		if (!myRigidbody.isKinematic) {
			myRigidbody.velocity = new Vector3 (0, 0, 0);
		}
	}

	// Update is called once per frame
	void Update () {

	}
	
	/* JUG CALLBACKS END */
	


	/* GAME EVENT CALLBACKS */
	/*
	 	NOTE: All Events with hashtable is given in EventHandler.cs
	 */

	// Called after object is tapped
	private void objectTapped (System.Collections.Hashtable table) {
	}

	// Called after touch is began
	
	private void touchBegan (System.Collections.Hashtable table) {
		// Only one finger owns the jug at a time; -1 means no finger holds it.
		if (touchIndex == -1 ) {
			
			// Remove heighlighting
			removeAnimationTutorial ();
			
			// Putting the thing in front
			gameObject.transform.Translate (new Vector3(0,0,-15));
			
			int index = (int) table ["fingerIndex"];
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];

			touchIndex = index;
			// touchPosition is given in raw form

			PicnicEventHandler.sharedHandlre().mainLayer.toucheClaimed (index, gameObject);

			myRigidbody.isKinematic = true;
			myBoxCollider.isTrigger = true;
			// The jug is tilted 15 degrees while held, 45 while pouring and 0 when let go.
			contentLayer.transform.eulerAngles = new Vector3 (0,0,15);

			if (ripple != null) {
				ripple.stopRippleAnimation ();
			}
		
			canMove = true;
		}
	}

	// Called after touch is moved
	private void touchMoved (System.Collections.Hashtable table) {

		int index = (int) table ["fingerIndex"];

		if (index == touchIndex) {
			
			Vector2 touchPosition = (Vector2) table ["Position"];
			Vector2 deltaFingerMoved = (Vector2) table ["delta"];
			
			Vector3 movePosition = new Vector3 (touchPosition.x, touchPosition.y, gameObject.transform.position.z);
			
			movePosition = cam.ScreenToWorldPoint (movePosition);
			
			
			// The converted z is discarded so the jug keeps its own depth.
			movePosition = new Vector3 (movePosition.x, movePosition.y , gameObject.transform.position.z);
			
			// This code stops the jug from moving outside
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
			
			// By here x lies in [-14.3, 14.25] and y in [-8.85, 8.85]. For example, a touch that
			// maps to x 20 lands at 14.25.
			gameObject.transform.position = movePosition;

			// While pouring, the content layer is pinned 2 right of and 1.5 above the glass, at z
			// 0, wherever the jug is dragged. A glass at (3, -2) puts it at (5, -0.5).
			if (collidingGlass != null) {
				float xPosition = collidingGlass.transform.position.x+2;
				float yPosition = collidingGlass.transform.position.y+1.5f;
				contentLayer.transform.position = new Vector3 (xPosition, yPosition, 0);
			}

		}
	}

	// Called after touch is ended
	private void touchEnded (System.Collections.Hashtable table) {

		int index = (int) table ["fingerIndex"];

		if (index == touchIndex) {

			// This undoes the -15 z shift made in touchBegan; the two shifts must stay paired or
			// the jug's depth drifts with each drag.
			gameObject.transform.Translate (new Vector3(0,0,15));

			contentLayer.transform.eulerAngles = new Vector3 (0,0,0);

			stopWaterFlowAnimation();

			// Released below y 0.5, the jug stays where it was dropped and starts the ripple. At
			// or above 0.5 it glides back.
			if (gameObject.transform.position.y < 0.5f) {
				if (ripple != null) {
					ripple.startRippleAnimation ();
				}
				myRigidbody.isKinematic = false;
				myBoxCollider.isTrigger = false;
			}
			else {
				StartCoroutine ("MoveToActualPosition");
			}
		
			// Unsubscribing before clearing the reference stops the glass from calling back into a
			// jug that has let go.
			if (collidingGlass != null) {
				collidingGlass.waterFillingDelegate -= glassDidFinishedFilling;
				collidingGlass = null;
				contentLayer.transform.localPosition = new Vector3 (0, 0, 0);
			}

			canMove = false;
			PicnicEventHandler.sharedHandlre().mainLayer.touchesReleased (index, gameObject);
			// Reset only after the release is reported, so mainLayer is given the finger that held
			// the jug.
			touchIndex = -1;
		}
	}

	// This function moves the player to his origional position with lerp
	IEnumerator MoveToActualPosition () {
		
		float speed = 10.0f;
		Vector3 difference = gameObject.transform.position - origionalPosition;
		
		while (difference.magnitude > 0.05f) {
			gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, origionalPosition, Time.deltaTime*speed);
			
			difference = gameObject.transform.position - origionalPosition;
			
			yield return null;
		}
		gameObject.transform.position = origionalPosition;
		
		jugFinishedAnimating();
		
		yield return null;
	}

	void runWaterFlowAnimation () {
		StartCoroutine ("startWaterFlow");
	}

	// This function stops the waterflow animation
	void stopWaterFlowAnimation () {
		waterFlowRenderer.color = new Color(waterFlowRenderer.color.r, waterFlowRenderer.color.g, waterFlowRenderer.color.b, 0);
		// A coroutine started by name can be stopped only by the same name, so this must match the
		// string used in runWaterFlowAnimation.
		StopCoroutine ("startWaterFlow");
	}

	/// <summary>
	/// The glass calls this after each fill step. The jug pours again while the glass has room;
	/// once the glass is full, it stops the flow, returns to the held 15-degree tilt and drops the
	/// glass.
	/// </summary>
	void glassDidFinishedFilling () {

		if (collidingGlass != null) {
			if (collidingGlass.canAddWater ()) {
				collidingGlass.addWater (jugType);
			}
			else {
				stopWaterFlowAnimation ();
				contentLayer.transform.eulerAngles = new Vector3 (0,0,15);
				contentLayer.transform.localPosition = new Vector3 (0, 0, 0);
				collidingGlass = null;
			}
		}
	}

	// This coroutine player zoon in animation
	IEnumerator scaleToOriginal () {
		
		float currentScale = gameObject.transform.localScale.x;
		
		while (currentScale < 1) {
			
			currentScale += 2.0f * Time.deltaTime;
			
			if (currentScale > 1.0f) {
				currentScale = 1.0f;
			}
			
			gameObject.transform.localScale = new Vector3 (currentScale, currentScale, 1);
			
			yield return null;
			
		}
		
		yield return null;		
	}

	/// <summary>
	/// Alternates the two flow frames every 0.1 s until stopped by name. Since waterFrameToPlay
	/// starts at 1, the first step gives 0 and shows the second frame.
	/// </summary>
	IEnumerator startWaterFlow () {
		waterFlowRenderer.color = new Color(waterFlowRenderer.color.r, waterFlowRenderer.color.g, waterFlowRenderer.color.b, 1);

		while (true) {
			waterFrameToPlay ++;
			waterFrameToPlay %= 2;
			if (waterFrameToPlay == 1) {
				waterFlowRenderer.sprite = waterFlowTexture1;	
			}
			else {
				waterFlowRenderer.sprite = waterFlowTexture2;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	// This coroutine player zoon out animation
	IEnumerator scaleDown () {
		
		float currentScale = gameObject.transform.localScale.x;
		
		while (currentScale > 0.7f) {
			
			currentScale -= 2.0f * Time.deltaTime;
			
			if (currentScale < 0.7f) {
				currentScale = 0.7f;
			}
			
			gameObject.transform.localScale = new Vector3 (currentScale, currentScale, 1);
			
			yield return null;
			
		}
		
		yield return null;
		
	}
	
	// This function is called when the Collider other enters the trigger.
	void OnTriggerEnter2D(Collider2D collider) {
		
		inCollision = true;

		if (collider.gameObject.name == "glass") {
			GlassLayerScript glassScript = collider.gameObject.GetComponent<GlassLayerScript>();
			
			// A pour begins only if the collider is named exactly "glass", has room, and a finger
			// is holding the jug.
			if (glassScript != null && glassScript.canAddWater () && touchIndex != -1) {

				collidingGlass = glassScript;

				collidingGlass.waterFillingDelegate += glassDidFinishedFilling;
				
				contentLayer.transform.eulerAngles = new Vector3 (0,0,45);

				runWaterFlowAnimation ();

				collidingGlass.addWater (jugType);
				
			}
		}
	}
	
	// This function is called every frame for every other collider that is touching the trigger.
	void OnTriggerStay2D(Collider2D collider) {

	}
	
	// This function is called when the Collider other has stopped touching the trigger.
	void OnTriggerExit2D(Collider2D collider) {

		// Any collider leaving the trigger ends the pour, not only the glass.
		if (collidingGlass != null) {

			collidingGlass.waterFillingDelegate -= glassDidFinishedFilling;
			collidingGlass = null;
			contentLayer.transform.localPosition = new Vector3 (0,0,0);
		}

		inCollision = false;

		stopWaterFlowAnimation ();

		// The 15-degree held tilt is restored only while the jug is still being dragged.
		if (canMove) {
			contentLayer.transform.eulerAngles = new Vector3 (0,0,15);
		}
	}
	

	/* ANIMATION CALLS */


	 /*
	  	Below functions are called in order for animation to be played in player
		* runTutorialAnimation () -> For tutorial
		* removeAnimationTutorial () -> When animation is removed after tutorial is over
		* jugFinishedAnimating () -> When animation is finished
	  */

	public void runTutorialAnimation () {
		
		// Change player size from 70% to 100%
		// Then change it back to 70%

		Animator animator = gameObject.GetComponent<Animator>();
		
		animator.SetBool("ScaleToONE", false);
		animator.SetBool("ScaleTOLessONE", false);
		animator.SetBool("triggerAnimation", true);
		isAnimating = true;
	}
	
	public void removeAnimationTutorial () {
		
		Animator animator = gameObject.GetComponent<Animator>();
		
		animator.SetBool("triggerAnimation", false);
		animator.SetBool("ScaleTOLessONE", false);
		animator.SetBool("ScaleToONE", true);
		isAnimating = false;
		
	}
	
	public void jugFinishedAnimating () {
		
		Animator animator = gameObject.GetComponent<Animator>();
		isAnimating = false;
		animator.SetBool("triggerAnimation", false);
		
		// Back at a start position above y 0.5, the jug gets ScaleTOLessONE; at or below it,
		// ScaleToONE.
		if (gameObject.transform.position.y > 0.5f) {
			animator.SetBool("ScaleToONE", false);
			animator.SetBool("ScaleTOLessONE", true);
		}
		else {
			animator.SetBool("ScaleTOLessONE", false);
			animator.SetBool("ScaleToONE", true);
		}
	}
}
