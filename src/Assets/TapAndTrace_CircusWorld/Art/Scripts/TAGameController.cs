using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The main game logic controller file for Circus World TracingABC.
/// Implements the tracing logic for letters of the english alphabet.
/// </summary>
public class TAGameController : MonoBehaviour {

	private bool touchEnabled;

	private Vector3 lastPosition = Vector3.zero;
	private Vector3 nickNackStartPosition = new Vector3(0,0,-200);
	private Vector3 startStartPosition = new Vector3(0,0,-190);
	/// <summary>
	/// -1 means no tracing point matched in the current sub part.
	/// </summary>
	private int lastIndexMatched = -1;
	
	private Samples AntiAlias = Samples.Samples4;
	
	/// <summary>
	/// False while the obloo preview walks through the sub parts. Drags are only accepted once this
	/// is true.
	/// </summary>
	private bool isPinkOblooTouchedEachLine = false;

	private Color col = Color.black;

	public Texture2D baseTex;
	
	private Rect emptyImageRect = new Rect(0,0,512,512);
	private Texture2D backupTexture;
	
	public GameObject tracedObj;
	public GameObject alphabetLetterStandsFor;
	public GameObject UCAlphabet;
	public GameObject LCAlphabet;
	public GameObject tapParticleSystem;
	public GameObject magicParticleSystem;
	public GameObject nickNack;
	public GameObject pinkObloo;
	public GameObject [] Lights;
	public GameObject curtain;
	public GameObject upperFrill;
	public GameObject alphabetObject;
	public GameObject alphabetObjectShadow;
	public GameObject star;
	public GameObject olleyModel;
	public GameObject bubblesLayer;
	
	private GameObject tracingObjectContainer;
	
	/// <summary>
	/// -1 means no drag is in progress. Only this finger's moves are traced.
	/// </summary>
	private int dragFingerIndex = -1;
	
	private string currentAlphabetName = "A";
	
	/// <summary>
	///  currently loaded alphabet referent
	/// </summary>
	private GameObject upperCaseAlphabetReferent;
	
	/// <summary>
	///  currently loaded alphabet referent
	/// </summary>
	private GameObject lowerCaseAlphabetReferent;

	private CWOlley olley;
	
	public TextAsset gameDataAsset;
	private TADataManager dataManager;
	private Hashtable currentAlphabet;
	private int SPIndex = 0;
	private int totalAlphabetParts = 0;

	private TAAlphabetObject taAlphabetObject;

	private Hashtable gameData;
	
	private ArrayList tracingPoints;
	private Vector2 dragStart;
	private Vector2 dragEnd;
	private Vector2 preDrag;
	private Vector2 dragTextPosition;
	
	private Rect endingRect;
	
	private int middlePointIndex;
	
	private int alphabetsTraced = 0 ;
	
	private string word = string.Empty;
	private string GeometryType = string.Empty;
	private string remainingWord = string.Empty;
	
	
	private string rewardImage = string.Empty;
	
	private BrushToolABC brush;
	
	private int attempts = 0;
	private int questionsPlayed = 0;
	/// <summary>
	/// Static so the count of played questions carries over the scene reload in
	/// LoadLevelToRefMemory.
	/// </summary>
	private static int questionsBeforeReload = 0;

	private int shapesTracedCount = 0;
	
	private int lightOnOFFCounter = 0;
	
	private int consecutiveWrongAttempts = 0;
	private int totalWrongAttemptsForCurrentAlphabet = 0;

	private float olleyIdleFrameCount = 0.0f;
	
	/// <summary>
	/// Bubble Train array list
	/// </summary>
	ArrayList bubbleTrain;

	/// <summary>
	/// Init this instance.
	/// - Sets the tracing curtain for the layer
	/// - Sets the background image
	/// - Loads the shape drawing
	/// - Loads the olley character
	/// - Sets proper sound manager
	/// </summary>
	void Start() {	
		// Register the tap event for Unity Gestures
		FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		
		// Register the drag event for Unity Gestures
		FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
		FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
		FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);

		upperCaseAlphabetReferent = UCAlphabet;
		lowerCaseAlphabetReferent = LCAlphabet;	
		
		brush = new BrushToolABC();
		
		isPinkOblooTouchedEachLine = false;
		
		// Instantiated copies are painted so the loaded asset itself is never modified.
		baseTex = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingABC/Sprites/emtpyTracing")) as Texture2D;
		backupTexture = Instantiate(baseTex) as Texture2D;
		
		alphabetsTraced = 0;
		
		HideObloo();
		
		olley = olleyModel.GetComponent<CWOlley>();
		taAlphabetObject = alphabetObject.GetComponent<TAAlphabetObject>();
		
		TASoundManager.getSoundManager ().initializeAudioSources();
		
		if(nickNack != null)
		{
			nickNack.SetActive(false);
		}
		if(star != null)
		{
			star.SetActive(false);
		}
		
		// Start-up chain: curtain, then upper frill, then UpperFrillCompleted. Without a curtain
		// it jumps straight to the last step.
		SlidCurtain();
	}

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update() {

		if(olley.animationState == CWOlleyStates.CWOlleyIdle){
			olleyIdleFrameCount += Time.deltaTime;

			// The counter is only cleared once Olley leaves the idle state, which the animations
			// below cause.
			if(olleyIdleFrameCount > 5){
				// The integer Range excludes the upper bound, so frameID is 0, 1 or 2.
				int frameID = Random.Range(0,3);

				switch(frameID){
				case 0 :
					olley.playhatAnimation();
					TASoundManager.getSoundManager ().effectHatSpin();
					break;
				case 1 :
					olley.playBowAnimation();
					TASoundManager.getSoundManager ().effectBowAdjust();
					break;
				case 2 :
					olley.playBlinkAnimation();
					break;
				default :
					olley.playBlinkAnimation();
					break;
				}
			}
		}
		else{
			olleyIdleFrameCount = 0.0f;
		}
	}
	
	/// <summary>
	/// This function is called when the behaviour becomes disabled () or inactive
	/// - Unregisters the tap event
	/// - Unregisters the drag event
	/// </summary>
	void OnDisable() {
		// Unregister the tap event
		FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(FingerGestures_OnFingerTap);
		
		// Unregister the drag event
		FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
		FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler(FingerGestures_OnFingerDragEnd);	
	}
	
	/// <summary>
	///  This function is called when the user taps somewhere on the touch zone.
	///  Behavior
	///  - Picks the game object that is tapped
	///  - Checks for the Pink obloo touch and does the desired behavior
	/// </summary>
	/// <param name='fingerIndex'>
	///  Touch Id of the tap
	/// </param>
	/// <param name='fingerPos'>
	///  Screen position of the Touc
	/// </param>
	/// <param name='tapCount'>
	///  Number of taps
	/// </param>
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
		GameObject selection = PickObject(fingerPos);
		// Taps are ignored while any finger is dragging.
		if(!touchEnabled || selection == null || dragFingerIndex != -1) {
			return;
		}

		UnityEngine.Debug.Log("Selection is :" + selection.name);

		if(selection.transform.parent != null && selection.transform.parent.gameObject == olleyModel){

			int val = Random.Range (0,2);

			if(val == 0){
				olley.playBowAnimation();
				TASoundManager.getSoundManager ().effectBowAdjust();
			}
			else{
				olley.playhatAnimation();
				TASoundManager.getSoundManager ().effectHatSpin();
			}
		}
		else{	
			if(((selection != null) && (selection.gameObject.name.Equals("PinkObloo")))){

				
				Vector3 inWorld = GetWorldPos(fingerPos);
				// Touch stays off until LoadSubPartTracingPointLines re-enables it.
				touchEnabled = false;

				// z = -200 places the effect in front of the tracing layers.
				GameObject particleGameObject = Instantiate(tapParticleSystem, new Vector3(inWorld.x,inWorld.y,-200), Quaternion.identity) as GameObject;
				Destroy(particleGameObject,0.3f);

				/* Make ollys set Teeth animation; 
				 * Make tap effect and destroy it after 0.3 secs; 
				 * and then showTheLettersAndReset teh scene
				 * */

				olley.setTeethFrame();
				ScaleThenHideObloo();
				// The teeth frame is held for 0.3 s, matching the particle lifetime.
				Invoke("setOllyIdleFrame",0.3f);

				showOllyTeethAndTapParticleEffect();
			}
		}

		if(selection == nickNack){
			TASoundManager.getSoundManager ().effectNickNackTap();

			CancelInvoke("idleSound");
			// Tapping nickNack postpones the idle prompt by 10 seconds.
			Invoke("idleSound",10);
		}
	}

	/// <summary>
	/// Shows the olly teeth frame and tap particle effect.
	/// And Load the Tracing point lines container
	/// </summary>
	private void showOllyTeethAndTapParticleEffect(){

		
		if(SPIndex < totalAlphabetParts){
			TurnONLights();
			
			Transform[] spObjects = tracingObjectContainer.GetComponentsInChildren<Transform>();
			
			// GetComponentsInChildren puts the container's own Transform at index 0, so sub part i
			// sits at i + 1. This assumes each TracingObject has no child transforms.
			setWhiteColor(spObjects[SPIndex+1].gameObject);
			
			// Each obloo tap lights the next sub part as a preview. After the last one the real
			// tracing starts at sub part 0 with drags enabled.
			if(SPIndex == totalAlphabetParts-1){
				// Last Index
				isPinkOblooTouchedEachLine = true;
				SPIndex = 0;
				
				LoadSubPartTracingPointLines(SPIndex);
			}
			else{
				SPIndex ++;
				LoadSubPartTracingPointLines(SPIndex);
			}
		}
	}
	private void ScaleThenHideObloo(){
		if(pinkObloo != null){
			// The shrunken scale is where the next setPinkObloo pop starts from, growing 20 to 78.
			pinkObloo.transform.localScale = new Vector3(20,20,1);
		}
		
		pinkObloo.SetActive(false);

	}
	private void setOllyIdleFrame(){
		olley.setIdleFrame();
	}
	
	/// <summary>
	/// Hides the obloo.
	/// </summary>
	private void HideObloo(){
		Debug.Log("In Hide pink Obloooo");
		pinkObloo.SetActive(false);
	}

	/// <summary>
	/// Shows the obloo.
	/// This method was created to be used when calling with Invoke
	/// </summary>
	private void ShowObloo(){
		Debug.Log("In show pink Obloooo");
		pinkObloo.SetActive(true);
	}
	
	/// <summary>
	/// This function is invoked when the user triggers the drag event.
	/// Behavior
	/// - Picks the object at tapped position
	/// - If this status is valid then set the drag finger index and the last gived position
	/// - 
	/// </summary>
	/// <param name='fingerIndex'>
	///  The unique finger id of drag event
	/// </param>
	/// <param name='fingerPos'>
	///  Current position of the drag event
	/// </param>
	/// <param name='startPos'> 
	///  Start position of the drag event
	/// </param>
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		
		GameObject selection = PickObject(startPos);
		if(!touchEnabled || selection == null || dragFingerIndex != -1 || !isPinkOblooTouchedEachLine) {
			return;
		}
		
		// Counted for every drag that passes the gate, including ones rejected below. The total
		// feeds calculateResult.
		attempts++;
		CancelInvoke("idleSound");
		Vector3 inWorld = GetWorldPos(fingerPos);

		Vector3 lastPositionDummy ;
		// Vector3.zero means no progress on this sub part yet. The first drag must then start near
		// tracingPoints[0], and lastIndexMatched is set to 0 so the window search starts there.
		if(lastPosition == Vector3.zero){

			lastPositionDummy = (Vector3)tracingPoints[0];
			lastIndexMatched = 0;

		}else{

			lastPositionDummy = lastPosition;
		}
		float maxLastPosition = Vector3.Distance(inWorld,lastPositionDummy);
		
		// The drag may start within distanceAllowed of where the previous drag stopped, or
		// anywhere on nickNack, which is the marker that follows the finger. The distance is never
		// negative, so only the upper bound matters.
		bool valid = false;
		if(maxLastPosition > -TAConstants.distanceAllowed && maxLastPosition < TAConstants.distanceAllowed){

			valid = true;
		}else if(selection == nickNack){

			// This is just to drag to start nickNack's position, 
			// if GM gets lost
			valid = true;
		}
		else{

			valid = false;
		}
		
		if(valid == true){

			dragFingerIndex = fingerIndex;
			dragTextPosition = GetTexturePosition(fingerPos);
			lastPosition = inWorld;

			stopNickNackPulse();

			olley.setLookUpFrame();
		}
		else{
			
			CancelInvoke("idleSound");
			Invoke("idleSound", 10);
		}
	}
	
	/// <summary>
	/// This function is called continously till the user does finger move in the drag area.
	/// Behavior
	/// - Calculate the world position of the drag event
	/// - Checks if the tapped position is valid
	///   If yes then increments the SP Index;
	///   3 Then checks if this the last index then
	///   	if true then show the alphabet object and load next question
	///   	if false then load the next Line with tracing for that alphabet
	///   If not then Wrong/ Idle sound is played
	/// </summary>
	/// <param name='fingerIndex'>
	///  The unique finger id of drag event
	/// </param>
	/// <param name='fingerPos'>
	///  Current position of the drag event
	/// </param>
	/// <param name='delta'>
	///  Delta between this move and last.
	/// </param>
	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		
		if(!touchEnabled || dragFingerIndex != fingerIndex || !isPinkOblooTouchedEachLine) {
			return;
		}
		
		Vector3 inWorld = GetWorldPos(fingerPos);
		int _isPositionValid = isPositionValid(inWorld);
		
		if(_isPositionValid != 0){

			Vector2 dragTexturePosition = GetTexturePosition(fingerPos);
			
			// Paints from the previous texture point to this one, so fast moves still leave a
			// continuous line.
			Brush(dragTextPosition, dragTexturePosition);
			dragTextPosition = dragTexturePosition;
			lastPosition = inWorld;
			
			Vector3 tempPosition = lastPosition;
			tempPosition.z =  nickNack.transform.position.z;
			nickNack.transform.position = tempPosition;
			
			// -1 from isPositionValid means the end of the current sub part was reached. The
			// stroke above is painted before the sub part is locked.
			if(_isPositionValid == -1){
				// Last Point in the current SP object->tracing points is matched
				// So lock the current SP & move to the next
				correctAnimation();
			}
		}
		else
		{
			// Any move that misses the window ends the drag. The current sub part is reloaded,
			// which repaints the texture from backupTexture, so only this sub part's strokes are
			// lost.
			totalWrongAttemptsForCurrentAlphabet ++;
			consecutiveWrongAttempts++;
			lastPosition = Vector3.zero;
			lastIndexMatched = -1;
			dragFingerIndex = -1;
			
			LoadSubPartTracingPointLines(SPIndex);
			
			TASoundManager.getSoundManager ().playWrongSound();
			olley.playNoAnimation();
			
			// consecutiveWrongAttempts is cleared only by a finished sub part or a new question.
			// After five failed drags the letter is given up, scored, and the next question
			// follows in one second.
			if(consecutiveWrongAttempts >= 5){
				questionsPlayed ++;
				
				backupTexture = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingABC/Sprites/emtpyTracing")) as Texture2D;
				tracedObj.transform.renderer.material.mainTexture = backupTexture;
				
				stopNickNackPulse();
				nickNack.SetActive(false);
				star.SetActive(false);
				StopPinkOblooPulsateAnimation();				
				
				HideObloo();
				
				bool success = dataManager.calculateResult(attempts, totalWrongAttemptsForCurrentAlphabet);
				if(success){
					dataManager.fetchLevelData();
				}
				consecutiveWrongAttempts = 0;
				lastIndexMatched = -1;
				dragFingerIndex = -1;
				
				resetCurrentLayer();
				Invoke("nextQuestion",1);
			}
			
		}
		
	}
	
	/// <summary>
	/// This function is called when the drag event ends
	/// Behavior
	/// - checks for valid fingerindex and touch, pinkObloo state
	/// - Calls the above function if valid, else needs further flows
	/// </summary>
	/// <param name='fingerIndex'>
	///  Current finger which is dragged and ended. (Note: there can be multiple touches)
	/// </param>
	/// <param name='fingerPos'>
	///  Current position of the drag event
	/// </param>
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
		
		// The idle prompt is rescheduled on every drag end, even ones that fail the gate below.
		CancelInvoke("idleSound");
		Invoke("idleSound", 10);
		
		if(!touchEnabled || dragFingerIndex != fingerIndex || !isPinkOblooTouchedEachLine) {
			return;
		}
		
		if(fingerIndex == dragFingerIndex) {
			
			NickNackPulsateAnimation();
			dragFingerIndex = -1;
		}
	}
	
	/// <summary>
	/// Loads the tracing lines container - Container of all 4 alphabets i.e. SP objects
	/// </summary>
	private void loadTracingLinesContainer() {
		tracingObjectContainer = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"TracingObjectsContainer")) as GameObject;
	}
	
	/// <summary>
	/// Checks if the tap event is recieved withing the tracing point 
	/// range defined in TAConstants.
	/// </summary>
	/// <returns>
	/// 1 if within proper range, -1 if the last position is matched, 0 otherwise
	/// </returns>
	/// <param name='_position'>
	/// Position at which the tap event is triggered
	/// </param>
	private int isPositionValid(Vector3 _position){
		
		int returnValue = 0;
		int matchedIndex = -1;
		
		Vector3 posi = startStartPosition;
		posi.z = 0;
		
		
		int middlePoint = tracingPoints.Count / 2;
		float isValid = Vector3.Distance(_position,posi);
		// This compares against the star (startStartPosition, the last tracing point of the sub
		// part) with z cleared, because GetWorldPos returns points on z = 0. It only counts once
		// more than 10 points are matched, and then only within half of distanceAllowed. It ends
		// the sub part early with -1.
		if(isValid > -TAConstants.distanceAllowed/2 && isValid < TAConstants.distanceAllowed/2 && 10 < lastIndexMatched)
		{
			returnValue = -1;	 // Return -1 to show that this is the last position matched
			return returnValue;
		}
		
		isValid = Vector3.Distance(_position,(Vector3)tracingPoints[tracingPoints.Count-1]);
		// The last tracing point has its own radius, distanceAllowedForEndingPoints, and counts
		// only past the middle of the line. With 20 points, middlePoint is 10, so lastIndexMatched
		// must be at least 11.
		if(isValid > -TAConstants.distanceAllowedForEndingPoints && isValid < TAConstants.distanceAllowedForEndingPoints && lastIndexMatched > middlePoint)
		{
			UnityEngine.Debug.Log("In last Rect");
			returnValue = -1;	 // Return -1 to show that this is the last position matched
			return returnValue;
		}
		
		foreach(Vector3 aPosition in tracingPoints){
			
			// IndexOf returns the first equal entry, so a coordinate repeated in the line always
			// reports its earlier index.
			matchedIndex = tracingPoints.IndexOf(aPosition);
			
			// Only a window of ten points is searched, from lastIndexMatched up to
			// lastIndexMatched + 9. With lastIndexMatched = 4 that is indices 4..13, and with -1
			// it is indices 0..8. A finger that jumps further ahead along the line finds no match
			// and counts as a wrong move.
			if(matchedIndex>=lastIndexMatched && matchedIndex - 10 < lastIndexMatched){
				
				isValid = Vector3.Distance(_position,aPosition);
				
				if(isValid > -TAConstants.distanceAllowed && isValid < TAConstants.distanceAllowed){ 
					// If valid, jump out of the loop, dont let the fingers to make leap 
					// and pass through the lines
					lastIndexMatched = matchedIndex;
					returnValue = 1;
					
					// Reaching one of the last two points also completes the sub part. With 20
					// points, index 18 or 19 gives -1, provided it is past the middle.
					if(lastIndexMatched > tracingPoints.Count -3 && lastIndexMatched > middlePoint){
						returnValue = -1;
					}
					
					break;
				}
			}
		}
		
		// If nothing in the window matched after more than 10 points of progress, landing inside
		// the sub part's EndingRect still counts as finishing the line.
		if(returnValue == 0 && lastIndexMatched > 10){
			
			if(TAConstants.rectContainsVector3(endingRect, _position)){
				
				// If yes, return -1 to show that this is the last position matched
				returnValue = -1;
			}
		}
		
		return returnValue;
	}	
	
	/// <summary>
	///  Plays the idle sound and repeats it every 10 seconds
	/// </summary>
	private void idleSound(){
		
		TASoundManager.getSoundManager ().playIdleSound(GeometryType);
		
		// Each call schedules the next one. Callers cancel before invoking so only one chain runs.
		Invoke("idleSound", 10);
	}

	/// <summary>
	///	Picks the object in the current scene which responds to touch - Uses Unity's Raycast
	/// </summary>
	private GameObject PickObject(Vector2 screenPos) {
		// Construct a ray from the current touch coordinates
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		
		// Cast a ray, and store the results in the reference 'hit' variable
		if(Physics.Raycast(ray, out hit)) {
			return hit.collider.gameObject;
		}
		
		// Return null when hit is not found
		return null;
	}
	
	/// <summary>
	///	Returns the world position of the user touch points
	/// </summary>
	private Vector3 GetWorldPos(Vector2 screenPos) {
		// The following method uses the mathematical function of a projection,
		// very fast to compute because only involving basic vector operations.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// This intersects the touch ray with the z = 0 plane. Example: origin z = -1000 and
		// direction z = 0.5 give lambda = 2000.
		float lambda = - ray.origin.z / ray.direction.z;
		return ray.GetPoint(lambda);
	}
	
	/// <summary>
	/// Gets the local texture position from the finger position 
	/// </summary>
	/// <returns>
	/// The texture position.
	/// </returns>
	/// <param name='fingerPos'>
	/// Finger position.
	/// </param>
	private Vector2 GetTexturePosition(Vector2 fingerPos) {
		
		Vector3 worldPos = GetWorldPos(fingerPos);
		float fXImageOffset = emptyImageRect.width/2;
		float fYImageOffset = emptyImageRect.height/2;
		float fScalingFactor = 0.5f;
		
		// World units are halved and shifted to the centre of the 512 x 512 tracing texture. World
		// (100, -40) maps to pixel (306, 236).
		return new Vector2(Mathf.Round(fScalingFactor*worldPos.x+fXImageOffset),Mathf.Round(fScalingFactor*worldPos.y+fYImageOffset));
	}
	
	/// <summary>
	/// Does the brush in the drawing with given width, hardness, color & position
	/// </summary>
	/// <param name='p1'>
	/// Position of last brush
	/// </param>
	/// <param name='p2'>
	/// Position of current brush
	/// </param>
	private void Brush(Vector2 p1, Vector2 p2) {
		
		Drawing.NumSamples = AntiAlias;			
		// A zero end point paints a single dot at p1.
		if (p2==Vector2.zero) p2 = p1;
		
		// PaintLine's result replaces baseTex. Apply uploads the pixel changes so the renderer
		// shows them.
		baseTex = Drawing.PaintLine(p1, p2, brush.width, this.col, brush.hardness, baseTex);
		// Apply the Updated Texture
		baseTex.Apply();
	}
	
	/// <summary>
	/// Removes the contents of the current layer
	/// </summary>
	private void resetCurrentLayer() {
		
		// nickNack returns to the first point of the last loaded sub part.
		nickNack.transform.position = nickNackStartPosition;
		
		if(tracingObjectContainer != null) {
			
			foreach(Transform child in tracingObjectContainer.transform)
			{
				Destroy(child.gameObject);
			}
		}
		// Destroy takes effect at the end of the frame, so the container and its children
		// disappear together.
		Destroy(tracingObjectContainer);
	}

	/// <summary>
	/// Slids the curtain downwards. 
	/// Line Tracing starts with Slid Curtain
	/// </summary>
	private void SlidCurtain(){
		
		if(curtain != null){
			Vector3 tempPosition = curtain.transform.localPosition;
			tempPosition.y = 900;
			iTween.MoveTo(curtain, iTween.Hash("position", tempPosition , "time", 1f, "oncompletetarget", gameObject, "oncomplete", "SlideUpperFrill" , "easetype", iTween.EaseType.linear));
			
			TASoundManager.getSoundManager().playCurtainUpVO();
			
		}else{
			UpperFrillCompleted();
		}
	}
	private void SlideUpperFrill(){
		
		if(upperFrill != null){
			Vector3 tempPosition = upperFrill.transform.localPosition;
			
			tempPosition.y = 363;
			
			// The frill's target height is lowered by the device offset.
			tempPosition.y = tempPosition.y - AGUtility.DeviceHeightOffset();
			
			iTween.MoveTo(upperFrill, iTween.Hash("position", tempPosition , "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "UpperFrillCompleted" , "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Loads the first question and entire alphabet data
	/// </summary>
	private void UpperFrillCompleted(){
		
		Destroy (upperFrill);
		dataManager = new TADataManager(AGGameIndex.k_CircusWorld_TracingUpperCase, 0, null);
		// If the plist cannot be parsed, this game is skipped and the next one in the loop loads.
		bool success = PListManager.ParsePListFile(gameDataAsset.text, ref gameData);
		if(success){
			nextQuestion();
		}
		else{
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingUpperCase);
		}
		touchEnabled = true;
		
		playTracingVO();

		if(upperCaseAlphabetReferent != null){
			upperCaseAlphabetReferent.SetActive(true);
		}
		if(lowerCaseAlphabetReferent != null){
			lowerCaseAlphabetReferent.GetComponent<TextMesh>().text = currentAlphabetName.ToLower();
		}

		setUpperCaseLowerCaseAlphabets ();
	}
	
	private void setUpperCaseLowerCaseAlphabets() {
		
		if (Utils.IsNull(upperCaseAlphabetReferent) || Utils.IsNull(lowerCaseAlphabetReferent)) 
			return;
		
		Utils.Enable(upperCaseAlphabetReferent);
		upperCaseAlphabetReferent.GetComponent<TextMesh>().text = currentAlphabetName;
		
		Utils.Enable(lowerCaseAlphabetReferent);
		lowerCaseAlphabetReferent.GetComponent<TextMesh>().text = currentAlphabetName.ToLower();

		
		// upper case w and lower case w shape doesnot fit the area - so adjusting the position
		if (currentAlphabetName.Equals("W") || currentAlphabetName.Equals("w"))
		{
			// change default position of alphabet w & W
			Utils.SetPosition(upperCaseAlphabetReferent,TAConstants.UpperCaseReferent_POS_W);
			Utils.SetPosition(lowerCaseAlphabetReferent,TAConstants.LowerCaseReferent_POS_w);
			
		} else {
			// set default position alphabet referent
			Utils.SetPosition(upperCaseAlphabetReferent,TAConstants.UpperCaseReferent_POS);
			Utils.SetPosition(lowerCaseAlphabetReferent,TAConstants.LowerCaseReferent_POS);
			
		}
	}
	
	/// <summary>
	/// Loads the next question.
	/// </summary>
	private void nextQuestion() {

		CancelInvoke("idleSound");
		
		int noOfIterations = AGGameState.TeacherTabFrequencyForSkillID (TAConstants.CATEGORY_ID);

		// Example: with a frequency of 10 and 7 played before a reload, three more letters after
		// the reload move on to the next game.
		if(questionsBeforeReload + questionsPlayed >= noOfIterations){
			LoadNextGame();
		}else{
			totalWrongAttemptsForCurrentAlphabet = 0;
			consecutiveWrongAttempts = 0;
			attempts = 0;
			lightOnOFFCounter = 0;

			dataManager.fetchNextQuestionData();
			currentAlphabetName = dataManager.currentShapeName;

			baseTex = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingABC/Sprites/emtpyTracing")) as Texture2D;
			tracedObj.renderer.material.mainTexture = baseTex;
			
			isPinkOblooTouchedEachLine = false;
			
			if(alphabetLetterStandsFor != null){
				alphabetLetterStandsFor.SetActive(false);
			}
			tracedObj.transform.localScale = new Vector3(1024,1024,1);
			tracedObj.transform.parent.gameObject.transform.localPosition = new Vector3(0,0,0);
			
			
			taAlphabetObject.setInActive();		
			olley.setIdleFrame();
			
			loadTracingLinesContainer();
			loadAlphabetData(currentAlphabetName);
			
			TASoundManager.getSoundManager().effectShapeLoad ();
			
			setUpperCaseLowerCaseAlphabets();

			playTracingVO();
		}
	}
	
	/// <summary>
	/// Loads the alphabet data.
	/// </summary>
	/// <param name='alphabetName'>
	/// Alphabet name.
	/// </param>
	private void loadAlphabetData(string alphabetName){
		
		ArrayList alphabets = (ArrayList)gameData ["Alphabets"];
		
		foreach(Hashtable oneAlphabet in alphabets){
			
			if(oneAlphabet["Character"].Equals(alphabetName)){
				// Hashtable.Clone is shallow, so the SubParts lists are shared with gameData. They
				// are only read here.
				currentAlphabet = (Hashtable)oneAlphabet.Clone();
				break;
			}			
		}
		
		if(currentAlphabet != null){
			
			word = (string) currentAlphabet["Word"];
			ArrayList alphabetSPObjectArr = (ArrayList)currentAlphabet["SubParts"];
			totalAlphabetParts = alphabetSPObjectArr.Count;
			
			for(int i=0;i<alphabetSPObjectArr.Count;i++){
				GameObject tracingObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"TracingObject")) as GameObject;
				// Children are added in SubParts order, which the i + 1 lookups rely on.
				tracingObject.transform.parent = tracingObjectContainer.transform;
				
				Hashtable oneAlphabetSP = (Hashtable)alphabetSPObjectArr[i];				
				string imageName = (string)oneAlphabetSP["ImageName"];
				imageName = imageName.Replace(".png", string.Empty);
				
				Texture2D shapeImage = LoadLocalGame.getAssetAccordingToAvailableResource(
					TAConstants._SHAPE_IMAGES+imageName) as Texture2D;
				
				tracingObject.renderer.material.mainTexture = shapeImage;
				setGreyColor(tracingObject);
				
				int ZOrder = (int) oneAlphabetSP["ZOrder"];
				Vector3 localPosition = tracingObject.transform.localPosition;
				// A higher ZOrder gives a more negative z.
				localPosition.z = -ZOrder;
				tracingObject.transform.localPosition = localPosition;					
			}
			SPIndex = 0;
			LoadSubPartTracingPointLines(SPIndex);
		}
	}	
	
	/// <summary>
	/// Plays the tracing VO. with dleay
	/// </summary>
	private void playTracingVO () {
		
		string [] voNamesArray = new string[] {"Tracing_VO_tracing_building_todo_1", "letter_" + currentAlphabetName};
		
		TASoundManager.getSoundManager ().playInstructionVoiceOversWithDelay(voNamesArray, 1.5f);
	}
	
	/// <summary>
	/// Loads the sub part tracing point lines.
	/// </summary>
	/// <param name='subPartIndex'>
	/// Sub part index.
	/// </param>
	private void LoadSubPartTracingPointLines(int subPartIndex){
		
		ArrayList _tempPointsLine = null;
		Hashtable _tempSPHash = null;
		
		ArrayList _alphabetsSPObjectsList = (ArrayList)currentAlphabet["SubParts"];
		
		if(subPartIndex < _alphabetsSPObjectsList.Count){
			_tempSPHash = (Hashtable)_alphabetsSPObjectsList[subPartIndex];
		}
		
		if(_tempSPHash != null) {
			
			_tempPointsLine = (ArrayList)_tempSPHash["TracingPointsLine"];
			tracingPoints = new ArrayList();
		}
		if(_tempPointsLine != null && _tempPointsLine.Count > 0) {
			
			// Loop the tracing points and set them into inner member as unity point
			foreach(string _rawPosition in _tempPointsLine) {
				Vector3 inworldPosition = TAConstants.unityPosition(TAConstants.positionFromString(_rawPosition));
				tracingPoints.Add(inworldPosition);
			}
		}
		
		endingRect = TAConstants.rectFromString((string)_tempSPHash["EndingRect"]);
		
		
		// set sub part positions
		Transform[] spObjects = tracingObjectContainer.GetComponentsInChildren<Transform>();
		GameObject spLayer = null;
		Vector3 localPosition = Vector3.zero;
		Vector3 pinkOblooPosition = Vector3.zero;

		for(int i=0; i < _alphabetsSPObjectsList.Count; i++){
			
			Transform spObject = spObjects[i+1];
			spLayer = spObject.gameObject;
			
			// The active sub part is pulled forward to z = -90. The others go back to -ZOrder from
			// the data.
			if(i == subPartIndex){
				localPosition = spLayer.transform.localPosition;
				localPosition.z = -90;
				spLayer.transform.localPosition = localPosition;
			}else{
				Hashtable spData = (Hashtable) _alphabetsSPObjectsList[i];
				int ZOrder = (int) spData["ZOrder"];
				
				localPosition = spLayer.transform.localPosition;
				localPosition.z = -ZOrder;
				spLayer.transform.localPosition = localPosition;
			}

			// During tracing, sub parts after the current one stay grey and the rest are white. In
			// the preview phase colours are left to the tap handler.
			if(i > subPartIndex && isPinkOblooTouchedEachLine){
				
				setGreyColor(spLayer);
			}
			else if(isPinkOblooTouchedEachLine) {

				setWhiteColor(spLayer);
			}
		}
		
		if(!isPinkOblooTouchedEachLine){
			
			StopPinkOblooPulsateAnimation();
			
			setPinkObloo();
			if(nickNack != null){
				nickNack.SetActive(false);
			}
			if(star != null)
			{
				star.SetActive(false);
			}
			// The obloo sits on the second tracing point when there is one, otherwise on the only
			// point.
			if(tracingPoints.Count>1)
			{
				pinkOblooPosition = (Vector3)tracingPoints[1];
			}
			else
			{
				pinkOblooPosition = (Vector3)tracingPoints[0];
			}
			pinkOblooPosition.z = pinkObloo.transform.position.z;
			pinkObloo.transform.position = pinkOblooPosition;
		}
		else if(isPinkOblooTouchedEachLine){
			
			HideObloo();

			CancelInvoke("idleSound");
			// The idle prompt starts after one second here. idleSound then repeats itself every 10
			// seconds.
			Invoke("idleSound", 1);
			
			// Painting always works on a fresh copy so the snapshot itself is never drawn on.
			if(backupTexture != null) {
				
				baseTex = Instantiate(backupTexture) as Texture2D;
				tracedObj.transform.renderer.material.mainTexture = baseTex;

			}
			spLayer.transform.localPosition = localPosition;
			nickNack.SetActive(true);
			star.SetActive(true);

			NickNackPulsateAnimation();
			StarPulsateAnimation();
			
			// nickNack starts on the first point and the star on the last. The star position also
			// becomes startStartPosition, the finish target used in isPositionValid.
			lastPosition = (Vector3)tracingPoints[0];
			lastPosition.z = nickNack.transform.position.z;
			nickNack.transform.position = lastPosition;
			nickNackStartPosition = lastPosition;
			
			Vector3 pinkOblooTerminalPosition = (Vector3)tracingPoints[tracingPoints.Count-1];
			pinkOblooTerminalPosition.z = -200;
			star.transform.position = pinkOblooTerminalPosition;
			startStartPosition = pinkOblooTerminalPosition;
			
			GeometryType = (string)_tempSPHash["GeometryType"];
			
			playBubblesAnimation();
		}
		
		touchEnabled = true;
	}
	private void playRingAnimation(){

		GameObject pinkOblooRing = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingLines/Prefabs/CWTLRing")) as GameObject;
		Destroy(pinkOblooRing,1f);
	}
	
	/// <summary>
	/// Sets the color of the grey.
	/// </summary>
	/// <param name='gameObject'>
	/// Game object.
	/// </param>
	private void setGreyColor(GameObject gameObject){
		
		Color cols = gameObject.renderer.material.color;
		cols = new Color(0.87f, 0.86f, 0.87f, 1f);
		gameObject.renderer.material.color = cols;
	}
	
	/// <summary>
	/// Sets the color of the white.
	/// </summary>
	/// <param name='gameObject'>
	/// Game object.
	/// </param>
	private void setWhiteColor(GameObject gameObject){

		Color cols = gameObject.renderer.material.color;
		cols = new Color(1f, 1f, 1f, 1f);
		
		gameObject.renderer.material.color = cols;
	}
	
	/// <summary>
	/// Show the animation of pink Obloo	 
	/// </summary>
	private void setPinkObloo(){

		TASoundManager.getSoundManager ().playOneShotEffect("Tracing_SFX_Oobloo_pop_01");
		
		Invoke("ShowObloo",0.3f);
		// The scale tween takes 0.2 s and then starts the pulse. The obloo is only activated at
		// 0.3 s.
		iTween.ScaleTo(pinkObloo, iTween.Hash("scale", new Vector3(78,78,1) , "time", 0.2f, "oncomplete", "PinkOblooPulsateAnimation" , "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Plays the small celebration animation.
	/// </summary>
	private void celebrationAnimation(){
		
		nickNack.SetActive(false);
		star.SetActive(false);
		
		lastPosition = Vector3.zero;
		
		lastIndexMatched = -1;
		dragFingerIndex = -1;
		touchEnabled = false;

		playRingAnimation();
		AnimateStarIncrement();
		
		Invoke("nextQuestion",4);
		olley.setTeethFrame();
	}
	
	/// <summary>
	/// Star Animation
	/// </summary>
	private void AnimateStarIncrement() {

		int index = tracingPoints.Count - 1;
		Vector3 locationToShowStar = (Vector3) tracingPoints[index];
		
		AGGameState.AnimateStarFromPosition (locationToShowStar);
	}
	
	/// <summary>
	/// Animates the things when the attempt fails
	/// </summary>
	private void allWrongAnimation(){
		
		lastPosition = Vector3.zero;
		lastIndexMatched = -1;
		dragFingerIndex = -1;
		touchEnabled = false;
		Invoke("nextQuestion",0.1f);
	}
	
	/// <summary>
	/// Animates the things on correct attempt
	/// </summary>
	private void correctAnimation(){
		
		float nextQuestionAfter = 2.0f;
		
		consecutiveWrongAttempts = 0;
		
		olley.setTeethIdleFrame();
		
		stopNickNackPulse();
		
		nickNack.SetActive(false);
		star.SetActive(false);
		
		StopPinkOblooPulsateAnimation();		
		HideObloo();
		TurnONLights();
		
		SPIndex++;
		lastPosition = Vector3.zero;
		lastIndexMatched = -1;
		dragFingerIndex = -1;
		touchEnabled = false;
		
		// SPIndex reaching totalAlphabetParts means every sub part of the letter is traced.
		if(SPIndex >= totalAlphabetParts){
			
			AnimateStarIncrement();
			calculateResult();
			
			shapesTracedCount++;
			// Every questionsInSet letters the longer wand sequence plays, and the next question
			// waits 6 seconds instead of 3, or 5 for X and T.
			if(shapesTracedCount >= dataManager.questionsInSet) {
				nextQuestionAfter = 6.0f;

				CancelInvoke("setOllyIdleFrame");
				olley.playWandAnimation();
				
				magicParticleSystem.transform.position = new Vector3(-420.5531f,-247.3794f,-219.7942f);
				magicParticleSystem.particleSystem.Play();
				
				iTween.MoveTo(magicParticleSystem, iTween.Hash("position", new Vector3(0,-80f,-150) , "time", 0.7f, "oncomplete", "showObject" , "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));

				TASoundManager.getSoundManager().playAbraCaDabra();

				Invoke("playTracingCompleteAnim",2);

				shapesTracedCount=0;
			}	else {
				
				TASoundManager.getSoundManager ().playInstructionVoiceOversWithDelay (new string [] {"Tracing_VO_uppercase_"+currentAlphabetName+"_feedback_1"}, 0.0f);
				
				if(currentAlphabetName == "X" || currentAlphabetName == "T"){
					nextQuestionAfter = 5.0f;
				}else{
					nextQuestionAfter = 3.0f;
				}
			}
			
			AnimateTracedAlphabetUpSide();
			resetCurrentLayer();
			// SPIndex stays -1 until nextQuestion loads the next letter and resets it to 0.
			SPIndex = -1;
			alphabetsTraced++;
			totalAlphabetParts = 0;

			// Checked before questionsPlayed is incremented below. From the seventh finished
			// letter the scene is reloaded instead of loading the next question in place.
			if(questionsPlayed >= 6){
				Invoke("LoadLevelToRefMemory",nextQuestionAfter);
			}else{
				Invoke("nextQuestion",nextQuestionAfter);
			}

			backupTexture = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("CWTracingABC/Sprites/emtpyTracing")) as Texture2D;
			questionsPlayed++;


		}
		else{
			
			// The texture is snapshotted after each finished sub part. A failed drag on the next
			// part can then be undone without erasing earlier parts.
			backupTexture = Instantiate(baseTex) as Texture2D;
			LoadSubPartTracingPointLines(SPIndex);
			StopPinkOblooPulsateAnimation();	
		}
	}
	private void LoadLevelToRefMemory(){
		// questionsBeforeReload is static, so the count survives the scene reload. nextQuestion
		// adds both counters against the teacher frequency.
		questionsBeforeReload += questionsPlayed;
		UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
	}
	
	/// <summary>
	/// show the celebratory items like sparkle, small audio	
	/// </summary>
	private void playTracingCompleteAnim(){

		alphabetObject.SetActive(true);
		taAlphabetObject.setObject(currentAlphabetName);
		
		Invoke("showTracedObject",0.5f);
	}
	private void showTracedObject(){
		TASoundManager.getSoundManager ().playAlphabetObjectName(currentAlphabetName,0.1f);
	}
	
	/// <summary>
	/// Marks the Traced Alphabet with its image	
	/// </summary>
	private void AnimateTracedAlphabetUpSide(){
		
		// Alphabet shifts to the corner with animation
		if(alphabetLetterStandsFor != null){
			alphabetLetterStandsFor.SetActive(true);
			alphabetLetterStandsFor.GetComponent<TextMesh>().text = word;
			
			Invoke("TracedAlphabetNameDisplayEnd", 1f);
		}
		
		// Tracing object shifts to the holder
		Vector3 tempScale = new Vector3(250, 250, 1);
		Vector3 tempPosition = new Vector3(0,191.534f,-110);
		
		iTween.MoveTo(tracedObj.transform.parent.gameObject, iTween.Hash("position", tempPosition, "time", 1f,
			"oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(tracedObj, iTween.Hash("scale", tempScale, "time", 1f,
			"oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));

	}	
	
	private void TracedAlphabetNameDisplayEnd() {
		if(alphabetLetterStandsFor != null){
			alphabetLetterStandsFor.SetActive(false);
		}
	}
	
	/// <summary>
	/// Calculates and saves the result for a given alphabet
	/// </summary>
	private void calculateResult() {
		
		Texture2D tex = (Texture2D)tracedObj.transform.renderer.material.mainTexture;
		// EncodeToPNG needs a readable texture, which holds for the runtime copies assigned in
		// nextQuestion.
		byte[] bytes = tex.EncodeToPNG();
		
		dataManager.saveScreenshot(bytes);
		bool success = dataManager.calculateResult(attempts, totalWrongAttemptsForCurrentAlphabet);
		
		// questionsPlayed is read before correctAnimation increments it, so level data is
		// refreshed after the 1st, 3rd, 5th letter and so on.
		if(questionsPlayed % 2 == 0){
			dataManager.fetchLevelData();
		}
	}
	
	/// <summary>
	/// Loads the next game from the game list
	/// </summary>
	private void LoadNextGame() {
		// The static counter is cleared so the next session of this game starts from zero.
		questionsBeforeReload = 0;
		AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_TracingUpperCase);
	}
	
	/// <summary>
	/// Stops the nick nack pulsating animation
	/// </summary>
	private void stopNickNackPulse(){
		
		iTween.Stop(nickNack);
		// The pulse scales from the current size by 1.12, so the base sizes are restored first.
		// Without this, repeated pulses would compound, for example 91, then about 101.9, then
		// about 114.2.
		nickNack.transform.localScale = new Vector3(91 ,91 ,1);
		
		iTween.Stop(star);
		star.transform.localScale = new Vector3(113 ,111 ,1);
		
		stopBubblesAnimation();
	}
	
	/// <summary>
	/// Bubble train
	/// </summary>
	private void playBubblesAnimation() {
		TASoundManager.getSoundManager ().effectBubbleTrain();

		bubbleTrain = new ArrayList();
		
		InvokeRepeating("createBubbles",0.0f,0.8f);
	}
	private void stopBubblesAnimation() {

		CancelInvoke("createBubbles");
		
		if(bubbleTrain == null)
			return;
		
		// Live bubbles are stopped and destroyed. playBubblesAnimation must create a new list
		// before createBubbles runs again.
		foreach(GameObject bubble in bubbleTrain) {
			iTween.Stop(bubble);
			Destroy(bubble);
			
		}
		bubbleTrain = null;
	}
	
	private void createBubbles() {
		
		// get index matched
		int index = lastIndexMatched;
		// -1 means no point matched yet, so bubbles start at the first point.
		if(index == -1) {
			index = 0;
		}
		
		// random bubble from 1 - 3
		int noOfBubbles = Random.Range(1,4);
		for(int i=0; i < noOfBubbles; i++) {
			
			GameObject bubble = null;
			
			// Range(0, 5) gives 0..4, so the default branch is not reached.
			int specifiedIndex = Random.Range(0,5);
			
			// Random one bubble form 5 groups
			switch(specifiedIndex) {
				case 0:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubbleYellow")) as GameObject;
				break;
				case 1:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubbleBlue")) as GameObject;
				break;
				case 2:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubbleDarkBlue")) as GameObject;
				break;
				case 3:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubbleGreen")) as GameObject;
				break;
				case 4:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubblePink")) as GameObject;
				break;
				default:
					bubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(TAConstants._PREFAB+"BubbleBlue")) as GameObject;
				break;
			}
			Vector3 iPoint;
			if(index>= tracingPoints.Count){
				// Index out of range fix when last index is nickNack;
				iPoint = (Vector3)tracingPoints[0];
			}
			else{
				iPoint = (Vector3)tracingPoints[index];
			}
			int randomX = 0;
			int randomY = 0;

			float scaleDivisionFactor;
			float speedFactor ;
			
			// More bubbles make each one smaller and faster. One bubble uses scale 0.8 at speed
			// 140, two use 0.4 at 170, three use 0.333 at 200.
			switch(noOfBubbles) {
				case 1:
				scaleDivisionFactor = 0.8f;
				speedFactor = 0.7f;
				break;
				case 2:
				scaleDivisionFactor = 0.4f;
				speedFactor = 0.85f;
				// Integer Range gives offsets from -20 to 19.
				randomX = Random.Range(-20,20);
				randomY = Random.Range(-20,20);
				break;
				case 3:
				scaleDivisionFactor = 0.333f;
				speedFactor = 1f;
				randomX = Random.Range(-20,20);
				randomY = Random.Range(-20,20);
				break;
				default:
				scaleDivisionFactor = 0.8f;
				speedFactor = 0.7f;
				break;            
			}
			
			iPoint.x += randomX;
			iPoint.y += randomY;
			iPoint.z = 0;
			
			Vector3 scale = bubble.transform.localScale;
			scale.x *= scaleDivisionFactor; 
			scale.y *= scaleDivisionFactor;
			
			bubbleTrain.Add(bubble);
			
			bubble.transform.parent = bubblesLayer.transform;
			
			bubble.transform.localPosition = iPoint;
			bubble.transform.localScale = scale;
			
			// The bubble path runs from the matched point to the end of the line. With 20 points
			// and index 5 it has 15 nodes.
			int trainLength = tracingPoints.Count - index;
			Vector3[] newPath = new Vector3[trainLength];
			for(int j = index; j < tracingPoints.Count; j++) {
				
				if(j==-1){
					// Fix for - j = lastmatchedIndex -1; to handle nickNack cases
					j = 0;
				}
				
				Vector3 cPoint = (Vector3)tracingPoints[j];
				
				cPoint.x += randomX;
				cPoint.y += randomY;
				// The path z is -100 so bubbles travel in front of the traced texture.
				cPoint.z = -100f;
				
				newPath[j-index] = cPoint;
			}
			
			float speed = 200 * speedFactor;
			
			iTween.MoveTo(bubble, iTween.Hash("path", newPath, "speed", speed, "oncomplete", "bubblePathComplete" , "oncompletetarget", this.gameObject, "oncompleteparams", bubble, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Bubbles path complete.	
	/// </summary>
	/// <param name='bubble'>
	/// Bubble.
	/// </param>
	private void bubblePathComplete(GameObject bubble) {
		
		bubbleTrain.Remove(bubble);

		Destroy(bubble);
	}
	
	/// <summary>
	/// Pinkies the obloo pulsate animation.	
	/// </summary>
	private void PinkOblooPulsateAnimation(){
		
		stopNickNackPulse();
		
		// Starts from the 78 set by setPinkObloo and ping-pongs to about 87.4.
		Vector3 newScale = pinkObloo.transform.localScale;
		
		// 112 %
		newScale.x *= 1.12f;
		newScale.y *= 1.12f;
		
		iTween.ScaleTo(pinkObloo, iTween.Hash("scale", newScale, "time", 0.35f, "looptype" , iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));
	}
	/// <summary>
	/// Stops the pinkcky oblooo pulsate animation.
	/// </summary>
	private void StopPinkOblooPulsateAnimation(){
		
		if(pinkObloo != null && pinkObloo.activeSelf) {
			iTween.Stop(pinkObloo);
		}
	}

	/// <summary>
	/// Nicks nack pulsate animation.
	/// </summary>
	private void NickNackPulsateAnimation(){

		playBubblesAnimation();
		
		Vector3 newScale = nickNack.transform.localScale;
		
		// 112 %
		newScale.x *= 1.12f;
		newScale.y *= 1.12f;
		
		iTween.ScaleTo(nickNack, iTween.Hash("scale", newScale, "time", 0.35f, "looptype" , iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));
	}
	
	
	/// <summary>
	/// Stops the nick nack pulsate animation.
	/// </summary>
	private void StopNickNackPulsateAnimation(){
		
		iTween.Stop(nickNack);
	}
	
	/// <summary>
	/// Star pulsate animation.	
	/// </summary>
	private void StarPulsateAnimation(){
		
		Vector3 newScale = star.transform.localScale;
		
		// 112 %
		newScale.x *= 1.12f;
		newScale.y *= 1.12f;
		
		iTween.ScaleTo(star, iTween.Hash("scale", newScale, "time", 0.35f, "looptype" , iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject));
	}
	/// <summary>
	/// Stops the star pulsate animation.
	/// </summary>
	private void StopStarPulsateAnimation(){
		
		iTween.Stop(star);
	}
	
	/// <summary>
	/// Switches the background lights off one after another.
	/// </summary>
	private void TurnOFFLights(){
		
		LightFirstOFF();
		Invoke("LightSecondOFF", 0.1f);
		Invoke("LightThirdOFF", 0.2f);
		Invoke("LightFourthOFF", 0.3f);
		Invoke("LightFifthOFF", 0.4f);
		Invoke("LightSixthOFF", 0.5f);
	}
	
	/// <summary>
	/// With kid performing the correct tracing action, the background lights
	/// switch on one after another and then off again.
	/// </summary>
	private void TurnONLights(){

		// Obloo preview taps and finished sub parts both advance this counter. With 3 sub parts,
		// the closing sound flag is sent on the third call overall.
		lightOnOFFCounter ++;
		
		if(lightOnOFFCounter == 1){
		
			TASoundManager.getSoundManager ().effectLights(true,false);
		}else if(lightOnOFFCounter == totalAlphabetParts){
		
			TASoundManager.getSoundManager ().effectLights(false,true);
		}else{
		
			TASoundManager.getSoundManager ().effectLights(false,false);
		}
		
		// The six lights switch on 0.1 s apart, so Lights must hold at least six entries.
		LightFirstON();
		Invoke("LightSecondON", 0.1f);
		Invoke("LightThirdON", 0.2f);
		Invoke("LightFourthON", 0.3f);
		Invoke("LightFifthON", 0.4f);
		Invoke("LightSixthON", 0.5f);
		
		// All lights start switching off at 0.6 s and the last one goes off at 1.1 s.
		Invoke("TurnOFFLights",0.6f);
	}
	
	
	private void LightFirstON(){
		Lights[0].SetActive(true);
	}
	private void LightSecondON(){
		Lights[1].SetActive(true);
	}
	private void LightThirdON(){
		Lights[2].SetActive(true);
	}
	private void LightFourthON(){
		Lights[3].SetActive(true);
	}
	private void LightFifthON(){
		Lights[4].SetActive(true);
	}
	private void LightSixthON(){
		Lights[5].SetActive(true);
	}
	
	
	private void LightFirstOFF(){
		Lights[0].SetActive(false);
	}
	private void LightSecondOFF(){
		Lights[1].SetActive(false);
	}
	private void LightThirdOFF(){
		Lights[2].SetActive(false);
	}
	private void LightFourthOFF(){
		Lights[3].SetActive(false);
	}
	private void LightFifthOFF(){
		Lights[4].SetActive(false);
	}
	private void LightSixthOFF(){
		Lights[5].SetActive(false);
	}
}
