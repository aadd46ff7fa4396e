using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class SOA_Dragable : MonoBehaviour {

	public float toVel = 5f;    //determines the velocity needed to reach the mouse - Affects Responsiveness                    
	public float maxVel = 100f; //determines how fast game object may move            
	
	public float maxForce = 1000f; //images are restricted by this amount                    
	public float gain = 50f; //determines how fast the image reaches the necessary velocity                    
	
	public Camera cam;

	private Rigidbody2D myRigidbody;
	private bool canMove;
	private GameObject connectedObject;
	private Vector3 differenceBWAnchor;
	
	private Vector3 startingPos;

	private bool icrementedMovesCount;

	private SOA_GameManager _gameManager;
	
	void Start() {
		
		_gameManager = GameObject.Find("GameManager").GetComponent<SOA_GameManager>();

		// Adds the AudioSource that OnMouseDown plays through.
		gameObject.AddComponent<AudioSource>();
		
		//grab a reference to my Rigidbody2D
		myRigidbody = rigidbody2D;
		
		if(!cam)
		{
			cam = Camera.main;
		}
		
		if(!cam)
		{
			Debug.LogError("Can't find camera tagged MainCamera");
			return;
		}
	}
	
	void OnMouseDown() {

		// When touch is disabled, the press is ignored and nothing is recorded.
		if(!_gameManager.isTouchEnabled){
			return;
		}

		startingPos = this.transform.position;

		_gameManager.MovingStarted(this.transform.localPosition);

		string path = "SOA/Sounds/Sfx/select_tap_0";

		// Picks clip suffix 1 to 4, since the upper bound 5 is excluded.
		int takeOne = Random.Range(1, 5);

		AudioClip clip = LoadLocalGame.getAssetAccordingToAvailableResource(path + takeOne) as AudioClip;
		
		audio.clip = clip;
		
		audio.Play ();

		canMove = true;
		// Gravity is off while held and restored to 1 on release.
		myRigidbody.gravityScale = 0.0f;
		Vector3 mouseRay = cam.ScreenToWorldPoint(Input.mousePosition);
		mouseRay.z = gameObject.transform.position.z;
		
		// The grab offset keeps the touched point under the pointer instead of snapping the
		// object's centre to it.
		differenceBWAnchor = mouseRay - transform.position;
		
	}
	
	void OnMouseDrag() {
		
		if(!_gameManager.isTouchEnabled){
			return;
		}

		//calculate the current mouse position in the world coordinates and match it's depth with current object depth 
		Vector3 mouseRay = cam.ScreenToWorldPoint(Input.mousePosition);
		mouseRay.z = gameObject.transform.position.z;
		
		float xMovement = mouseRay.x - startingPos.x;
		float yMovement = mouseRay.y - startingPos.y;

		if(xMovement < 0){
			xMovement = -1 * xMovement;
		}
		
		if(yMovement < 0){
			yMovement = -1 * yMovement;
		}
		
		// A move counts once per drag, once the pointer is more than 2 world units from the start
		// on either axis. OnMouseUp resets the flag.
		if((xMovement > 2.0f) || (yMovement > 2.0f)){
			
			if(!icrementedMovesCount){
				_gameManager.incrementMovesCount();
				icrementedMovesCount = true;
			}
		}
	}
	
	void OnMouseUp() {

		if(!_gameManager.isTouchEnabled){
			return;
		}

		_gameManager.MovingStoped(this.transform.localPosition);

		//release the object	
		canMove = false;
		myRigidbody.gravityScale = 1.0f;
		icrementedMovesCount = false;
	}
	
	private void createNewBody(Vector3 pos){
		
		//create game object where we are going to anchor our mouse	
		connectedObject = new GameObject();	
		connectedObject.transform.position = pos;	
		Rigidbody2D body = connectedObject.AddComponent<Rigidbody2D>();	
		body.gravityScale = 0f;
		
		//add the hinge component, required for the Box2D Joint to connect the object with the mouse	
		HingeJoint2D hinge = connectedObject.AddComponent<HingeJoint2D>();	
		hinge.connectedAnchor = hinge.anchor = new Vector2(0.5f, 0.5f);	
		hinge.connectedBody = myRigidbody;	
		canMove = true;
		
	}	
	
	void FixedUpdate() {	
		
		//if the object can move, update the gameobjects position.	
		if(!canMove){
			return;
		}	
		
		//grab our mouse position	
		Vector3 mousePosition = Input.mousePosition;	
		//convert that position to world space	
		Vector3 mouseRay = cam.ScreenToWorldPoint(mousePosition);
		mouseRay.z = gameObject.transform.position.z;
		
		//calculate the change in velocity	
		Vector3 forceCalculation = (mouseRay - (transform.position + differenceBWAnchor));
		// Motion stays in the 2D plane.
		forceCalculation.z = 0.0f;	
		
		// Example: an offset of 3 units gives a target speed of 15, and the target speed is capped
		// at maxVel (100).
		Vector3 newVel = Vector3.ClampMagnitude(toVel * forceCalculation, maxVel);	
		
		Vector3 frcVel = newVel - new Vector3(rigidbody2D.velocity.x, rigidbody2D.velocity.y, 0f);
		
		//take the newVelocity, convert it to acceleration, and clamp it.    
		Vector3 forceVel = Vector3.ClampMagnitude(gain * frcVel, maxForce);	
		
		//update the object's Box2D.	
		myRigidbody.AddForce (forceVel);
	}
}
