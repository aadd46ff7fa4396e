/*
 * Runs a shape-tracing round: the player drags a marker (nickNack) from a shape's start along its
 * tracing points to a star, while the finger's path is painted into a blank texture. Start parses
 * shape definitions from a property-list asset and calls nextQuestion, which gets the next shape
 * name from the data manager and has loadShapeData build world-space points, marker positions and
 * an ending rectangle. Each drag move goes through isPositionValid, which advances
 * lastIndexMatched. Completion stores a screenshot and schedules the next shape, while a miss
 * counts a wrong and runs a shake chained by iTween callbacks. Idle sounds and bubble trains run
 * on Invoke timers that the handlers cancel and restart.
 */
using UnityEngine;
using System.Collections;
using System;

#region QuareRa - TracingLines Game

public class CWTracingLinesGame : MonoBehaviour {

	/// <summary>
	/// Gates every gesture handler; cleared while a round is ending and set again by nextQuestion.
	/// </summary>
	private bool touchEnabled;
	/// <summary>
	/// Finger currently tracing, or -1 when none; no second finger can start a drag while this is
	/// set.
	/// </summary>
	private int dragFingerIndex = -1;
	private int QUESTIONSTOPLAY = 5;
	/// <summary>
	/// Last accepted world position of the trace; Vector3.zero means the attempt has no progress,
	/// so the next drag must start near the first tracing point.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;
	/// <summary>
	/// Start positions of the marker and the star; loadShapeData overwrites both with the shape's
	/// end points.
	/// </summary>
	private Vector3 nickNackStartPosition = new Vector3(0.0f,0.0f,-200.0f);
	private Vector3 startStartPosition = new Vector3(0.0f,0.0f,-190.0f);
	/// <summary>
	/// Index into tracingPoints of the furthest point reached; -1 before any drag, and it only
	/// moves forward while an attempt lasts.
	/// </summary>
	private int lastIndexMatched = -1;
	public Texture2D baseTex;
	private string currentShape = "BI1";
	private Samples AntiAlias = Samples.Samples4;
	private Color col = Color.black;
	private Vector2 dragStart, dragEnd, preDrag;
	public GameObject tracedObj;
	public GameObject tracingObj;
	public GameObject nickNack;
	public GameObject star;
	public GameObject olleyModel;
	public GameObject bubblesLayer;
	
	private CWOlley olley;
	
	private Vector2 dragTextPosition;
	private Rect endingRect;
	public TextAsset gameDataAsset;
	
	/// <summary>
	/// Only its width and height are read, to find the texture centre in GetTexturePosition.
	/// </summary>
	private Rect emptyImageRect = new Rect(0f,0f,512,512);
	
	private CWTLDataManager dataManager;
	
	private Hashtable gameData;
	
	/// <summary>
	/// World-space Vector3 points of the current shape, in tracing order.
	/// </summary>
	private ArrayList tracingPoints;
	
	private string shapeType;
	
	/// <summary>
	/// wrongs counts failed drags on the current shape and is cleared by nextQuestion;
	/// questionsPlayed counts shapes started.
	/// </summary>
	private int questionsPlayed, attempts, corrects, wrongs;
	
	private BrushTool brush;
	private EraserTool eraser;
	
	/// <summary>
	/// Seconds, not frames, that Olley has spent idle; reset whenever he is in any other state.
	/// </summary>
	private float olleyIdleFrameCount = 0;
	
	/// <summary>
	/// Timing, offset and centre for the wrong-answer shake of tracingObj.
	/// </summary>
	private float wrongDuration = 0.04f;
	private float wrongDelta = 12f;
	private Vector3 wrongCenter = Vector3.zero;
	
	/// <summary>
	/// Bubble objects alive in the current train; null before any train starts and after
	/// stopBubblesAnimation.
	/// </summary>
	private ArrayList bubbleTrain;
	
	// Use this for initialization
	void Start () {
		// Using FingerGestures to handle input
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
			
		//default effects
		brush = new BrushTool();
		eraser = new EraserTool();
		
		// Works on a fresh instance so painting does not alter the loaded asset; this copy is
		// shown on tracedObj and painted by Brush.
		baseTex = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Sprites/emtpyTracing")) as Texture2D;
		tracedObj.renderer.material.mainTexture = baseTex;
		
		// Fills gameData from the property-list text; the result decides below whether the round
		// can run.
		bool parsed = PListManager.ParsePListFile(gameDataAsset.text, ref gameData);
		dataManager = new CWTLDataManager(AGGameIndex.k_CircusWorld_TracingLines, 0,null);
		
		olley = olleyModel.GetComponent<CWOlley>();
	
		//sounds start
		CWTLSoundManager.getSoundManager().initializeAudioSources();

		// currentShape starts as a non-empty name, so at this point only a failed parse sends play
		// to the next game in the loop.
		if(!parsed || currentShape == null || currentShape.Equals(string.Empty))
		{
			//game over- no cwtl data or currentshape empty
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingLines);
		}
		else
		{
			//game continues
			nextQuestion();
		}
		touchEnabled = true;
	}
	
	void Update () {
		
		if(olley.animationState == CWOlleyStates.CWOlleyIdle)
		{
			olleyIdleFrameCount += Time.deltaTime;
			
			// After more than five idle seconds one of three animations is chosen; the integer
			// Random.Range excludes its upper bound, so number is 0, 1 or 2.
			if(olleyIdleFrameCount > 5.0f)
			{
				int number = UnityEngine.Random.Range(0,3);
				switch(number)
				{
					case 0:
						olley.playhatAnimation();
						CWTLSoundManager.getSoundManager().effectHatSpin();
						break;
					case 1:
						olley.playBowAnimation();
						CWTLSoundManager.getSoundManager().effectBowAdjust();
						break;
					case 2:
						olley.playBlinkAnimation();
						break;
					default :
						olley.playBlinkAnimation();
						break;
				}
			
			}
		}
		else
		{
			olleyIdleFrameCount = 0.0f;
		}

	}
	
	
	
	/****************** Private Methods ************/
	
	
	//game hindge - tap and drag
	void OnDisable(){
		// Unsubscribe events
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		// Removes the same handlers Start added so the static events stop calling into a disabled
		// object.
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	/// <summary>
	/// Taps only trigger Olley or marker reactions and restart the idle-sound timer; they never
	/// change tracing state.
	/// </summary>
	void FingerGestures_OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{
		// Get the game object that was picked
		GameObject pickedObject = PickObject( fingerPos );
		
		//handle touch and objects
		if(!touchEnabled || pickedObject == null || dragFingerIndex != -1)
		{
			// Taps are ignored while touch is off, when the ray hits nothing, or while a drag is
			// in progress.
			return;
		}
		
		// Olley's colliders sit on child objects, so the hit is matched through its parent.
		if(pickedObject.transform.parent != null && pickedObject.transform.parent.gameObject == olleyModel)
		{
			int number = UnityEngine.Random.Range(0,2);
			if(number == 0)
			{
				olley.playBowAnimation();
				CWTLSoundManager.getSoundManager().effectBowAdjust();
			}
			else
			{
				olley.playhatAnimation();
				CWTLSoundManager.getSoundManager().effectHatSpin();
			}
		}
		
		if(pickedObject == nickNack)
		{
			//nick and nack play a sound
			CWTLSoundManager.getSoundManager().effectNickNackTap();
		}
		
		//last idle time travel
		CancelInvoke("idleSound");
		// Cancelling first leaves a single pending idle sound, ten seconds after the last
		// interaction.
		Invoke("idleSound", 10.0f);
	
	}
	
	/// <summary>
	/// Accepts a drag only if it starts near where tracing must resume or directly on the marker,
	/// then claims the finger for the move and end handlers.
	/// </summary>
	void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
		//handle touch and objects
		GameObject pickedObject = PickObject( startPos );
		if(!touchEnabled || pickedObject == null || dragFingerIndex != -1)
		{
			return;
		}
		
		//last idle time travel
		CancelInvoke("idleSound");
		
		//handle touch offset at start
		Vector3 newPosition = GetWorldPos(fingerPos);
		Vector3 firstPosition;
		// With no progress the drag must start at the first tracing point; otherwise it resumes
		// from the last accepted position.
		if(lastPosition == Vector3.zero)
		{
			firstPosition = (Vector3) tracingPoints[0];
			// This is set before the distance check, so even a rejected start leaves the index at
			// 0.
			lastIndexMatched = 0;
		}
		else
		{
			firstPosition = lastPosition;
		}
		
		float distance = Vector3.Distance(newPosition,firstPosition);
		bool allowed = false;
		// A distance is never negative, so only the upper bound matters; if the tolerance were 30,
		// a press 20 units from the resume point would be accepted.
		if(distance > -CWTLConstants.distanceAllowed && distance < CWTLConstants.distanceAllowed)
		{
			//close point on the begin start
			allowed = true;
		}
		else if(pickedObject == nickNack)
		{
			//direct nickNack pick
			allowed = true;
		}
		else
		{
			allowed = false;
		}
		
		if(allowed)
		{
			dragFingerIndex = fingerIndex;
			// The first painted segment will start from this pixel.
			dragTextPosition = GetTexturePosition(fingerPos);
			lastPosition = newPosition;
			
			// Stops marker and star pulsing and removes the bubble train while the player traces.
			stopNickNackPulse();
			
		}
		else
		{
			//last idle time travel
			CancelInvoke("idleSound");
			Invoke("idleSound", 10.0f);
		}
    
	}

	/// <summary>
	/// isPositionValid returns 0 for off-path, 1 for progress and -1 for completion; the handler
	/// paints and moves the marker, finishes the shape, or resets the attempt.
	/// </summary>
	void FingerGestures_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		//handle touch and objects
		if(!touchEnabled || dragFingerIndex != fingerIndex)
		{
			return;
		}

		Vector3 newPosition = GetWorldPos(fingerPos);
		int isAllowed = isPositionValid(newPosition);
		if(isAllowed != 0)
		{
			Vector2 texturePos = GetTexturePosition( fingerPos );
			// Paints from the previous texture pixel to the current one, so the drawn line follows
			// the finger without gaps.
			Brush( dragTextPosition, texturePos );
			dragTextPosition = texturePos;
			
			lastPosition = newPosition;
			
			//set nickNack
			Vector3 newPos = lastPosition;
			// The marker follows the finger but keeps its own depth.
			newPos.z = nickNack.transform.position.z;
			nickNack.transform.position = newPos;
			
			//check for the end
			if(isAllowed == -1)
			{
				AGGameState.AnimateStarFromPosition(star.transform.position);
				//ending
				#region game logic
				//For saving IsCorrect as first guess or second guess
				byte[] bytes = baseTex.EncodeToPNG();
				dataManager.saveScreenshot(bytes);
				dataManager.calculateResult((wrongs+1), wrongs);
				int TFrequency = AGGameState.TeacherTabFrequencyForSkillID(174);
				if(questionsPlayed > (TFrequency -1))
				{
						correctAnimation();
				}
				else
				{
						correctAnimation();
				}
				
					#endregion
			}
		}
		else
		{ 
			//track wrongs 
			wrongs++;
			//reset dragging to new drag
			lastPosition = Vector3.zero;
			// Clearing lastPosition, the index and the finger forces the next drag to restart from
			// the first tracing point.
			lastIndexMatched = -1;
			dragFingerIndex = -1;
			//chnage current tracing shape position and play crying animation
			wrongAnimation();	
			//last idle time travel
			CancelInvoke("idleSound");
			Invoke("idleSound", 10.0f);
					
		}
	}

	/// <summary>
	/// Lifting the tracing finger keeps the progress made, so the next drag resumes from
	/// lastPosition; the marker pulses again as a cue.
	/// </summary>
	void FingerGestures_OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
		//last idle time travel
		CancelInvoke("idleSound");
		// The idle timer restarts on every drag end, even for fingers that were never tracking.
		Invoke("idleSound", 10.0f);
		
		//handle drag begin, move and end
		if(!touchEnabled || dragFingerIndex != fingerIndex)
		{
			return;
		}
		//plus case
		if(fingerIndex == dragFingerIndex)
		{
			nickNackPulsateAnimation();
			dragFingerIndex = -1;
		}
	
	}

	/// <summary>
	/// Checks the star first, then searches forward from lastIndexMatched for the first point
	/// within tolerance, and finally the ending rectangle.
	/// </summary>
	private int isPositionValid(Vector3 _position)
	{
		int isAllowed = 0;
		
		//match start point
		Vector3 newStartPosition = startStartPosition;
		// World positions from GetWorldPos lie on the z = 0 plane, so the star's depth is dropped
		// before measuring; coming within tolerance of the star completes the trace at any stage.
		newStartPosition.z = 0.0f;
		float distanceStart = Vector3.Distance(_position,newStartPosition);
		if(distanceStart > -CWTLConstants.distanceAllowed && distanceStart < CWTLConstants.distanceAllowed)
		{
			//tracing completed
			isAllowed = -1;
			return isAllowed;
		}
		
		
		
		foreach(Vector3 curItem in tracingPoints) 
		{
			
			//find next immediate match to the current touch point - outer while in the loop
			int currentIndex = tracingPoints.IndexOf(curItem);
     		float distance = Vector3.Distance(_position,curItem);
			// Points before lastIndexMatched are skipped, so the match never moves backwards along
			// the shape.
			if(currentIndex >= lastIndexMatched && distance > -CWTLConstants.distanceAllowed && distance < CWTLConstants.distanceAllowed)
			{
				//update the last matched point
				lastIndexMatched = currentIndex;
				
				//tracking started
				isAllowed = 1;
				// Reaching either of the last two points completes the trace: with 10 points,
				// index 8 or 9 gives -1.
				if(lastIndexMatched > (tracingPoints.Count - 3))
				{
					//tracing completed
					isAllowed = -1;
				}
				break;
			}
		}
		
		// A touch in the ending rectangle completes only once the trace has passed the first
		// point.
		if(isAllowed == 0 && lastIndexMatched > 0 && CWTLConstants.rectContainsVector3(endingRect,_position))
		{
			//touching ending rect 
			isAllowed = -1;
		}
		
		return isAllowed;
	}
	
	/// <summary>
	/// Reschedules itself, so once started it repeats every ten seconds until
	/// CancelInvoke("idleSound") runs.
	/// </summary>
	void idleSound()
	{
		CWTLSoundManager.getSoundManager().playIdleSound(shapeType);
		Invoke("idleSound", 10.0f);
	}
	
	/**** Touch Handling ****/
	private GameObject PickObject( Vector2 screenPos )
	{
		// Returns the object of the collider hit first along the main camera's ray, or null.
		Ray ray = Camera.main.ScreenPointToRay((Vector3) screenPos);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo))
			return hitInfo.collider.gameObject;
	
		return null;
	}
	
	private Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay((Vector3) screenPos);
		// Solves origin.z + t * direction.z = 0 to meet the z = 0 plane; origin z -10 with
		// direction z 0.5 gives t = 20.
		float distance = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
	}
	
	private Vector2 GetTexturePosition( Vector2 fingerPos )
	{
		Vector3 worldPos = GetWorldPos(fingerPos);
		
		float	X_Center = emptyImageRect.width * 0.5f,
				Y_Center = emptyImageRect.height * 0.5f;
		
		float pixel = 0.5f;
		
		// Each world unit maps to half a pixel around the 512x512 centre: world (100, -50) becomes
		// pixel (306, 231).
		return new Vector2( Mathf.Round(pixel * worldPos.x + X_Center), Mathf.Round(pixel * worldPos.y + Y_Center) );
	}

	//helper functions
	void Brush(Vector2 p1,Vector2 p2)
	{
		Drawing.NumSamples = AntiAlias;
		// A zero end point is treated as unset and the stroke becomes a dot at p1, so pixel (0,0)
		// cannot end a stroke.
		if(p2 == Vector2.zero)
		{
			p2 = p1;
		}
		// PaintLine returns the texture to keep, and Apply uploads the changed pixels so the
		// stroke shows.
		baseTex = Drawing.PaintLine(p1,p2,brush.width ,col , brush.hardness,baseTex);
		baseTex.Apply();
	}
	
	void Eraser(Vector2 p1,Vector2 p2)
	{
		Drawing.NumSamples = AntiAlias;
		if(p2 == Vector2.zero)
		{
			p2 = p1;
		}
		// Same as Brush but paints white with the eraser's width and hardness.
		Color white = Color.white;
		baseTex = Drawing.PaintLine(p1,p2,eraser.width,white,eraser.hardness,baseTex);
		baseTex.Apply();
	}
	
	void resetCurrentLayer()
	{
		//reset the current layer
		baseTex = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Sprites/emtpyTracing")) as Texture2D;
		tracedObj.renderer.material.mainTexture = baseTex;
		// Uses the start position saved by the latest loadShapeData.
		nickNack.transform.position = nickNackStartPosition;
		nickNackPulsateAnimation();
	}
		
	void nextQuestion()
	{
		// wrongs restarts for each shape, so the five-miss limit in wrongAnimationComplete applies
		// per shape.
		wrongs = 0;
		CancelInvoke("idleSound");
		questionsPlayed ++;
		int TFrequency = AGGameState.TeacherTabFrequencyForSkillID(CWTLConstants.CAT_ID);
		// With a frequency of 5, calls one to five load shapes and the sixth ends the game.
		if(questionsPlayed > TFrequency)
		{
			//game over
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingLines);
		}
		else
		{
			dataManager.fetchLevelData();
			dataManager.fetchNextQuestionData();
			
			//continue
			currentShape = dataManager.currentShapeName;
			
			//olley facingForntCounter
			olley.setIdleFrame();
			//fetch relevant question data
			resetCurrentLayer();
			// resetCurrentLayer above puts the marker at the previous start; loadShapeData then
			// moves it to this shape's start.
			loadShapeData(currentShape);
			nickNackPulsateAnimation();
			touchEnabled = true;
			
			//SOUND
			CWTLSoundManager.getSoundManager().effectShapeLoad();
			CWTLSoundManager.getSoundManager().playIdleSound(shapeType);
			Invoke("idleSound", 10.0f);
			
			playBubblesAnimation();
			
		}
	}
	
	private void loadShapeData(string shapeName)
	{
		// Finds the entry whose ShapeName matches; if none does, every field keeps the previous
		// shape's values.
		ArrayList shapeList = (ArrayList) gameData["Shapes"];
		Hashtable currentShape = null;
		foreach(Hashtable item in shapeList)
		{
			if(item["ShapeName"].Equals(shapeName))
			{
				currentShape = (Hashtable) item.Clone();
				break;
			}
		}
		if(currentShape != null)
		{
			string imageName = (string)currentShape["ImageName"];
			Texture2D shapeTexture = LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Sprites/"+imageName)  as Texture2D;
			tracingObj.renderer.material.mainTexture = shapeTexture;
			
			//positions
			ArrayList endPoints = (ArrayList) currentShape["TracingEndPoints"];
			// End point 0 is the marker start and end point 1 the star; each object keeps its own
			// z.
			if(endPoints.Count >= 2)
			{
				nickNack.SetActive(true);
				star.SetActive(true);
				
				Vector3 nickNackPosition = CWTLConstants.unityPosition(CWTLConstants.positionFromString((string)endPoints[0]));
				nickNackPosition.z = nickNack.transform.position.z;
				nickNack.transform.position = nickNackPosition;
				nickNackStartPosition = nickNackPosition;
				
				Vector3 starPosition = CWTLConstants.unityPosition(CWTLConstants.positionFromString((string)endPoints[1]));
				starPosition.z = star.transform.position.z;
				star.transform.position = starPosition;
				startStartPosition = starPosition;
			}
			ArrayList list = (ArrayList) currentShape["TracingPoints"];
			tracingPoints = new ArrayList();
			// Points keep list order, which is the order isPositionValid makes the player follow.
			foreach(string point in list)
			{
				Vector3 pointPosition = CWTLConstants.unityPosition(CWTLConstants.positionFromString(point));
				
				tracingPoints.Add(pointPosition);
			}
			//ending
			endingRect = CWTLConstants.rectFromString((string)currentShape["EndingRect"]);
			
			// GeometryType selects the idle sound played by idleSound and nextQuestion.
			shapeType = (string) currentShape["GeometryType"];
		}
	}
	
	private void playRingAnimation()
	{
		// The ring prefab lives for one second; the local name shadows the star field.
		GameObject star = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/CWTLRing") ) as GameObject;
		Destroy(star,1.0f);
	}
	
	private void celebrationAnimation()
	{
		nickNack.SetActive(false);
		star.SetActive(false);
		lastPosition = Vector3.zero;
		lastIndexMatched = -1;
		dragFingerIndex = - 1;
		// Touch stays off for four seconds until nextQuestion loads the next shape, with Olley on
		// the teeth frame meanwhile.
		touchEnabled = false;
		
		//play shape glowing animation and olley animations
		playRingAnimation();
		
		//SOUND 
		CWTLSoundManager.getSoundManager().effectTracingComplete();
		
		//transition
		Invoke("nextQuestion", 4.0f);
		
		//olley possibe smile
		olley.setTeethFrame();
	}
	
	private void allWrongAnimation()
	{
		lastPosition = Vector3.zero;
		lastIndexMatched = -1;
		dragFingerIndex = - 1;
		// Same reset as a completion but with no sound and only a 0.1-second wait before the next
		// shape.
		touchEnabled = false;
		
		//transition
		Invoke("nextQuestion", 0.1f);
		
	}
	
	private void correctAnimation()
	{
		nickNack.SetActive(false);
		star.SetActive(false);
		lastPosition = Vector3.zero;
		lastIndexMatched = -1;
		dragFingerIndex = - 1;
		// Touch stays off for the two seconds before nextQuestion, so remaining drag events of
		// this finger are ignored.
		touchEnabled = false;
		
		//SOUND 
		CWTLSoundManager.getSoundManager().effectTracingComplete();
		
		//transition
		Invoke("nextQuestion", 2.0f);
		
	}
	
	private void stopNickNackPulse()
	{
		iTween.Stop(nickNack);
		// Restores fixed base scales; pulsing multiplies the current scale, so without this reset
		// each new pulse would grow from an enlarged size.
		nickNack.transform.localScale = new Vector3(91,91,1);
		
		iTween.Stop(star);
		star.transform.localScale = new Vector3(113f,111f,1);
		
		//stop bubbles
		stopBubblesAnimation();
		
	}
	
	private void nickNackPulsateAnimation()
	{
		// Resetting first makes the target exactly 10 percent larger: the marker pulses between 91
		// and 100.1 in half-second ping-pong legs.
		stopNickNackPulse();
		starPulsateAnimation();
		
		playBubblesAnimation();
		
		Vector3 targetScale = nickNack.transform.localScale;
		targetScale.x *= 1.10f;
		targetScale.y *= 1.10f;
		iTween.ScaleTo(nickNack,iTween.Hash("scale",targetScale,"time",0.5f,"looptype",iTween.LoopType.pingPong,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject));
	}
	
	private void starPulsateAnimation()
	{
		Vector3 targetScale = star.transform.localScale;
		targetScale.x *= 1.10f;
		targetScale.y *= 1.10f;
		// Relies on stopNickNackPulse having reset the star, giving a target of 124.3 by 122.1.
		iTween.ScaleTo(star,iTween.Hash("scale",targetScale,"time",0.5f,"looptype",iTween.LoopType.pingPong,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject));
	}
	
	private void wrongAnimation()
	{
		//olley animation face, nod and smile
		olley.playNoAnimation();
		
		//play sound
		CWTLSoundManager.getSoundManager().playWrongSound();
		
		//drift to the right
		wrongCenter.z = -10.0f;
		// The shake centres on wrongCenter, whose x and y stay zero, so tracingObj settles at (0,
		// 0, -10) wherever it was.
		Vector3 newPos = wrongCenter;
		newPos.x += wrongDelta;
		// Each step chains to the next via iTween's oncomplete: +12, -12, centre, +6, -6, centre,
		// taking 0.24 seconds in all before wrongAnimationComplete.
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",wrongDuration,"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimation1","oncompletetarget",gameObject));
	}
	
	void wrongAnimation1()
	{
		//move to left and back finally at alignment postion
		Vector3 newPos = wrongCenter;
		newPos.x -= wrongDelta;
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",(2.0f * wrongDuration),"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimation2","oncompletetarget",gameObject));
	}
	
	void wrongAnimation2()
	{
		Vector3 newPos = wrongCenter;
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",wrongDuration,"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimation3","oncompletetarget",gameObject));
	}
	
	void wrongAnimation3()
	{
		Vector3 newPos = wrongCenter;
		newPos.x += wrongDelta/2.0f;
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",wrongDuration/2.0f,"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimation4","oncompletetarget",gameObject));
	}
	
	void wrongAnimation4()
	{
		Vector3 newPos = wrongCenter;
		newPos.x -= wrongDelta/2.0f;
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",wrongDuration,"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimation5","oncompletetarget",gameObject));
	}
	
	void wrongAnimation5()
	{
		Vector3 newPos = wrongCenter;
		iTween.MoveTo(tracingObj,iTween.Hash("position",newPos,"time",wrongDuration/2.0f,"easeType",iTween.EaseType.easeOutSine,"oncomplete","wrongAnimationComplete","oncompletetarget",gameObject));
	}
	
	void wrongAnimationComplete()
	{
		// On the fifth miss the result is recorded with wrongs for both arguments and play moves
		// to the next shape; earlier misses only clear the drawing.
		if(wrongs >= 5)
		{
			#region game over or restart
			dataManager.calculateResult(wrongs, wrongs);
			//restart game
			allWrongAnimation();
			#endregion
			
			
		}
		else
		{
			resetCurrentLayer();
		}
	}
	
	void playBubblesAnimation()
	{
		CWTLSoundManager.getSoundManager().effectBubbleTrain();
		bubbleTrain = new ArrayList();
		// createBubbles runs at once and then every 0.8 seconds until stopBubblesAnimation cancels
		// it.
		InvokeRepeating("createBubbles",0.0f,0.8f);
	}
	
	void stopBubblesAnimation()
	{
		CancelInvoke("createBubbles");
		// The null check covers a stop before any train exists, such as the first pulse started
		// from nextQuestion.
		if(bubbleTrain == null)
		{
			return;
		}
		foreach(GameObject bubble in bubbleTrain)
		{
			iTween.Stop(bubble);
			Destroy(bubble);
		}
		bubbleTrain = null;
	}
	
	void createBubbles()
	{
		// Bubbles start at the furthest matched point, or at the first point before any match, and
		// flow to the end of the shape.
		int index = lastIndexMatched;
		if(index == -1)
		{
			index = 0;
		}
		// Emits one to three bubbles per call; the integer range excludes 4.
		int bubblesCount = UnityEngine.Random.Range(1,4);
		
		for(int i = 0 ; i < bubblesCount ; i ++)
		{
			GameObject bubble = null;
			//random color bubble
			int number = UnityEngine.Random.Range(0,5);
			switch(number)
			{
				case 0:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubbleYellow")) as GameObject;
					break;
				case 1:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubbleBlue")) as GameObject;
					break;
				case 2:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubbleDarkBlue")) as GameObject;
					break;
				case 3:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubbleGreen")) as GameObject;
					break;
				case 4:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubblePink")) as GameObject;
					break;
				default :
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/BubbleBlue")) as GameObject;
					break;
			}
			Vector3 basePoint;
			if(index >= tracingPoints.Count)
			{
				basePoint = (Vector3) tracingPoints[0];
			}
			else
			{
				basePoint = (Vector3) tracingPoints[index];
			}
			int deltaX = 0;
			int deltaY = 0;
			float speedModifier = 0.0f;
			float startScaleModifier = 0.0f;
			// More bubbles per burst means smaller but faster bubbles: one bubble scales by 0.8 at
			// speed 84, three by 0.333 at speed 120.
			switch (bubblesCount)
			{
				case 1:
					speedModifier = 0.80f;
					startScaleModifier = 0.7f;
					break;
				case 2:
					speedModifier = 0.40f;
					startScaleModifier = 0.85f;
					// Offsets in -20..19 spread a group apart; a single bubble stays on the path.
					deltaX = UnityEngine.Random.Range(-20,20);
					deltaY = UnityEngine.Random.Range(-20,20);
					break;
				case 3:
					speedModifier = 0.333f;
					startScaleModifier = 1.0f;
					deltaX = UnityEngine.Random.Range(-20,20);
					deltaY = UnityEngine.Random.Range(-20,20);
					break;
				default:
					speedModifier = 0.80f;
					startScaleModifier = 0.7f;
					break;
			}
			basePoint.x += deltaX;
			basePoint.y += deltaY;
			basePoint.z = 0;
			Vector3 scale = bubble.transform.localScale;
			scale.x *= speedModifier;
			scale.y *= speedModifier;
			bubbleTrain.Add(bubble);
			bubble.transform.parent = bubblesLayer.transform;
			bubble.transform.localPosition = basePoint;
			bubble.transform.localScale = scale;
			
			// The path covers the points from index to the end; with 10 points and index 6 it has
			// 4 entries, all shifted by the same offset and placed at z -100.
			int number2 = tracingPoints.Count -index;
			Vector3[] path = new Vector3[number2];
			for(int j = index ; j < tracingPoints.Count ; j ++)
			{
				if(j == -1)
				{
					j = 0;
				}
				Vector3 newPosition = (Vector3) tracingPoints[j];
				newPosition.x += deltaX;
				newPosition.y += deltaY;
				newPosition.z = -100;
				path[j - index] = newPosition;
			}
			float speed = 120.0f * startScaleModifier;
			// The bubble itself is passed to the completion callback so it can be taken out of the
			// train.
			iTween.MoveTo(bubble,iTween.Hash("path",path,"speed",speed,"oncomplete","bubblePathComplete","oncompletetarget",gameObject,"oncompleteparams",bubble,"easetype",iTween.EaseType.linear));
		}
	}
	
	private void bubblePathComplete(GameObject bubble)
	{
		// Drops a bubble whose path has finished from the train and destroys it.
		bubbleTrain.Remove(bubble);
		Destroy(bubble);
	}
	
}//class end 

#endregion
