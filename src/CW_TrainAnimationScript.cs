/*
 * Moves the train back and forth across the screen. moveTrain runs every 1/30 s and steps the
 * train by trainSpeed with a one-tick iTween move. On reaching plus or minus DEVICE_WIDTH it jumps
 * back inside and reverses, mirroring the train, its letters and its bonus balls. Engine whistle
 * smoke plays on random timers, a tap or drag end on the Engine collider briefly speeds up the
 * icky animation, and moveOutTrain pushes the train off screen before normal stepping resumes.
 */
using UnityEngine;

public class CW_SG_TrainAnimationScript : MonoBehaviour {
	
	/// <summary>
	/// The field is public, but Start overwrites it with 1400.
	/// </summary>
	public int DEVICE_WIDTH ;

	private CW_SG_MainGameScene mainSceneScript;
	
	private GameObject engine;
	private bool isTrainFlipped = false;
	private GameObject tyreF ;
	private GameObject tyreB ;
	
	public GameObject[] bounusBalls;

	/// <summary>
	/// The distance per moveTrain tick. Start replaces it 0.1 s later with gameSpeed/3.
	/// </summary>
	private float trainSpeed = 3;
	private bool ickyUpMove = true ;
	
	private float fps = 1.0f / 30.0f;
    /// <summary>
    /// Becomes false once the train first reaches the left edge. Letter position shifts in
    /// flipLetters apply only after that.
    /// </summary>
    private bool firstLap = true;


	// Use this for initialization
	void Start () {
		DEVICE_WIDTH = 1400;
		mainSceneScript = Camera.main.GetComponent<CW_SG_MainGameScene>();
		engine = transform.FindChild("Engine").gameObject;
		
		// The first whistle comes after 3 to 7 seconds, since the int overload excludes 8.
		Invoke("trainEngineWistle",UnityEngine.Random.Range(3,8));
		tyreF = engine.transform.FindChild("TyreF").gameObject;
		tyreB = engine.transform.FindChild("TyreB").gameObject;
        Invoke("setTrainSpeed", 0.1f);
        // Steps the train once per frame interval, starting one interval after Start.
        InvokeRepeating("moveTrain",fps,fps);
	}

    void setTrainSpeed() {
        trainSpeed = mainSceneScript.dataManager.gameSpeed / 3f;
    }

    void moveTrain() {
		// At the right edge the train jumps to DEVICE_WIDTH/2 + 100, which is 800 with a width of
		// 1400, and then moves left.
		if(transform.position.x >= DEVICE_WIDTH) {
			isTrainFlipped = false;
			Invoke("trainEngineWistle",UnityEngine.Random.Range(10,15));
			transform.position = new Vector3(DEVICE_WIDTH/2 + 100, transform.position.y, transform.position.z);
			makeBounceDuckUnflip(1);
		}
		else if(transform.position.x <= -DEVICE_WIDTH) {
			firstLap = false;
			isTrainFlipped = true;
			Invoke("trainEngineWistle",UnityEngine.Random.Range(10,15));
			transform.position = new Vector3(-DEVICE_WIDTH/2 - 100, transform.position.y, transform.position.z);
			makeBounceDuckUnflip(-1);			
		}
		
		
        // Each tween lasts one tick, so consecutive ticks chain into continuous motion. A flipped
        // train moves toward +x with x scale -1.
        if(isTrainFlipped) {
            iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(transform.position.x + trainSpeed,transform.position.y,transform.position.z),"time",fps ));
			transform.localScale = new Vector3(-1,transform.localScale.y,transform.localScale.z);
			flipLetters(-1);
		}
        else {
            iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(transform.position.x - trainSpeed,transform.position.y,transform.position.z),"time",fps ));
			transform.localScale = new Vector3(1,transform.localScale.y,transform.localScale.z);
			flipLetters(1);
		}

		// Both tyres turn by an iTween RotateBy amount of -0.2 on z per tick.
		iTween.RotateBy(tyreB,new Vector3(0,0,-0.2f),fps);
		iTween.RotateBy(tyreF,new Vector3(0,0,-0.2f),fps);
	}

	void makeBounceDuckUnflip(int flipDirection) {
		Debug.Log("makeBounceDuckUnflip CALLED");
		foreach(GameObject bonusBall in bounusBalls) {
			// Bonus balls take the travel direction as their x scale, so they face the same way as
			// the train.
			bonusBall.transform.localScale = new Vector3(flipDirection,bonusBall.transform.localScale.y,1);
		}

	}

	void trainEngineWistle() {
		// Cancels any other pending whistle, so only the edge handlers schedule the next one.
		CancelInvoke("trainEngineWistle");
		int directionFactor = 1;
		if(isTrainFlipped) {
			directionFactor = -1;
		}
		// Each puff drifts 80 up and 50 in the travel direction while it grows and fades over 2.5
		// s. The second puff starts moving and scaling a quarter later, at 0.625 s.
		float time = 2.5f;
		GameObject smoke1 = engine.transform.FindChild("Smoke").gameObject;
		iTween.MoveBy(smoke1, iTween.Hash("y",80,"x",(50 * directionFactor),"time",time ));
		iTween.ScaleTo(smoke1, iTween.Hash("scale",new Vector3(82,60,1),"time",time ));
		iTween.FadeTo(smoke1, iTween.Hash("alpha",0f,"time",time));

		GameObject smoke2 = engine.transform.FindChild("Smoke2").gameObject;
		iTween.MoveBy(smoke2, iTween.Hash("delay",time/4,"y",80,"x",(50 * directionFactor),"time",time ));
		iTween.ScaleTo(smoke2, iTween.Hash("delay",time/4,"scale",new Vector3(82,60,1),"time",time ));
		iTween.FadeTo(smoke2, iTween.Hash("alpha",0.0,"time",time));

		Invoke("resetTrainEngineSmokePosition",time);
		mainSceneScript.playTrainWhistleSound();
	}

	void resetTrainEngineSmokePosition() {
		int directionFactor = 1;
		if(isTrainFlipped) {
			directionFactor = -1;
		}
		GameObject smoke1 = engine.transform.FindChild("Smoke").gameObject;
		GameObject smoke2 = engine.transform.FindChild("Smoke2").gameObject;
		// Moves each puff back by the same 80 and 50, then snaps scale to zero and alpha to 1 so
		// the next whistle starts hidden.
		smoke1.transform.position = new Vector3(smoke1.transform.position.x - (50 * directionFactor),smoke1.transform.position.y - 80,smoke1.transform.position.z);
		smoke2.transform.position = new Vector3(smoke2.transform.position.x - (50 * directionFactor),smoke2.transform.position.y - 80,smoke2.transform.position.z);

		iTween.ScaleTo(smoke1, iTween.Hash("scale",new Vector3(0,0,1),"time",0 ));
		iTween.ScaleTo(smoke2, iTween.Hash("scale",new Vector3(0,0,1),"time",0 ));

		iTween.FadeTo(smoke1, iTween.Hash("alpha",1,"time",0 ));
		iTween.FadeTo(smoke2, iTween.Hash("alpha",1,"time",0 ));
	}

	void ickyHitAnim() {
		CancelInvoke("ickyHitAnim");
		GameObject icky = engine.transform.FindChild("icky").gameObject;
		
		mainSceneScript.playIckyHitSound();
		
		// Plays five times faster for 0.5 s, then resetIckyAnimSpeed sets the speed back to 1.
		icky.animation["ickyAnim"].speed = 5;
		Invoke("resetIckyAnimSpeed",0.5f);
	}

	void resetIckyAnimSpeed() {
		CancelInvoke("resetIckyAnimSpeed");
		GameObject icky = engine.transform.FindChild("icky").gameObject;
		
		icky.animation["ickyAnim"].speed = 1;
	}
	
	public void moveOutTrain() {
		// Waits 1.1 s before stepping resumes, which lets the one-second exit move finish first.
		CancelInvoke("moveTrain");
		InvokeRepeating("moveTrain",1.1f,fps);
		GameObject train = engine.transform.FindChild("Cart").gameObject;
		if(isTrainFlipped) {
            // The exit move runs only if the train is still within half the screen plus half the
            // cart's x scale. A flipped train exits toward +DEVICE_WIDTH, where moveTrain then
            // wraps it.
            if(transform.position.x > -((DEVICE_WIDTH/2) + train.transform.localScale.x/2)) {
				iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(DEVICE_WIDTH,transform.position.y,transform.position.z),"time",1 ));
				return;
			}
		}
		if(!isTrainFlipped) {
            if(transform.position.x < ((DEVICE_WIDTH/2) + train.transform.localScale.x/2)) {
				iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(-DEVICE_WIDTH,transform.position.y,transform.position.z),"time",1 ));
			}
		}
	}	
	
	private void flipLetters(int direction) {
		TextMesh[] letters = GetComponentsInChildren<TextMesh>();
		for(int i =0 ; i < letters.Length ; i++) {
			if(letters[i].name == "letter") {
				GameObject letter = letters[i].gameObject;
				// Letters stay at scale 3 and are mirrored with the train. From the second lap
				// their local x is set to 2 or -2 by direction.
				letter.transform.localScale = new Vector3(3 * direction,3,1);
				if(!firstLap) {
                    if (direction == -1) {
				    	letter.transform.localPosition = new Vector3(2,letter.transform.localPosition.y,letter.transform.localPosition.z);
				    }
				    else {
				    	letter.transform.localPosition = new Vector3(-2,letter.transform.localPosition.y,letter.transform.localPosition.z);
				    }
				}
			}
		}
		
	}

    void OnEnable() {
        FingerGestures.OnTap += FingureGestures_OnTap;
        FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
    }

    // Unsubscribe events
    void OnDisable() {
        FingerGestures.OnTap -= FingureGestures_OnTap;
        FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;
        // Also cancels moveTrain and any pending whistle or icky calls.
        CancelInvoke();
    }

    void FingureGestures_OnTap(Vector2 fingerPos, int tapCount) {

        // The delay uses the raw screen y: (y + DEVICE_HEIGHT/2) * 0.0004.
        float speed = (fingerPos.y + (mainSceneScript.DEVICE_HEIGHT/2f)) * 0.0004f;

        GameObject obj = PickObject(fingerPos);
                
        // Only a hit on the object named "Engine" triggers the icky animation.
        if(obj != null && obj.gameObject.name == "Engine") {
            Invoke("ickyHitAnim",speed);
        }
    }

    void FingureGestures_OnDragEnd(int fingerIndex/* 0, 1, or 2*/, Vector2 fingerPos) {
        float speed = (fingerPos.y + (mainSceneScript.DEVICE_HEIGHT/2f)) * 0.0004f;
        
        GameObject obj = PickObject(fingerPos);
        
        if(obj != null && obj.gameObject.name == "Engine") {
            Invoke("ickyHitAnim",speed);
        }
    }


    GameObject PickObject(Vector3 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, 10000)) {
            return hit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Intersects the ray with the z = 0 plane.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        float dist = -ray.origin.z/ray.direction.z;  
        return ray.GetPoint(dist);
    }

}
