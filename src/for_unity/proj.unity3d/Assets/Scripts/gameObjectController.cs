/*
 * Drives one balloon carrying a character picture. createObjectWithName loads the picture, scales
 * the object, its collider and its mass, hides the label, and pops the object into view.
 * FixedUpdate runs a small state machine: SELECT_VELOCITY picks a random direction away from the
 * last boundary touched, APPLYING_VELOCITY ramps the velocity toward it, REVERSE_VELOCITY flips
 * it, and FALLING stops steering. Boundary scripts set the state and the side flags; popBubble
 * strips the balloon and physics and drops the character.
 */
using UnityEngine;

public class gameObjectController : MonoBehaviour {
	
	public GameObject ballon;
	public GameObject character;
	public BallonState currentBallonState;
	public GameObject label;
	
	private GameObject crossMark;
	
	public bool balloonPoped;
	public bool balloonMovingWithTouch;
	
	public string objectName;
	public bool isCollidedRight;
	public bool isCollidedLeft;
	public bool isCollidedTop;
	public bool isCollidedBottom;
	public float balloonVelocity = 3.75f;
	
	private Vector3 applyVelocity;
	private Vector3 appliedVelocity;
	private float ranX;
	private float ranY;
	// Use this for initialization
	void Start () {
		balloonPoped = false;
	
	}
	
	public void createObjectWithName(string objectFile ,float scaleFactor) {
		objectName = objectFile;
		
		// The asset path is built from the object name, so objectFile must match a texture name.
		character.renderer.material.mainTexture = (Texture) LoadLocalGame.getAssetAccordingToAvailableResource("WhatElseStartWith/gameObjects/WhatElseStarsWith_"+objectName) ;
		
		Shader unlit = Shader.Find("Unlit/Transparent");
		character.renderer.material.shader = unlit;
		
		Vector3 localScale = this.gameObject.transform.localScale;
		// X and Y scale, collider radius and mass all grow by the same factor, and Z is left as it
		// is. For example, factor 0.8 turns radius 0.5 into 0.4 and mass 1 into 0.8.
		localScale = new Vector3(localScale.x * scaleFactor, localScale.y * scaleFactor, localScale.z);
		this.gameObject.transform.localScale = localScale;
		
		SphereCollider sphereCollider = this.gameObject.GetComponent<SphereCollider>();
		sphereCollider.radius = sphereCollider.radius * scaleFactor;
		
		Rigidbody rigidBody = this.gameObject.GetComponent<Rigidbody>();
		rigidBody.mass =  rigidBody.mass * scaleFactor;
		
		// The label starts fully transparent and only appears when showLabel fades it in.
		iTween.FadeTo(label, iTween.Hash("alpha", 0f, "time", 0.01F));
		Cocos2DExtensions.SetOpacity(label.gameObject,0);
		
		
		TextMesh textMesh = label.GetComponent<TextMesh>();
		
		textMesh.text = objectFile;
		currentBallonState = BallonState.K_SELECT_VELOCITY;
		
		// The final scale is captured after scaling and then set to zero, so the elastic tween
		// grows the object from nothing to full size in 0.2 s.
		Vector3 scale = this.gameObject.transform.localScale;
		this.gameObject.transform.localScale = new Vector3(0, 0, 0);
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", scale, "time", 0.2, "easetype",iTween.EaseType.easeOutElastic));
		
	}
	
	public void tapAnimation(){
		
		Vector3 localScale =this.gameObject.transform.localScale;
		
		// Three tweens of a third of 0.2 s each, staggered by delays: squash wide, then squash
		// tall, then back to the scale captured at the start.
		float time = 0.2f/3.0f;
				iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.05f * localScale.x ,0.95f * localScale.y ,1* localScale.z), "time", time, "easetype",iTween.EaseType.easeInOutSine));
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.95f * localScale.x,1.05f * localScale.y,1* localScale.z) ,"delay", time, "time", time, "easetype",iTween.EaseType.easeInOutSine));
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1 * localScale.x ,1 * localScale.y,1 * localScale.z) ,"delay", 2*time, "time", time, "easetype",iTween.EaseType.easeInOutSine));
	}
	
	public void popBubble(){
		Destroy(ballon);
		Destroy(this.GetComponent<DragRigidbody>());
		// With the rigidbody and collider destroyed, the character no longer collides or is moved
		// by physics, and only the tweens below move it.
		Destroy(this.gameObject.rigidbody);
		Destroy(this.gameObject.GetComponent<SphereCollider>());
		
		float duration = 0.3f;
		float fallingSpeed = 15.0f /2;
		Vector3 endPosition = new Vector3(character.transform.position.x , -1.7f ,-1f);
		float distance = Vector3.Distance(character.transform.position , endPosition);
		float timer = distance/fallingSpeed;
		
		Debug.Log("Time of Falling " + timer);
		
		// The character first rises 1.25 units over 0.3 s, then falls to y -1.7 over one second.
		iTween.MoveTo(character, iTween.Hash("position", new Vector3(character.transform.position.x,character.transform.position.y + 1.25f,-1f), "time", duration, "easetype",iTween.EaseType.easeOutSine));
		
		// removeObject destroys only the character; this object itself stays in the scene.
		iTween.MoveTo(character, iTween.Hash("delay",duration,"position", endPosition, "time", 1.0f, "onComplete","removeObject", "oncompletetarget", this.gameObject, "easetype",iTween.EaseType.easeInSine));

	}
	
	public void ShowCrossMark(){
		// Only one cross mark exists at a time; the reference is cleared when RemoveCrossMark runs
		// at the end of the fade-out.
		if(crossMark){
			return;
		}
				
		crossMark = Cocos2DExtensions.CreateSpriteWithTextureName(crossMark, "crossMark", "WhatElseStartWith/CrossMark", true, true);
		
		Shader unlit = Shader.Find("Unlit/Transparent");
		crossMark.renderer.material.shader = unlit;
		
		crossMark.transform.parent =  this.gameObject.transform;
		crossMark.transform.localPosition = new Vector3(0,0,-1);
		crossMark.transform.localScale = new Vector3(0.025f,0.025f,1);
		
			
		crossMark.renderer.material.color = new Color(1,1,1,0);
		
		// Fades in over 0.35 s; the second tween waits 0.35 s, then fades out over the same time.
		iTween.FadeTo(crossMark,iTween.Hash("alpha",1.0f, "time",0.35f));
		iTween.FadeTo(crossMark,iTween.Hash("alpha",0f, "time",0.35f, "delay", 0.35f, "onComplete","RemoveCrossMark", "oncompletetarget", this.gameObject)); 
		
		
	}
	
	public void RemoveCrossMark(){
		if(crossMark != null){
			Destroy(crossMark);
			crossMark = null;
		}
	}
	
	public void showLabel(){
		// Stopping running tweens first lets a repeated call restart the fade instead of being
		// overlapped by an earlier fade-out.
		iTween.Stop(label);
		iTween.FadeTo(label,iTween.Hash("alpha", 1.0f, "time",0.35f)); 
		iTween.FadeTo(label,iTween.Hash("alpha", 0f, "time", 0.35f, "delay", 2.0f)); 
	}
	
	void removeObject(){
		Destroy(character);
	}
	
	void FixedUpdate(){
		// Steering runs only while the balloon is neither being dragged nor popped.
		if(!balloonMovingWithTouch && !balloonPoped){
			
			if(currentBallonState == BallonState.K_APPLYING_VELOCITY){
				float xVel =  0;
				float yVel =  0;
				
				// Each axis moves 0.01 per physics step from appliedVelocity toward its target,
				// then lands exactly on the target. A target x of 1.5 takes about 150 steps from
				// zero. An axis whose target is zero stays at zero.
				if(applyVelocity.x <0 ){
					xVel = appliedVelocity.x > applyVelocity.x?appliedVelocity.x - 0.01f:applyVelocity.x;
				}else if(applyVelocity.x >0 ){
					xVel = appliedVelocity.x < applyVelocity.x?appliedVelocity.x + 0.01f:applyVelocity.x;
				}
				if(applyVelocity.y <0 ){
					yVel = appliedVelocity.y > applyVelocity.y? appliedVelocity.y - 0.01f:applyVelocity.y;
				}else if(applyVelocity.y >0 ){
					yVel = appliedVelocity.y < applyVelocity.y?  appliedVelocity.y +  0.01f:applyVelocity.y;
				}
				
				// Ramping continues only while both axes still differ from their targets. As soon
				// as either axis lands on its target, the state becomes FALLING and velocity is no
				// longer set here.
				if(appliedVelocity.x != applyVelocity.x && appliedVelocity.y != applyVelocity.y){
					appliedVelocity = new Vector3(xVel, yVel,0);
					this.rigidbody.velocity =  appliedVelocity;
				}else{
				 currentBallonState = BallonState.K_FALLING;
				}
			
			}else if(currentBallonState == BallonState.K_REVERSE_VELOCITY){
			  	// appliedVelocity is kept, so the ramp runs from the current speed toward the
			  	// opposite target and turns the balloon gradually.
			  	applyVelocity = -applyVelocity;
				currentBallonState = BallonState.K_APPLYING_VELOCITY;
			}else if(currentBallonState == BallonState.K_SELECT_VELOCITY){
				
				// Speeds are drawn from 1.0 to 1.7, and Random.Range(0,2) returns 0 or 1, so each
				// sign flip is a coin toss. A right hit forces x negative and a top hit forces y
				// negative. Only the first flag set, checked in the order right, left, top,
				// bottom, has any effect.
				ranX = Random.Range(1.0f, 1.7f);
				ranY = Random.Range(1.0f , 1.7f);
				if(this.isCollidedRight){
					ranX = -ranX;
					if(Random.Range(0,2) == 1){
						ranY = -ranY;
					}
				}else if(this.isCollidedLeft){
					if(Random.Range(0,2) == 1){
						ranY = -ranY;
					}
				}else if(this.isCollidedTop){
					ranY = -ranY;
					if(Random.Range(0,2) == 1){
						ranX = -ranX;
					}
				}else if(this.isCollidedBottom){
					if(Random.Range(0,2) == 1){
						ranX = -ranX;
					}
				}else{
					if(Random.Range(0,2) == 1){
						ranY = -ranY;
					}
					if(Random.Range(0,2) == 1){
						ranX = -ranX;
					}
				}
				// Starting from zero makes each new direction ramp up from standstill; the side
				// flags are cleared so the next pick is steered only by the next hit.
				appliedVelocity = Vector3.zero; 
				applyVelocity = new Vector3(ranX , ranY,0);
				currentBallonState = BallonState.K_APPLYING_VELOCITY;
				isCollidedLeft = false;
				isCollidedRight = false;
				isCollidedTop = false;
				isCollidedBottom = false;
			
			}
		}
	}
	
	
	/// <summary>
	/// K_FALLING has no branch in FixedUpdate, so the rigidbody keeps whatever velocity physics
	/// gives it until a boundary changes the state.
	/// </summary>
	public enum BallonState{
		K_FALLING,
		K_REVERSE_VELOCITY,
		K_APPLYING_VELOCITY,
		K_SELECT_VELOCITY
	}
}
