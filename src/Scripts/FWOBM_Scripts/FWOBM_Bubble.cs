/*
 * Runs one draggable bubble of fishes: it builds a bubble sprite and fish children, drifts right
 * on a 30-tick clock, and follows one dragging finger. When the bubble reaches the right edge,
 * AttemptsCheck compares its fish count with the question number from FWOBM_MainLayer. A match
 * pops it through chained iTween callbacks that end by destroying it; a mismatch sends it back
 * left along a Bezier curve. Dropping it onto another bubble short of the edge merges both into
 * one new bubble of at most ten fishes. Attempt counters and several flags are static and shared
 * by all bubbles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FWOBM_Bubble : MonoBehaviour
{
	private Texture2D		BubbleTexture;
	/// <summary>
	/// Child sprite that carries the bubble texture; its renderer bounds give the bubble's width
	/// and height for every edge and overlap test below.
	/// </summary>
	public GameObject		Bubble; 
	/// <summary>
	/// Target fish count for a correct answer, copied from FWOBM_MainLayer.randomQuestionNumber
	/// 0.26 s after initializeBubble; until then it keeps the int default of 0.
	/// </summary>
	int  bubbleNumber;
	/// <summary>
	/// Last 30-per-second tick at which Update moved the bubble.
	/// </summary>
	int currentFrame;
	/// <summary>
	/// Static counters shared by every bubble and passed to FWOBM_MainLayer.QuestionCheck after
	/// each counted attempt; wrongAttempts returns to 0 on each correct answer, so it counts wrong
	/// drags since the last correct one.
	/// </summary>
	public static int correctAttempts;
	public static int wrongAttempts = 0;
	public static int totalAttempts;
	/// <summary>
	/// Not assigned in this class; each popped bubble decrements it, and reaching 0 starts the star
	/// animation.
	/// </summary>
	public static int totalNumberOfBubbleSets;
	public Vector2 BubbleScale = Vector2.zero;
	
	/// <summary>
	/// Offset from the finger's world point to the bubble at drag start, kept so the bubble does
	/// not jump under the finger.
	/// </summary>
	float xOffSet;
	float yOffSet;
	/// <summary>
	/// True while a finger drags this bubble, which pauses the drift in Update.
	/// </summary>
	public bool motionCheck;
	bool isBubbleTouched, isWrongBubbleDragged;
	/// <summary>
	/// True while the bubble sits at the right edge or travels back, which also pauses the drift;
	/// moveFishes clears it.
	/// </summary>
	public bool bubblePositionCheck;
	/// <summary>
	/// Static: once set by SetBubblePositionCheckToFalse, every bubble ignores new drag starts.
	/// </summary>
	public static bool tutorialAnimationCheck;
	public static bool isHoldingBubble;
	/// <summary>
	/// Fish GameObjects; parented to the bubble at init, detached when it pops, and removed as each
	/// is destroyed.
	/// </summary>
	public ArrayList fishesInABubble;
	public FWOBM_MainLayer parentLayer;
	FWOBM_DataManager		DataInstance;
	/// <summary>
	/// -1 when no finger drags this bubble; otherwise the FingerGestures finger index that started
	/// the drag, which move and end events must match.
	/// </summary>
	private int draggingFingerIndex = -1;
	
	/// <summary>
	/// Popping and Returning make AttemptsCheck return at once, so a bubble is judged only once per
	/// trip to the edge.
	/// </summary>
	public enum FWOBM_BubbleStates{
		Floating,
		Dragging,
		Popping,
		Returning
	}
	
	public FWOBM_BubbleStates FWBubbleStates;
	GameObject selection;
	/// <summary>
	/// Drift ticks per second used by Update.
	/// </summary>
	int fps = 30;
	
	void Update()
	{
	   if (motionCheck == false && bubblePositionCheck == false) {
		   // Moves one step per 1/30 s tick, but at most once per frame: at 10 frames per second
		   // the tick jumps by 3 (Time.time 0.1 gives 3, 0.2 gives 6) yet the bubble moves only
		   // once, so the drift slows with the frame rate.
		   int fps=(int)(Time.time*this.fps);
		   if (fps > currentFrame) {
			   currentFrame = fps;
			   GameObjectMovemment();
			} 
		}
	} 
	
	/// <summary>
	/// Must run before the bubble is used: it creates the sprite child, loads the texture named
	/// after DataInstance.MathOperation, sizes the sprite and collider by BubbleSize, and spawns
	/// numberOfFishes fish children that FWOBM_FishPositions then lays out. Example: 6 fishes give
	/// multiplier 3.5, so collider radius 140 and sprite scale 3.5 times bubbleWidth/8 and
	/// bubbleHeight/8.
	/// </summary>
	public void initializeBubble(int numberOfFishes)
	{
		float BubbleMultiplier = BubbleSize (numberOfFishes);
		
		SphereCollider bubbleSize = transform.gameObject.GetComponent<SphereCollider>();
		if (bubbleSize == null) {	
		} else {
			bubbleSize.radius = 40 * BubbleMultiplier;
		}
		parentLayer = Camera.main.GetComponent<FWOBM_MainLayer>();
		DataInstance=FWOBM_DataManager.getSharedInstance();
		Bubble = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubblePrefab")) as GameObject;
		
		string MathOperationTexture = DataInstance.MathOperation.ToString ();
		MathOperationTexture = "FW_ObjectBasedMath/Textures/bubble_" + MathOperationTexture;
		BubbleTexture = LoadLocalGame.getAssetAccordingToAvailableResource(MathOperationTexture) as Texture2D;
		Bubble.renderer.material.mainTexture = BubbleTexture;
		Bubble.transform.localScale = new Vector3(FWOBM_Constants.bubbleWidth/8*BubbleMultiplier,FWOBM_Constants.bubbleHeight/8*BubbleMultiplier,1);
		BubbleScale.x = Bubble.transform.localScale.x;
		BubbleScale.y = Bubble.transform.localScale.y;
		Bubble.transform.parent = gameObject.transform;
		Bubble.transform.localPosition = Vector3.zero;
		
		if(fishesInABubble == null)
			fishesInABubble = new ArrayList();
		for (int i = 0; i < numberOfFishes; i++) {
			GameObject	fish = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_FishPrefab")) as GameObject;
			FWOBM_Fish fishscript = fish.GetComponent(typeof(FWOBM_Fish)) as FWOBM_Fish;
			fishscript.initializeFish();
			fishscript.transform.parent = gameObject.transform;
			fishscript.transform.localPosition = Vector3.zero;
			
			fishesInABubble.Add(fish);
		}
		
		
		FWOBM_FishPositions fishesPositions=new FWOBM_FishPositions();
		fishesPositions.setFishesPositions(fishesInABubble,gameObject);
		
		// bubbleNumber is filled 0.26 s later by NumberInHintBubble; an AttemptsCheck before then
		// compares against 0.
		Invoke("NumberInHintBubble",0.26f);
	}
	
	void NumberInHintBubble()
	{
		FWOBM_MainLayer MainLayerScript = Camera.main.GetComponent<FWOBM_MainLayer>();
		bubbleNumber=MainLayerScript.randomQuestionNumber;
	}
	
	/// <summary>
	/// Maps a fish count to a size multiplier: 1 to 1, 2 to 2, 3–4 to 3.1, 5–7 to 3.5, 8–10 to 4;
	/// zero, negative or above-ten counts fall back to 1. Ten is also the cap the merge step in
	/// FingerGestures_OnFingerDragEnd enforces.
	/// </summary>
	float BubbleSize(int _fishes)
	{
	    if (_fishes == 1)
			return 1;
		else if (_fishes == 2)
			return 2;
		else if (_fishes == 3 || _fishes == 4)
			return 3.1f;
		else if (_fishes > 4 && _fishes < 8)
			return 3.5f;
		else if(_fishes > 7 && _fishes < 11)
			return 4;
		else
			return 1;
	}	
	
	/// <summary>
	/// Only a Floating bubble is tested against the right edge after each step.
	/// </summary>
	void GameObjectMovemment()
	{
		Vector3 newPosition=gameObject.transform.localPosition;
		newPosition.x +=  FWOBM_Constants.bubbleSpeed * 1f;
		gameObject.transform.localPosition = newPosition;
		if (FWBubbleStates == FWOBM_BubbleStates.Floating){
			RestrictMotionInX();
		}
	}
	
	void RestrictMotionInX()
	{	
		// Edge is x = 450 minus half the sprite width plus the device width offset; e.g. width 100
		// and offset 0 stop the bubble at x 400, with its right side at 450. Setting
		// bubblePositionCheck halts Update's drift before AttemptsCheck runs.
		if (gameObject.transform.localPosition.x >= (450-(Bubble.renderer.bounds.size.x/2))+AGUtility.DeviceWidthOffset()) {
			bubblePositionCheck = true;
			AttemptsCheck(isBubbleTouched);
		} else {
			bubblePositionCheck = false;
		}
	}
	
	void PlayCelebrationSound()
	{
		// Level 1 and below always play the first celebration; later levels pick either sound with
		// equal chance, since the int Random.Range excludes its upper bound 2.
		if(FWOBM_DataManager.getSharedInstance().currentLevel <= 1)
			FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_Celebration1");
		else
		{
			int rand = Random.Range(0,2);
			if(rand == 0)
				FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_Celebration1");
			else
				FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_Celebration2");
		}
	}
	
	void PlayWrongAttemptSound()
	{
		FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_Wrong");
	}
	
	void QuestionStatusCheckForAnAttempt()
	{
		FWOBM_MainLayer MainLayerScript = Camera.main.GetComponent<FWOBM_MainLayer>();
		MainLayerScript.QuestionCheck(correctAttempts, wrongAttempts, totalAttempts);    
	}
	
	/// <summary>
	/// A match counts an attempt even when the bubble only drifted to the edge, while a mismatch
	/// counts one only if the bubble was being dragged; a drifting wrong bubble simply returns
	/// left.
	/// </summary>
	void AttemptsCheck(bool ifIsBubbleTouched)
	{ 
		if (FWBubbleStates == FWOBM_BubbleStates.Returning || FWBubbleStates == FWOBM_BubbleStates.Popping) {
			return;
		}
		// With question 4, a bubble of 4 fishes pops and a bubble of 3 or 6 goes back.
		if (fishesInABubble.Count==bubbleNumber) {
			correctAttempts++;
			wrongAttempts=0;
			totalAttempts++;
			FWBubbleStates=FWOBM_BubbleStates.Popping;
			bubbleSuckedIn();
			QuestionStatusCheckForAnAttempt();
			Invoke("PlayCelebrationSound",0.75f);
		} else {
			if (FWBubbleStates == FWOBM_BubbleStates.Dragging) {
				wrongAttempts++;
				isWrongBubbleDragged = true;
				Debug.Log("Wrong Attempts" + wrongAttempts);
				totalAttempts++;
				// The wrong sound plays only past x 450 plus the device offset and for the first
				// four wrong attempts in a row; from the fifth on the attempt is still counted but
				// silent.
				if (gameObject.transform.localPosition.x >= (450+AGUtility.DeviceWidthOffset()) && wrongAttempts < 5) {
					PlayWrongAttemptSound();
				}
				QuestionStatusCheckForAnAttempt();
			} 
			FWBubbleStates=FWOBM_BubbleStates.Returning;
			BubbleMovementBackToOrigin();	
		}
	}
	
	/// <summary>
	/// Flips every fish horizontally and stops its animation, then tweens the bubble for 2 s along
	/// a Bezier curve from its current position through two fixed points to x -512 plus half the
	/// sprite width. Bubbles at or above the device height offset land with y between -167 and 0
	/// and add the device width offset; lower ones land between -40 and 40 and subtract it.
	/// </summary>
	void BubbleMovementBackToOrigin()
	{	
		foreach(GameObject fish in fishesInABubble) {
			FWOBM_Fish fishScript = fish.GetComponent(typeof(FWOBM_Fish)) as FWOBM_Fish;
			fishScript.fishAnimationCheck=true;
			Vector3 scaleNow=fishScript.transform.localScale;
			scaleNow.x=-scaleNow.x;
			fishScript.transform.localScale=scaleNow;
		}	
		if (gameObject.transform.localPosition.y >= (0+AGUtility.DeviceHeightOffset())) {
			float randomYpos = Random.Range (0f, -167f);
			Vector3 Position2 = new Vector3 (65, 0, -80);
			Vector3 Position3 = new Vector3 (-195, -60, -80);
			Vector3	Position4;
			// With more fishes than the answer, exactly three wrong attempts and a dragged bubble,
			// the end point moves in by a full sprite width instead of half.
			if(fishesInABubble.Count>bubbleNumber && wrongAttempts==3 && isWrongBubbleDragged){
			Position4 = new Vector3 (-512 + Bubble.renderer.bounds.size.x  + AGUtility.DeviceWidthOffset(), randomYpos, -80);
			}
			else
			{
				Position4 = new Vector3 (-512 + (Bubble.renderer.bounds.size.x/2) + AGUtility.DeviceWidthOffset(), randomYpos, -80);
			}
			List<Vector3> PointList = new List<Vector3>();
			PointList.Add( gameObject.transform.localPosition); // start position
			PointList.Add( Position2);
			PointList.Add( Position3);
			PointList.Add(Position4); // last position
			BezierPath newPath = new BezierPath( );
			newPath.SetControlPoints( PointList );
			// The sampled curve points become the iTween path; when it finishes,
			// SetBubblePositionCheckToFalse runs on this bubble.
			List<Vector3> Drawpath = newPath.GetDrawingPoints0();
			Vector3[] TweenPath = new Vector3[Drawpath.Count];
			for (int i = 0; i < Drawpath.Count; i++) {
				TweenPath [i] = Drawpath [i];
			}
			iTween.MoveTo(gameObject, iTween.Hash("path",TweenPath,"time",2f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","SetBubblePositionCheckToFalse","oncompletetarget",gameObject));
			PointList = null;
			Drawpath = null;
			TweenPath = null;
		} else {
			float randomYpos = Random.Range (-40f, 40f);
			Vector3 Position2 = new Vector3 (64, 0, -80);
			Vector3 Position3 = new Vector3 (-192, 60, -80);
			Vector3	Position4;
			if(fishesInABubble.Count>bubbleNumber && wrongAttempts==3 && isWrongBubbleDragged && DataInstance.MathOperation!=3){
				Position4 = new Vector3 (-512 + Bubble.renderer.bounds.size.x - AGUtility.DeviceWidthOffset(), randomYpos, -80);
			}else
				{
					Position4 = new Vector3 (-512 + (Bubble.renderer.bounds.size.x/2) - AGUtility.DeviceWidthOffset(), randomYpos, -80);
				}
			List<Vector3> PointList = new List<Vector3>();
			PointList.Add( gameObject.transform.localPosition); // start position
			PointList.Add( Position2);
			PointList.Add( Position3);
			PointList.Add(Position4); // last position
			BezierPath newPath = new BezierPath( );
			newPath.SetControlPoints( PointList );
			List<Vector3> Drawpath = newPath.GetDrawingPoints0();
			Vector3[] TweenPath = new Vector3[Drawpath.Count];
			for (int i = 0; i < Drawpath.Count; i++) {
				TweenPath [i] = Drawpath [i];
			}
			iTween.MoveTo(gameObject, iTween.Hash("path",TweenPath,"time",2f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","SetBubblePositionCheckToFalse","oncompletetarget",gameObject));
			PointList = null;
			Drawpath = null;
			TweenPath = null;
		}			
	}
	
	/// <summary>
	/// Runs when the return tween ends; this second horizontal flip restores the fishes' facing. A
	/// bubble with too many fishes, on exactly the third wrong drag and with MathOperation not 3,
	/// plays the split-hand tutorial at its position and sets the static tutorialAnimationCheck.
	/// </summary>
	void SetBubblePositionCheckToFalse()
	{
		foreach(GameObject fish in fishesInABubble) {
			FWOBM_Fish fishScript = fish.GetComponent(typeof(FWOBM_Fish)) as FWOBM_Fish;
			Vector3 scaleNow=fishScript.transform.localScale;
			scaleNow.x=-scaleNow.x;
			fishScript.transform.localScale=scaleNow;
		}
		if(fishesInABubble.Count>bubbleNumber && wrongAttempts==3 && isWrongBubbleDragged && DataInstance.MathOperation!=3)
		{
			tutorialAnimationCheck=true;
			FWOBM_TutorialHandAnimation tutHand =  Camera.main.GetComponent<FWOBM_TutorialHandAnimation>();
			Vector2 scale = new Vector2(Bubble.transform.localScale.x,Bubble.transform.localScale.y);
			tutHand.SlashToSpiltHandAnimation(gameObject.transform.localPosition,scale);
		}
		// Whenever the third wrong drag happened and MathOperation is not 3, moveFishes waits 2 s;
		// otherwise it runs at once.
		if(wrongAttempts==3 && isWrongBubbleDragged && DataInstance.MathOperation!=3)
		{
			Invoke("moveFishes",2f);
		}
		else
		{
			moveFishes();
		}
	}
	/// <summary>
	/// Ends the return: clearing bubblePositionCheck lets Update drift the bubble again, and
	/// Floating re-enables the edge test.
	/// </summary>
	void moveFishes()
	{
		bubblePositionCheck = false;
		foreach(GameObject fish in fishesInABubble) {
			FWOBM_Fish fishScript = fish.GetComponent(typeof(FWOBM_Fish)) as FWOBM_Fish;
			fishScript.fishAnimationCheck=false;
		}	
		isWrongBubbleDragged=false;
		FWBubbleStates = FWOBM_BubbleStates.Floating;
	}
	
	/// <summary>
	/// Starts the pop sequence. Disabling the collider keeps PickObject from selecting this bubble
	/// again. Each fish gets scale 1, undoing any flip, and a fixed texture; the bubble then tweens
	/// in 0.6 s to (550 plus device offset, -40), continuing into bubbleMovesDown,
	/// numberOfFishesCheckToAnimate and the fish flights.
	/// </summary>
	void bubbleSuckedIn()
	{			
		gameObject.collider.enabled = false;
		
		Texture2D noFish = LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Textures/Yellow_Cutefish_0001") as Texture2D;
		
		foreach(GameObject fish in fishesInABubble) {
			FWOBM_Fish fishScript = fish.GetComponent(typeof(FWOBM_Fish)) as FWOBM_Fish;
			fishScript.fishAnimationCheck=true;
			fishScript.transform.localScale = new Vector3(1, 1, 1);
			fishScript.renderer.material.mainTexture=noFish;
		}
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(550+AGUtility.DeviceWidthOffset(), -40, -80), "time", 0.6f, "easetype",iTween.EaseType.easeInOutQuad,"oncomplete","bubbleMovesDown","oncompletearget",gameObject));		
	}
	
	/// <summary>
	/// Counts this bubble off the shared total; when it reaches 0 the star animation starts 0.5 s
	/// later. A 0.2 s nudge down to y -52 then leads to the fish flights.
	/// </summary>
	void bubbleMovesDown()
	{	
		totalNumberOfBubbleSets--;
		if (totalNumberOfBubbleSets == 0){
			Invoke("StarAnimationOnQuestionComplete", 0.5f);
		}
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(550+AGUtility.DeviceWidthOffset(), -52, -80), "time", 0.2f, "easetype",iTween.EaseType.easeInOutQuad,"oncomplete","numberOfFishesCheckToAnimate","oncompletearget",gameObject));			
	}
	
	void numberOfFishesCheckToAnimate()
	{
		// Hides only the bubble sprite; the fishes stay visible for their own flights.
		hideBubble();
		if(fishesInABubble.Count==1)
		{
			singleFishAnimation();
		}
		else {
			multipleFishAnimation();
		}
	}
	
	void hideBubble()
	{
		Bubble.SetActive(false);
	}
	
	/// <summary>
	/// Detaching each fish lets it keep flying without the bubble, and with no parent its
	/// localPosition is its world position. Completion callbacks go to this bubble, so it must
	/// outlive both legs: 0.8 s here plus 1.0 s in singleFishAnimationEndPath end at 1.8 s, before
	/// DestroyGameObject at 2.1 s.
	/// </summary>
	void singleFishAnimation()
	{
		foreach(GameObject fish in fishesInABubble){
			fish.transform.parent=null;
			Vector3 endPosition1 = new Vector3 (fish.transform.localPosition.x - 64, fish.transform.localPosition.y + 280, -80);
			
			Vector3 endPosition2 = new Vector3 (fish.transform.localPosition.x - 256, fish.transform.localPosition.y + 350, -80);
			Vector3 endPosition3 = new Vector3 (fish.transform.localPosition.x  - 384, fish.transform.localPosition.y + 80, -80);

			List<Vector3> PointList = new List<Vector3>();
			PointList.Add(fish.transform.localPosition); // start position
			PointList.Add(endPosition1);
			PointList.Add(endPosition2);
			PointList.Add(endPosition3); // last position
			BezierPath newPath = new BezierPath( );
			newPath.SetControlPoints( PointList );
			List<Vector3> Drawpath = newPath.GetDrawingPoints0();
			Vector3[] TweenPath = new Vector3[Drawpath.Count];
			for (int i = 0; i < Drawpath.Count; i++) {
				TweenPath [i] = Drawpath [i];
			}
			iTween.MoveTo(fish, iTween.Hash("path",TweenPath,"time",0.8f,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","singleFishAnimationEndPath","oncompletetarget",gameObject, "oncompleteparams",fish));
			Invoke("DestroyGameObject",2.1f);			
		}
		
	}
	
	/// <summary>
	/// Second leg: a 1 s flight 840 units further left, after which DestroySingleFish removes and
	/// destroys the fish.
	/// </summary>
	void singleFishAnimationEndPath(GameObject _fish)
	{
		Vector3 endPosition1 = new Vector3 (_fish.transform.localPosition.x - 64, _fish.transform.localPosition.y + 20, -80);
		
		Vector3 endPosition2 = new Vector3 (_fish.transform.localPosition.x - 128 , _fish.transform.localPosition.y + 35, -80);
		Vector3 endPosition3 = new Vector3 (_fish.transform.localPosition.x - 840, _fish.transform.localPosition.y + 75, -80);
		
		List<Vector3> PointList = new List<Vector3>();
		PointList.Add(_fish.transform.localPosition); // start position
		PointList.Add(endPosition1);
		PointList.Add(endPosition2);
		PointList.Add(endPosition3); // last position
		BezierPath newPath = new BezierPath( );
		newPath.SetControlPoints( PointList );
		List<Vector3> Drawpath = newPath.GetDrawingPoints0();
		Vector3[] TweenPath = new Vector3[Drawpath.Count];
		for (int i = 0; i < Drawpath.Count; i++) {
			TweenPath [i] = Drawpath [i];
		}
		iTween.MoveTo(_fish, iTween.Hash("path",TweenPath,"time",1.0f,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","DestroySingleFish","oncompletetarget",gameObject, "oncompleteparams",_fish));
	}
	
	/// <summary>
	/// Removing the bubble from bubblesList first keeps the drag-end merge loop from finding it
	/// afterwards.
	/// </summary>
	void DestroyGameObject()
	{
		parentLayer.bubblesList.Remove(gameObject);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// The first fish is mirrored, loops up then right, and is destroyed after its single 0.8 s
	/// leg; every other fish flies up and left and then takes the 1 s second leg.
	/// </summary>
	void multipleFishAnimation()
	{
		int fishID=0;
		foreach(GameObject fish in fishesInABubble){
			fishID++;
			fish.transform.parent=null;
			if(fishID == 1)
			{
				Vector3 fishScale=fish.transform.localScale;
				fishScale.x=-fishScale.x;
				fish.transform.localScale=fishScale;
				
				Vector3 endPosition1 = new Vector3 (fish.transform.localPosition.x - 64, fish.transform.localPosition.y + 340, -80);			
				Vector3 endPosition2 = new Vector3 (fish.transform.localPosition.x - 64, fish.transform.localPosition.y + 80, -80);
				Vector3 endPosition3 = new Vector3 (fish.transform.localPosition.x + 128, fish.transform.localPosition.y + 80, -80);
				
				List<Vector3> PointList = new List<Vector3>();
				PointList.Add(fish.transform.localPosition); // start position
				PointList.Add(endPosition1);
				PointList.Add(endPosition2);
				PointList.Add(endPosition3); // last position
				BezierPath newPath = new BezierPath( );
				newPath.SetControlPoints( PointList );
				List<Vector3> Drawpath = newPath.GetDrawingPoints0();
				Vector3[] TweenPath = new Vector3[Drawpath.Count];
				for (int i = 0; i < Drawpath.Count; i++) {
					TweenPath [i] = Drawpath [i];
				}
				iTween.MoveTo(fish, iTween.Hash("path",TweenPath,"time",0.8f,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","DestroySingleFish","oncompletetarget",gameObject, "oncompleteparams",fish));
			}
			
			else
			{		
				
				Vector3 endPosition1 = new Vector3 (fish.transform.localPosition.x - 64, fish.transform.localPosition.y + 280, -80);
				Vector3 endPosition2 = new Vector3 (fish.transform.localPosition.x - 256, fish.transform.localPosition.y + 200, -80);
				Vector3 endPosition3 = new Vector3 (fish.transform.localPosition.x  - 384, fish.transform.localPosition.y + 80, -80);
				
				List<Vector3> PointList = new List<Vector3>();
				PointList.Add(fish.transform.localPosition); // start position
				PointList.Add(endPosition1);
				PointList.Add(endPosition2);
				PointList.Add(endPosition3); // last position
				BezierPath newPath = new BezierPath( );
				newPath.SetControlPoints( PointList );
				List<Vector3> Drawpath = newPath.GetDrawingPoints0();
				Vector3[] TweenPath = new Vector3[Drawpath.Count];
				for (int i = 0; i < Drawpath.Count; i++) {
					TweenPath [i] = Drawpath [i];
				}
				iTween.MoveTo(fish, iTween.Hash("path",TweenPath,"time",0.8f,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","singleFishAnimationEndPath","oncompletetarget",gameObject, "oncompleteparams",fish));
			}
		}
		
		// The delay grows with the fish count: 3 fishes give 0.8 + 3 + 0.1 = 3.9 s, longer than
		// the 1.8 s the slowest fish needs, so the completion callbacks still find this bubble.
		float destroyCount = (0.8f + fishesInABubble.Count*1f + 0.1f);
		Invoke("DestroyGameObject",destroyCount);
	}
	
	/// <summary>
	/// Callback from the fish tweens; removing first keeps fishesInABubble holding only live
	/// fishes.
	/// </summary>
	void DestroySingleFish(GameObject _fish)
	{
		fishesInABubble.Remove(_fish);
		Destroy(_fish);
	}
	
	/// <summary>
	/// FingerGestures events are static, so every enabled bubble receives every drag, and each
	/// handler filters for its own bubble and finger.
	/// </summary>
	private void OnEnable()
	{
		// Register the method to be called when a new drag action is detected
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;		
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	private void OnDisable()
	{
		// Unregister the method so it does not get called anymore
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;		
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)	 
	{
		// Ignored while this bubble already follows a finger or the tutorial hand is playing.
		if (draggingFingerIndex != -1 || tutorialAnimationCheck == true)
			return;
		
		// Raycast into the scene to figure out where the drag gesture started
		selection = PickObject(startPos);
		
		// Not on an object? Skip the rest
		if( selection == null)
			return;
		// Every bubble runs this handler, so only the bubble actually hit continues.
		if (selection!=gameObject)
			return;
		FWBubbleStates = FWOBM_BubbleStates.Dragging;
		isBubbleTouched = true;
		isHoldingBubble = true;
		
		FWOBM_DragTrail trail = GameObject.Find("FWOBM_DragTrail").GetComponent<FWOBM_DragTrail>();
		trail.cancelDragTrail();
		
		
		// Setting motionCheck stops the drift in Update while the finger holds the bubble.
		motionCheck = true;
		
		// Remember which finger we are dragging
		draggingFingerIndex = fingerIndex;
		
		// ray-cast into the scene from the drag start position
        Vector3 worldPos = GetWorldPos( fingerPos );
        
        // store the xy offset between the object position and where we originally pressed
        xOffSet = worldPos.x - selection.transform.position.x;
        yOffSet = worldPos.y - selection.transform.position.y;
	}
	
	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		Vector3 worldPos=GetWorldPos( fingerPos );
		
		// Are we dragging with the correct finger?
        if( draggingFingerIndex != fingerIndex )
            return;
		FWOBM_Bubble bubble = selection.GetComponent<FWOBM_Bubble>();
		float r_yPos=bubble.transform.localPosition.y;
		// Each axis follows the finger only while the new value stays inside its limits, otherwise
		// it keeps its last value: y must stay strictly between -400 and 230 with half the sprite
		// height inside (height 100 allows -350 to 180), and x only below 640 minus half the width
		// plus device offset, with no left limit.
		if(((worldPos.y - yOffSet) < (230 - ((Bubble.renderer.bounds.size.y)/2)))
		   && ((worldPos.y - yOffSet) > (-400 + ((Bubble.renderer.bounds.size.y)/2)))
		  ) 	
			r_yPos = worldPos.y - yOffSet;	
		
		float r_xPos=bubble.transform.localPosition.x;
		if((worldPos.x - xOffSet) < (640 - (Bubble.renderer.bounds.size.x/2)) + AGUtility.DeviceWidthOffset()) 	
			r_xPos = worldPos.x - xOffSet;	
		
		selection.transform.localPosition = new Vector3 (r_xPos, r_yPos, bubble.transform.localPosition.z) ;
	}
	
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		// Are we dragging with the correct finger?
        if( draggingFingerIndex != fingerIndex )
            return;
		
		FWOBM_MainLayer MainLayerScript = Camera.main.GetComponent<FWOBM_MainLayer>();
		
		// The drop reaches the edge when the sprite's right side, x plus half its width, is at 450
		// or beyond; e.g. x 420 with width 80 gives 460. Otherwise the bubble floats again.
		if(( selection.transform.localPosition.x+0.5f*( Bubble.renderer.bounds.size.x)) >= 450 && isBubbleTouched) {
			AttemptsCheck(isBubbleTouched);
		} else {
			FWBubbleStates = FWOBM_BubbleStates.Floating;
		}	
		
		FWOBM_DragTrail trail = GameObject.Find("FWOBM_DragTrail").GetComponent<FWOBM_DragTrail>();
		trail.enableDragTrail();
		// Clearing motionCheck lets Update drift the bubble again while bubblePositionCheck is
		// false.
		motionCheck = false;
		
		// Merging: any other bubble whose sprite bounds overlap this one is a candidate, and a
		// merge also needs this bubble left of 450.2 minus half its width plus device offset and
		// FWOBM_DataManager.DragToCombineActive.
		foreach(GameObject bubble in MainLayerScript.bubblesList) {
			FWOBM_Bubble FWOBMbubble = bubble.GetComponent<FWOBM_Bubble>();
			FWOBM_Bubble selectionBubble = selection.GetComponent<FWOBM_Bubble>();
			if (bubble != selection)
				if(FWOBMbubble.Bubble.renderer.bounds.Intersects(Bubble.renderer.bounds))
				{
					if(selection.transform.localPosition.x<450.2f-selectionBubble.Bubble.renderer.bounds.size.x/2+AGUtility.DeviceWidthOffset() && FWOBM_DataManager.DragToCombineActive){
					
					Vector3 bubbleToSplitPosition = FWOBMbubble.transform.localPosition;
					// This depth nudge happens before the count check, so even a refused merge
					// leaves the other bubble moved by 0.001 in z.
					bubbleToSplitPosition.z-=0.001f;
					FWOBMbubble.transform.localPosition = bubbleToSplitPosition;
										
					int numberOfFishes=FWOBMbubble.fishesInABubble.Count+selectionBubble.fishesInABubble.Count;
					// Sums above ten are refused and both bubbles stay as they are; e.g. 4 and 5
					// fishes become one 9-fish bubble at this bubble's position, while 6 and 5 do
					// not merge.
					if(numberOfFishes<=10)
					{
						FWOBM_SoundManager.getFWOBMSoundManager().playSoundEffect("FW_bubble_combine");
						GameObject newBubble = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource("FW_ObjectBasedMath/Prefabs/FWOBM_BubbleParent")) as GameObject;
						FWOBM_Bubble FWOBMnewBubble = newBubble.GetComponent(typeof(FWOBM_Bubble)) as FWOBM_Bubble;
						FWOBMnewBubble.initializeBubble(numberOfFishes);
						FWOBMnewBubble.transform.localPosition = selectionBubble.transform.localPosition;
						MainLayerScript.bubblesList.Add(newBubble);
						MainLayerScript.bubblesList.Remove(bubble);
						MainLayerScript.bubblesList.Remove(selection);
						Destroy(bubble);
						Destroy(selection);				
						// Breaking right after bubblesList changes ends the foreach before it
						// steps over the modified list, so at most one merge happens per drop.
						break;
					} 
					else 
					{
						break;
					}
				}		
			}
		}
		// Destroy takes effect at the end of the frame, so these resets still run on a bubble just
		// destroyed by a merge.
		draggingFingerIndex = -1;
		isBubbleTouched = false;
		isHoldingBubble = false;
		selection = null;
	}
	
	 /// <summary>
	 /// Example: a ray starting at z -10 and moving +1 in z per unit gives distance 10 and a point
	 /// on z 0; a ray parallel to that plane has direction z 0 and gives no finite point.
	 /// </summary>
	 Vector3 GetWorldPos(Vector2 screenPos)
    {
        // ray-cast into the scene
        Ray ray = Camera.main.ScreenPointToRay( screenPos );
        
        // Assuming the task scene is in 2D space, we just need to know where
        // on the z-plane we want to test the ray with (z == 0).
        // Since our ray has a direction vector attached and the plane doesn't, we need to compare 
        // the distance of our origin to the plane meassured along the axis of the direction vector (the forward direction of the ray)
        
        float distanceOnRayFromOrigin = -ray.origin.z / ray.direction.z;
        
        // We have the distance the ray needs to travel to intersect with our plane.
        // Let's figure out the position of that intersection using the rays origin and the direction vector
        
        return ray.GetPoint(distanceOnRayFromOrigin);    
    }
    
    /// <summary>
    /// Physics.Raycast reports the nearest collider hit, so the front bubble wins where bubbles
    /// overlap, and bubbles whose collider bubbleSuckedIn disabled are never returned.
    /// </summary>
    GameObject PickObject(Vector2 screenPos)
    {
        // create a ray from the camera passing through the screen position
        Ray ray = Camera.main.ScreenPointToRay( screenPos );
        RaycastHit hit;
        
        // cast the ray for 'hit' against all colliders in the scene
        if (Physics.Raycast (ray, out hit))
        {
            // return the game object that was hit
            return hit.collider.gameObject;
        }
        
        return null;        
    }
	
	void StarAnimationOnQuestionComplete()
	{
		// Starts at the pop point used by bubbleSuckedIn, but without the device width offset.
		AGGameState.AnimateStarFromPosition(new Vector3(550,-40,-100));
	}
}
