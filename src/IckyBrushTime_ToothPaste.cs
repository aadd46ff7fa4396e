/*
 * Runs the toothpaste step of the brushing game from touch input. A tap on toothPasteCollider
 * picks one of three paste objects at random, starts the toothpaste clip on IckyBrushTime_Video,
 * tweens the tube and brush head into place, fades in the teeth dirt and starts a repeating hand
 * hint. Dragging the tube afterwards slides it only leftward, and the distance covered drives the
 * paste material's _Width value up toward 1. At 1 the tube leaves, the brush head collider is
 * brought in and IckyBrushTime_ApplyPaste receives the colour and paste object. Drag moves are
 * ignored until a tap has set tempPaste.
 */
using UnityEngine;

public class IckyBrushTime_ToothPaste : MonoBehaviour {

	public GameObject bluePaste;
	public GameObject yellowPaste;
	public GameObject pinkPaste;
	/// <summary>
	/// Paste object chosen by mainFunction; it stays null until the first tap, which is what makes
	/// FingerGestures_OnFingerDragMove return early before then.
	/// </summary>
	private GameObject tempPaste;
	/// <summary>
	/// Target the paste slides to on tap; its x anchors the width calculation during drags.
	/// </summary>
	private Vector3 tempPastePos;

		
	public GameObject toothPasteObj;	
	public GameObject toothBrushHead;	
	public GameObject toothPasteCollider;
	private Vector3 currenttoothPasteObjPos;
	/// <summary>
	/// Saved at tap time so showToothpasteCollider can put the collider back; Vector3.zero until
	/// then.
	/// </summary>
	private Vector3 toothPasteColliderPos;
	public GameObject toothBrushHeadCollider;
	public GameObject teethDirt;
	public GameObject gargleCollider;
	
	public GameObject handObj;
	public GameObject soundObj;
	/// <summary>
	/// 1, 2 or 3 for blue, yellow or pink, matching tempPaste; 0 before any tap.
	/// </summary>
	private int pasteColor;
	
	
	private IckyBrushTime_GameController mainControllerScript;
	
	private float movePosX;
	private float offsetx;
	private float offsety;
	GameObject selectedObj;
	
	/// <summary>
	/// Only x is used: the tube's leftmost accepted x during the current drag.
	/// </summary>
	Vector3 prevPosX;
	/// <summary>
	/// width is the fill ratio from the latest move; tempWidth is the highest ratio applied, reset
	/// to 0 on each tap.
	/// </summary>
	float width;
	float tempWidth;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void moveToothpasteCollider()
	{
		// Parks the collider at x 1000 with y and z kept; showToothpasteCollider restores the
		// position saved by the last tap.
		toothPasteCollider.transform.position = new Vector3(1000,toothPasteCollider.transform.position.y,toothPasteCollider.transform.position.z);
	}
	
	public void showToothpasteCollider()
	{
		toothPasteCollider.transform.position = toothPasteColliderPos;
	}
	
	public void mainFunction()
	{		
		pasteColor = 0;		
		// Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3 and each
		// branch below is reachable.
		int randomNumber = Random.Range(1,4);	
				
		pasteColor = randomNumber;		
		if(randomNumber ==1)
		{
			tempPaste = bluePaste;
		}
		else if(randomNumber == 2)
		{
			tempPaste = yellowPaste;
		}
		else if(randomNumber == 3)
		{
			tempPaste = pinkPaste;
		}		
	}
	
	
	void OnEnable()
	{
		// Handlers are attached while enabled and removed in OnDisable, so a disabled component
		// receives no gestures.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;	
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject obj = PickObject(fingerPos);
		if (obj == null)
			return;
		if (obj == toothPasteCollider)
		{
			// Fetched on each tap; the controller must sit on the main camera for the video call
			// below.
			mainControllerScript = Camera.main.GetComponent<IckyBrushTime_GameController>();
			// Saved before the collider is parked at x 1000 further down.
			toothPasteColliderPos = toothPasteCollider.transform.position;
			
			
			
			mainFunction();
						
			IckyBrushTime_Video videoScript = mainControllerScript.ickyVideo.GetComponent<IckyBrushTime_Video>();
			videoScript.toothPasteTapped();
			
			// Tube goes to x -100 and brush head to x 220, one second each, keeping their y and z.
			Vector3 toothpastePos = new Vector3(-100, toothPasteObj.transform.position.y, toothPasteObj.transform.position.z);
			Vector3 toothBrushPos = new Vector3(220, toothBrushHead.transform.position.y, toothBrushHead.transform.position.z);
			tempPastePos = new Vector3(-15, tempPaste.transform.position.y, tempPaste.transform.position.z);
						
			currenttoothPasteObjPos =new Vector3(toothpastePos.x,toothpastePos.y,toothpastePos.z);
			iTween.MoveTo(toothPasteObj, iTween.Hash("position", toothpastePos,  "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
			iTween.MoveTo(toothBrushHead, iTween.Hash("position", toothBrushPos,  "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
			
			// Dirt starts fully transparent; teethDirtPos moves it into place after 0.2 s and
			// fades it in.
			teethDirt.renderer.material.color = new Color(1f,1f,1f,0f);
			Invoke("teethDirtPos",0.2f);
			
			
			// The hint first runs 3 s after the tap, then every 10 s, until a full strip of paste
			// triggers CancelInvoke.
			InvokeRepeating("handObjMovement",3f, 10f);
			handObj.transform.localScale = new Vector3(188, 184, 1);
			
			// Paste begins empty; tempWidth is reset with it, so a new tap lets the comparison in
			// the move handler start again from 0.
			tempPaste.renderer.material.SetFloat("_Width",0f);
			tempWidth = 0f;
			iTween.MoveTo(tempPaste, iTween.Hash("position", tempPastePos,  "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
			
			// Both colliders are moved to x 1000, as moveToothpasteCollider does for the paste
			// one.
			toothPasteCollider.transform.position = new Vector3(1000, toothPasteCollider.transform.position.y, toothPasteCollider.transform.position.z);
			gargleCollider.transform.position = new Vector3(1000,-250f,-120f);
				
			
			changeDirtTexture();
		} 	
	
	}
	
	void changeDirtTexture()
	{
		IckyBrushTime_ApplyPaste applyPasteScript = gameObject.GetComponent<IckyBrushTime_ApplyPaste>();
		applyPasteScript.changeTexture();
	}
	
	

	
	void handObjMovement()
	{
		IckyBrushTime_Sounds soundsScript = soundObj.GetComponent<IckyBrushTime_Sounds>();
		soundsScript.playHandMovementSound();
		
		handObj.transform.localScale = new Vector3(188f ,184f ,1f);
		
		// Reset then tripled: 188x184 becomes 564x552, and the tween below divides by 3.2 to
		// 176.25x172.5 over one second.
		handObj.transform.localScale = new Vector3(handObj.transform.localScale.x*3,handObj.transform.localScale.y*3,1);
		
		handObj.transform.position = new Vector3(121f, -295f, -135);
		// When the shrink finishes, handitweenMovement slides the hand to x 0, then returnHandBack
		// parks it at x 1000.
		iTween.ScaleTo(handObj, iTween.Hash("scale", new Vector3((handObj.transform.localScale.x)/3.2f,(handObj.transform.localScale.y)/3.2f,1), "time", 1f, "easetype",iTween.EaseType.linear, "onComplete", "handitweenMovement" ,"oncompleteparams", handObj, "oncompletetarget", gameObject));
		
	}
	
	
	void handitweenMovement(GameObject hand)
	{		
		iTween.MoveTo(hand, iTween.Hash("position",new Vector3(0f, -295f,-135f),"time", 1f, "eastype", iTween.EaseType.linear, "onComplete", "returnHandBack" , "oncompleteparams", hand, "oncompletetarget", gameObject) );
	}
	
	
	void returnHandBack(GameObject hand)
	{
		hand.transform.position = new Vector3(1000f,-295f, -135);
	}
	
	
	void teethDirtPos()
	{
		teethDirt.transform.position = new Vector3(-13f,-215f,-110);
		// Fades alpha from the 0 set on tap up to 1 over two seconds.
		iTween.FadeTo(teethDirt, iTween.Hash("time", 2f, "alpha", 1));
	}
	
	
	
	void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
		GameObject obj = PickObject(fingerPos);
		Vector3 screenPos = GetWorldPos(fingerPos);
		if (obj == null)
			return;		
		if (obj == toothPasteObj)
		{
			selectedObj = obj;
			// Grab offset, so the tube follows the finger at the same distance instead of jumping
			// under it.
			offsetx = screenPos.x - selectedObj.transform.position.x;
			// Starting point for the leftward-only rule in the move handler.
			prevPosX.x = selectedObj.transform.position.x;
			
			IckyBrushTime_Sounds soundsScript = soundObj.GetComponent<IckyBrushTime_Sounds>();
			soundsScript.playPasteSqueezeSound();
			
		}
	}
	
	
	
	void FingerGestures_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if(tempPaste == null)
			return;
		
		Vector3 screenPos = GetWorldPos(fingerPos);
		
		// Worked example: with tempPastePos.x -15 and paste bounds 90 wide this is -45; a tube
		// last accepted at x -135 gives (-45 - -135) / 90 = 1, a full strip. Since width uses
		// prevPosX.x, it reflects the previous accepted position, not this move's finger.
		float tempPasteLastPos = tempPastePos.x - (tempPaste.renderer.bounds.size.x)/3;
		float tempWidth1 = tempPasteLastPos - prevPosX.x;
		width = (tempWidth1) / tempPaste.renderer.bounds.size.x;		
		// Within a drag prevPosX.x only decreases, so width normally rises; the test keeps _Width
		// from being set below a value already shown.
		if(tempWidth <= width)
		{
			if(selectedObj == null)
			{
				return;	
			}
			
			
			selectedObj.transform.position = new Vector3(screenPos.x -offsetx,selectedObj.transform.position.y,selectedObj.transform.position.z);
			
			tempPaste.renderer.material.SetFloat("_Width",width);
			
			// A move to the right is undone by snapping back to prevPosX.x, so the tube can only
			// travel left.
			if(selectedObj.transform.position.x > prevPosX.x)
			{
				selectedObj.transform.position = new Vector3(prevPosX.x,selectedObj.transform.position.y,selectedObj.transform.position.z);
			}
			else
			{				
				prevPosX.x = selectedObj.transform.position.x;
				tempWidth = width;
				// Full strip: the tube is sent to x -1000, the brush head collider comes to x 220,
				// the paste is handed over, and clearing selectedObj ends this drag.
				if(width >= 1)
				{
					iTween.MoveTo(toothPasteObj, iTween.Hash("position", new Vector3(-1000, toothPasteObj.transform.position.y, toothPasteObj.transform.position.z),  "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
					toothBrushHeadCollider.transform.position = new Vector3(220,toothBrushHeadCollider.transform.position.y,toothBrushHeadCollider.transform.position.z);
					IckyBrushTime_ApplyPaste applyPasteScript = gameObject.GetComponent<IckyBrushTime_ApplyPaste>();
					applyPasteScript.addPaste(pasteColor,tempPaste);
					selectedObj = null;
					CancelInvoke("handObjMovement");
				}
			}
		}	
		
	}	
	
	
	void FingerGestures_OnFingerDragEnd( int fingerIndex, Vector2 fingerPos)
	{
		// Later move events are ignored until a new drag starts on the tube.
		selectedObj = null;
	}
	
	
	GameObject PickObject (Vector3 screenPos)
	{
		// Returns the object of the first collider hit within 10000 units along the camera ray, or
		// null.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000))
			return hit.collider.gameObject;
		else
			return null;
	}
	
	public static Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float depth = -ray.origin.z / ray.direction.z; // the depth at which the ray hits the z=0 plane
		return ray.GetPoint(depth);
	}


}
