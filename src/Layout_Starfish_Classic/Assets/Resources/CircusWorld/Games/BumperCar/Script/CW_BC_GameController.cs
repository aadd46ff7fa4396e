/*
 * Runs a two-phase letter-sound game. In the first phase, objects ride a conveyor belt and the
 * player drags each one onto the car whose letter matches the first letter of the object's name.
 * Once every car holds an object, the play area slides left and the second phase begins:
 * physics-driven cars carrying one object bump into letter bases and tyres. Level data comes from
 * CW_BC_DataManager, and the controller keeps shared lists of spawned cars, letters, tyres and
 * belt objects that the spawn, drag and reset methods all read and clear. Control runs Start →
 * loadQuestion → createAllObjectsData, then drag end → checkIfPreBumperCompleted →
 * movePlayAreaTowardsLeft → generateNewEnvObjects, and loadNextQuestionData advances rounds. Timed
 * steps are reached through Invoke, StartCoroutine and iTween "oncomplete" method names given as
 * strings, so renaming a method silently breaks its caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller that owns every spawned game object and all timers for one question; the scene
/// is reloaded with Application.LoadLevel for each new question rather than being reset in place.
/// </summary>
public class CW_BC_GameController : MonoBehaviour {

	/// <summary>
	/// The two phases of a question. loadQuestion sets isPreBumperCar and generateNewEnvObjects
	/// switches to isBumperCar; no code here switches back, because a scene reload starts the next
	/// question.
	/// </summary>
	public enum bumperCarMode {
		isPreBumperCar = 0,
		isBumperCar
	}
	/// <summary>
	/// Read by the tap, drag, idle-prompt and timer code to choose phase-specific behaviour.
	/// </summary>
	public bumperCarMode isModeVal;
	public GameObject timerObj;
	public GameObject conveyerBelt;
	public GameObject entrancePoint;
	public GameObject backgroundEnv;
	/// <summary>
	/// Whatever the drag-begin raycast hit, which is not always a draggable object; the tag
	/// "CW_Objects" is checked before use. The spawn and clear code skips an object with the same
	/// name so the one held by the finger survives belt refills.
	/// </summary>
	GameObject selectedObject;
	
	GameObject bumperCar, carTyre;
	/// <summary>
	/// Each entry becomes part of a texture path, "BumperCar_&lt;color&gt;_iPad-hd" inside the
	/// "&lt;color&gt;_Bumper_Car/" folder, so it has to match an asset name.
	/// </summary>
	private string[] bumperCarNames = {"Blue", "Green"};
	
	public GameObject spotLight;
	
	CW_BC_DataManager dataManager;
	/// <summary>
	/// Boundary colliders for the first phase; created in loadQuestion and destroyed once every car
	/// is filled.
	/// </summary>
	private GameObject pb_Boundaries;
	/// <summary>
	/// Letter bases of the current second-phase round, both correct and distractor ones.
	/// showNewLetterObject shuffles this list and toggles which bases are visible.
	/// </summary>
	ArrayList textBaseLetters;
	/// <summary>
	/// Names of the objects to spawn on the belt: up to three correct ones plus one per incorrect
	/// data entry. The names are also passed to GameObject.Find when leftovers are destroyed.
	/// </summary>
	ArrayList currentLevelObjects;
	/// <summary>
	/// Cars of the current phase; drag end measures the drop distance against each of them.
	/// </summary>
	ArrayList bumperCarArray;
	ArrayList tyresArray;
	/// <summary>
	/// Hashtables holding a "letter" and its "possibleObjects". One entry is removed after each
	/// finished second-phase round, and the game ends when only one entry remains.
	/// </summary>
	ArrayList playingObjectsData;
	ArrayList incorrentObjectsData;
	ArrayList correctLettersForBC;
	/// <summary>
	/// Distractor letters fetched from dataManager for each second-phase round.
	/// </summary>
	ArrayList incorrectPowerUps;
	/// <summary>
	/// Pool of free spawn positions. Every car, tyre or letter placement removes the position it
	/// takes, so no two items share a spot.
	/// </summary>
	ArrayList bumperCarRandomPosArray;
	ArrayList preBumperCarPosArray;
	/// <summary>
	/// Queues for the drop-in intro animation. Each iTween completion removes one object and starts
	/// the next one.
	/// </summary>
	ArrayList introAnimObjectsArray;
	ArrayList introAnimTyresArray;
	/// <summary>
	/// One BC_LetterResult per first-phase car letter, holding attempts and correct drops for that
	/// letter.
	/// </summary>
	ArrayList letterResultArray;
	/// <summary>
	/// Letters shown on the first-phase cars, in creation order; createLetterStruct builds
	/// letterResultArray from it.
	/// </summary>
	ArrayList preBumperLettersArray;
	/// <summary>
	/// Correct objects not yet placed on a car. The idle prompt names one of them, and a correct
	/// drop removes that name.
	/// </summary>
	ArrayList correctPreBumperObjects;
	
	string idleObjectName;
	
	/// <summary>
	/// Number of correct letter bases spawned per round, also passed to each car as its collection
	/// target.
	/// </summary>
	public int letterNeedToWinObj;
	public string playingLetter;
	/// <summary>
	/// Index into playingObjectsData chosen for the current round; loadNextQuestionData removes
	/// that entry when the round ends.
	/// </summary>
	public int playingLetterIndex;
	private List<AudioClip> listOfClips;
	private List<GameObject> objectsOnConveyerBelt;

	public List<GameObject> objPosHolders = new List<GameObject>();
	
	
	/// <summary>
	/// Counters for the first phase. The wrong count is reset to 0 by each correct drop, so only
	/// five wrong drops in a row restart the question.
	/// </summary>
	private int preBumperQuestionAttempts;
	private int preBumperWrongAttempts;
	private int preBumperCorrectAttempts;

	/// <summary>
	/// Results of the finished second-phase round, supplied through loadNextQuestionData and
	/// forwarded to dataManager.
	/// </summary>
	int bumperQuestionAttempts;
	int bumperCorrectAttempts;
	int bumperWrongAttempts;
	string selectedObjNameInitial;

	/// <summary>
	/// countOfLettersATime counts bases that dropped in during the intro (capped at 3).
	/// temp_activeLettersCount tracks how many bases are visible, and showNewLetterObject holds it
	/// near 3.
	/// </summary>
	int countOfLettersATime;
	int temp_activeLettersCount;
	/// <summary>
	/// Local copy of the "BC_QuestionCount" PlayerPrefs value. Each use re-reads the stored value
	/// first.
	/// </summary>
	private int questionPlayedCount;
	
	/// <summary>
	/// Flags that decide when checkToEnableClockTimer starts the round timer.
	/// </summary>
	bool introSoundHasPlayed = false;
	bool hasTouchBegan = false;
	
	public ArrayList grillGlowIndex;
	public string lastGrillGlowName = string.Empty;
	
	/// <summary>
	/// Once true, createAnObject, checkIfThereAreAnyObjectsOnConveyorBelt and
	/// deleteObjectFromConveyerBelt return at once. This is needed because objectsOnConveyerBelt is
	/// set to null after the first phase while the spawn coroutine may still be running.
	/// </summary>
	bool hasPreBumperCompleted = false;
	
	/// <summary>
	/// -1 means no drag is in progress; only the finger that started a drag on an object can move
	/// or drop it.
	/// </summary>
	private int dragFingerIndex = -1;
	private Vector3 initialPosOfDragObj = Vector3.zero;
	/// <summary>
	/// Scales design values into world units. For example, 175 * 0.025 = 4.375 and -50 * 0.025 =
	/// -1.25.
	/// </summary>
	private float phyMultiplier = 0.025f;
	/// <summary>
	/// The dragged object is held 1.5 units above the finger so the finger does not cover it.
	/// </summary>
	private float yOffset = 1.5f;
	
	
	/// <summary>
	/// Collections are created here because Start (which calls loadQuestion) runs after every
	/// Awake. A stored question count of 4 or more is reset to 0 in PlayerPrefs; the field keeps
	/// the old value, but every later use re-reads PlayerPrefs.
	/// </summary>
	void Awake(){
		entrancePoint.SetActive(true);
		questionPlayedCount = PlayerPrefs.GetInt("BC_QuestionCount");
		if(questionPlayedCount != 0 && questionPlayedCount > 3){
			PlayerPrefs.SetInt("BC_QuestionCount", 0);
		}
		textBaseLetters = new ArrayList();
		currentLevelObjects = new ArrayList();
		bumperCarArray = new ArrayList();
		tyresArray = new ArrayList();
		playingObjectsData = new ArrayList();
		incorrentObjectsData = new ArrayList();
		correctLettersForBC = new ArrayList();
		incorrectPowerUps =  new ArrayList();
		introAnimObjectsArray =new ArrayList();
		introAnimTyresArray = new ArrayList();
		objectsOnConveyerBelt = new List<GameObject>();
		preBumperLettersArray = new ArrayList();
		letterResultArray =new ArrayList();
		correctPreBumperObjects = new ArrayList();
		grillGlowIndex = new ArrayList();
	}
	
	/// <summary>
	/// Fixed first-phase car slots at x = 4.375, z = -1.25. One car sits at y = 0; two cars sit at
	/// y = 2.5 and -5; any other count, including 0, yields three slots at y = -6.25, -0.625 and
	/// 5.625. loadQuestion never reads past the third slot.
	/// </summary>
	void calculatePreBumperCarPos(int carCount){
		
		preBumperCarPosArray = new ArrayList();
		if(carCount == 1){
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, -0.0f , -50.0f * phyMultiplier));
		}else if(carCount == 2){
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, 100.0f * phyMultiplier, -50.0f  * phyMultiplier));
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, -200.0f * phyMultiplier, -50.0f * phyMultiplier));
		}else{
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, -250.0f * phyMultiplier, -50.0f * phyMultiplier));
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, -25.0f * phyMultiplier, -50.0f * phyMultiplier));
			preBumperCarPosArray.Add(new Vector3(175.0f * phyMultiplier, 225.0f * phyMultiplier, -50.0f * phyMultiplier));
		}
	}
	
	// Use this for initialization
	void Start () {
		// dataManager must exist before loadQuestion, which reads all level data from it.
		dataManager = new CW_BC_DataManager(AGGameIndex.k_CircusWorld_StartingSoundDerby);
		loadQuestion();
	}
	
	/// <summary>
	/// Builds the first phase of a question: it loads level data, creates the cars and their letter
	/// tallies, collects object names, starts spawning on the belt and places the boundaries. Steps
	/// depend on order: cars fill preBumperLettersArray, which createLetterStruct reads.
	/// </summary>
	public void loadQuestion(){
		isModeVal = bumperCarMode.isPreBumperCar;
		if(isModeVal == bumperCarMode.isPreBumperCar){
			Invoke("playPreBumperInstructionalSound", 1.0f);
		}
		// Must run before any fetch call or count field below is read.
		dataManager.fetchLevelData();
		
		// The speed is forced to 100, so the belt animation plays at 100 / 150 ≈ 0.67 of its
		// normal speed.
		dataManager.conveyorSpeed = 100;
		
		conveyerBelt.animation["SliderAnim"].speed =  (dataManager.conveyorSpeed / 150f);
		
		playingObjectsData = dataManager.fetchCorrectPlayingObjects();
		incorrentObjectsData = dataManager.fetchIncorrectPlayingObjects();
		int totalCarInPreBumper = dataManager.totalCarInPreBumper;
		
		calculatePreBumperCarPos(totalCarInPreBumper);
		// Uses at most the first three correct entries, one per car slot, and picks one random
		// object for each entry's letter.
		for(int i = 0; i < playingObjectsData.Count; i++){
			if(i >= 3){
				break;
			}
			Hashtable data = (Hashtable)playingObjectsData[i];
			string playingLetter = (string)data["letter"];
			correctLettersForBC.Add(playingLetter);
			ArrayList objectsRandomArray = (ArrayList)data["possibleObjects"];
			string objectToBePlaced = string.Format((string)objectsRandomArray[Random.Range(0,objectsRandomArray.Count)]);
			correctPreBumperObjects.Add(objectToBePlaced);
			currentLevelObjects.Add(objectToBePlaced);
		}
		
		// Car i shows correctLettersForBC[i], so this needs at least as many correct entries as
		// cars (up to three); the car colour is random.
		for(int i = 0; i < totalCarInPreBumper; i++){
			if(i >= 3){
				break;
			}
			string carColor = selectACarColor();
			string hintTextLetter = (string)correctLettersForBC[i];
			Vector3 carPos = (Vector3)preBumperCarPosArray[i];
			createABumperCarWithText(carColor, hintTextLetter, carPos);
		}
		
		// Has to follow car creation, because the result tallies are built from the letters the
		// cars recorded.
		createLetterStruct();
		
		// One random distractor object per incorrect entry joins the spawn list alongside the
		// correct objects.
		for(int i=0; i < incorrentObjectsData.Count; i++){
			Hashtable incorrectData = (Hashtable)incorrentObjectsData[i];
			ArrayList incorrectObjectsForPlaying = (ArrayList)incorrectData["possibleObjects"];
			string randomObjectNameForPlaying = string.Format((string)incorrectObjectsForPlaying[Random.Range(0,incorrectObjectsForPlaying.Count)]);
			currentLevelObjects.Add(randomObjectNameForPlaying);
		}
		
		if(isModeVal == bumperCarMode.isPreBumperCar){
			// First idle prompt after 12 s. It repeats itself every 16 s until a tap, drag or
			// phase change cancels it.
			Invoke("invokePreBumperIdleSound", 12.0f);
		}
		
		// Started by name; the coroutine shuffles currentLevelObjects and spawns them one at a
		// time.
		StartCoroutine("createAllObjectsData");
		
		
		conveyerBelt.animation.Play("SliderAnim");
		createBoundariesForPreBumper();
	}
	
	/// <summary>
	/// The prefab is placed at the origin. Drag end looks for colliders named "PB_Boundary" in it
	/// to send dropped objects back to the belt.
	/// </summary>
	private void createBoundariesForPreBumper(){
		pb_Boundaries = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"PB_Boundaries")) as GameObject;
		pb_Boundaries.transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Uses the tallies that loadNextQuestionData has just stored, so it must not run before them.
	/// </summary>
	public void calculateResultForBumperCar(){
		dataManager.calculateLevelResult(bumperQuestionAttempts, bumperCorrectAttempts, playingLetter);
	}
	
	/// <summary>
	/// Value type kept boxed in an ArrayList. Changing an entry means copying it, editing the copy,
	/// removing the old entry and adding the copy back.
	/// </summary>
	public struct BC_LetterResult{
		public string repLetter;
		public int qAttempts;
		public int qCorrects;
	}
	
	/// <summary>
	/// Sends each letter's attempts and correct drops to dataManager. isCorrectAttempts is not
	/// changed after its initialization, so the method returns false.
	/// </summary>
	public bool calculateResultForPreBumperCar(){
		bool isCorrectAttempts = false;
		
		for(int i = 0; i < letterResultArray.Count; i++){
			BC_LetterResult data = (BC_LetterResult)letterResultArray[i];
            string currentLetter = data.repLetter;
            int qCorrects = data.qCorrects;
            int qAttempts = data.qAttempts;
			
			
			dataManager.calculateResultForPreBumper(qAttempts, qCorrects, currentLetter);
		}
		
		return isCorrectAttempts;
	}
	
	/// <summary>
	/// Counts the question as played in PlayerPrefs. For example, with a frequency of 3 and a
	/// stored count of 2, the count becomes 3, so play moves on through AGGameState and the count
	/// is reset to 0. Otherwise the scene reloads and the level number is left unchanged.
	/// </summary>
	public void restartQuestion(){
		questionPlayedCount = PlayerPrefs.GetInt("BC_QuestionCount");
		questionPlayedCount++;
		PlayerPrefs.SetInt("BC_QuestionCount", questionPlayedCount);
		
		int frequencyVal = AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID);
		if(questionPlayedCount == frequencyVal){
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_StartingSoundDerby);
			questionPlayedCount = 0;
			PlayerPrefs.SetInt("BC_QuestionCount", questionPlayedCount);
		}else{
			Application.LoadLevel("CW_BumperCar");
		}
		
	}
	
	/// <summary>
	/// Clears the persisted question count without loading anything.
	/// </summary>
	public void resetQuestionCount(){
		questionPlayedCount = 0;
		PlayerPrefs.SetInt("BC_QuestionCount", questionPlayedCount);
	}
	
	/// <summary>
	/// Same played-count check as restartQuestion, but when play stays in this game the level
	/// advances. With allLevelsCount = 5, level 4 goes to 5 and level 5 wraps to 0. The level is
	/// stored under "BC_CurrentLevel" before the scene reloads.
	/// </summary>
	public void loadNextLevelData(){
		
		// grillGlowIndex ends up as a new, empty list.
		if(grillGlowIndex.Count > 0){
			for(int i = 0; i < grillGlowIndex.Count; i++){
				grillGlowIndex.RemoveAt(i);
			}
			grillGlowIndex = null;
			grillGlowIndex = new ArrayList();
		}
		questionPlayedCount = PlayerPrefs.GetInt("BC_QuestionCount");
		questionPlayedCount++;
		PlayerPrefs.SetInt("BC_QuestionCount", questionPlayedCount);
		
		int frequencyVal = AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID);
		if(questionPlayedCount == frequencyVal){
			AGGameState.loadNextGameInLoop(AGGameIndex.k_CircusWorld_StartingSoundDerby);
			questionPlayedCount = 0;
			PlayerPrefs.SetInt("BC_QuestionCount", questionPlayedCount);
		}else{
			
			if(dataManager.currentLevel >= dataManager.allLevelsCount){
				dataManager.currentLevel = 0;
			}else{
				dataManager.currentLevel++;
			}
			PlayerPrefs.SetInt("BC_CurrentLevel", dataManager.currentLevel);
			Application.LoadLevel("CW_BumperCar");
		}
	}
	
	/// <summary>
	/// The 2 s wait lets the finale sound and star animation play before the scene changes.
	/// </summary>
	IEnumerator loadNextLevelWithDelay(){
		yield return new WaitForSeconds(2.0f);
		loadNextLevelData();
	}
	
	/// <summary>
	/// Called at the end of a second-phase round with its tallies, which are stored and reported
	/// first. With three letter entries, the first two calls remove the finished entry and build a
	/// fresh round; the third call, with one entry left, plays the finale and advances the level.
	/// </summary>
	public void loadNextQuestionData(int questionAttempts, int correctAttempts, int wrongAttempts, string quesLetter){
		bumperCorrectAttempts = correctAttempts;
		bumperWrongAttempts = wrongAttempts;
		bumperQuestionAttempts = questionAttempts;
		playingLetter = quesLetter;
		calculateResultForBumperCar();
		
		if(playingObjectsData.Count > 1){
			playingObjectsData.RemoveAt(playingLetterIndex);
			resetLevelObjects();
			generateBumperCarWithObjects();
		}else{
			AGGameState.AnimateStarPhysicsCameraFromPosition(new Vector3(0,0,-50));
			playBumperFinaleSound();
			StartCoroutine("loadNextLevelWithDelay");
		}
	}
	
	private void setupAllEnvironment(){
		enableConveyerBeltAndDisablePatch();
	}
	
	/// <summary>
	/// Clears the previous round before generateBumperCarWithObjects builds the next one. Cars,
	/// letter bases and tyres are destroyed, the intro counters return to 0, and textBaseLetters
	/// and the intro queues get new lists.
	/// </summary>
	private void resetLevelObjects(){
		hasPreBumperCompleted = false;
		countOfLettersATime = 0;
		temp_activeLettersCount = 0;
		introAnimObjectsArray = new ArrayList();
		introAnimTyresArray = new ArrayList();
		
		currentLevelObjects.Clear();
		
		if(correctPreBumperObjects.Count > 0){
			correctPreBumperObjects.Clear();
		}
		
		if(preBumperLettersArray.Count > 0){
			preBumperLettersArray.Clear();
			preBumperLettersArray = null;
			preBumperLettersArray = new ArrayList();
		}
		for(int i=0; i < bumperCarArray.Count; i++){
			GameObject tempCar = (GameObject)bumperCarArray[i];
			Destroy(tempCar);
		}
		for(int i= 0; i < textBaseLetters.Count; i++){
			GameObject tempLet = (GameObject)textBaseLetters[i];
			Destroy(tempLet);
		}
		textBaseLetters = new ArrayList();
		
		for(int i=0; i < tyresArray.Count; i++){
			GameObject tempTyre = (GameObject)tyresArray[i];
			Destroy(tempTyre);
		}
		
		if(letterResultArray.Count > 0){
			for(int i = 0; i < letterResultArray.Count; i++){
				letterResultArray.Remove(i);
			}
			letterResultArray = null;
			letterResultArray = new ArrayList();
		}
	}
	
	/// <summary>
	/// Slides the background to x = -6.4875 and the belt to x = -13.625 over 1 s each. The
	/// background tween's completion calls generateNewEnvObjects, which starts the second phase.
	/// First-phase cars are children of the background, so they move with it.
	/// </summary>
	private void movePlayAreaTowardsLeft(){
		
		entrancePoint.SetActive(false);
		
		iTween.MoveTo(backgroundEnv, iTween.Hash("position", new Vector3(-259.5f * phyMultiplier, 0, 0), "time", 1.0f, "onComplete", "generateNewEnvObjects", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
		conveyerBelt.animation.Stop("SliderAnim");
		iTween.MoveTo(conveyerBelt, iTween.Hash("position", new Vector3(-545f * phyMultiplier, conveyerBelt.transform.position.y, 0), "time", 1.0f, "onComplete", "enablePatchAndDisableConveyerBelt", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Starts the round timer with the per-car time limit from the level data.
	/// </summary>
	private void switchOnTheTimerClock(){
		CW_BC_Timer timerAttributes  = timerObj.GetComponent<CW_BC_Timer>();
		timerAttributes.enabled = true;
		timerAttributes.getTheTimePerCar(dataManager.timeLimitPerCar);
	}
	
	/// <summary>
	/// The mode must change before any further tap or drag, so they stop scheduling first-phase
	/// idle prompts; the prompt already pending is cancelled too.
	/// </summary>
	private void generateNewEnvObjects(){
		isModeVal = bumperCarMode.isBumperCar;
		CancelInvoke("invokePreBumperIdleSound");
		destroyPreBumperCarsAndObjects();
		generateBumperCarWithObjects();
	}
	
	/// <summary>
	/// Shows the belt and hides the "Patch_L" child of the background;
	/// enablePatchAndDisableConveyerBelt does the reverse once the belt has slid away.
	/// </summary>
	void enableConveyerBeltAndDisablePatch(){
		backgroundEnv.transform.FindChild("Patch_L").gameObject.SetActive(false);
		conveyerBelt.SetActive(true);
	}
	
	void enablePatchAndDisableConveyerBelt(){
		conveyerBelt.SetActive(false);
		backgroundEnv.transform.FindChild("Patch_L").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Called after every drop. It restarts the question after five wrong drops in a row, or ends
	/// the first phase once every car reports an object placed on it.
	/// </summary>
	void checkIfPreBumperCompleted(){
		if(preBumperWrongAttempts == 5){
			restartQuestion();
			return;
		}
		bool isCompleted = true;
		
		// A single car without an object keeps the phase running.
		for(int i = 0; i < bumperCarArray.Count; i++){
			GameObject carRef = (GameObject)bumperCarArray[i];
			CW_BC_CarController carController = carRef.GetComponent<CW_BC_CarController>();
			if(!carController.isObjectPlacedOnCar){
				isCompleted = false;
				break;
			}
		}
		
		if(isCompleted){
			if(hasPreBumperCompleted == false){
				hasPreBumperCompleted = true;
			}
			CancelInvoke("createAllObjectsData");
			CancelInvoke("invokePreBumperIdleSound");
			playPreBumperFinaleSFX();
			Destroy(pb_Boundaries);
			// Walks backwards so that RemoveAt does not shift entries that have not been visited
			// yet.
			for(int i = objectsOnConveyerBelt.Count - 1; i >= 0; i--){
				iTween.Stop(objectsOnConveyerBelt[i]);
				Destroy(objectsOnConveyerBelt[i]);
				objectsOnConveyerBelt.RemoveAt(i);
			}
			// Later belt methods depend on hasPreBumperCompleted, set above, to return before
			// touching this null list.
			objectsOnConveyerBelt = null;
			
			// Objects are also found by name so that any copy no longer in the belt list, such as
			// one tweening back, is removed too.
			if(currentLevelObjects.Count > 0){
				for(int i = 0; i < currentLevelObjects.Count; i++){
					string objName = (string)currentLevelObjects[i];
					GameObject objToDestroy = GameObject.Find(objName);
					if(objToDestroy != null)
						Destroy(objToDestroy);
				}
			}
			// Waits 0.5 s, letting the win sound start before the play area slides.
			Invoke("movePlayAreaTowardsLeft", 0.5f);
		}
		
	}
	
	/// <summary>
	/// Draws random items without replacement and empties the input list, so every caller assigns
	/// the result back to the field. Example: [A, B, C] with draws 1, 1, 0 gives [B, C, A].
	/// </summary>
	ArrayList ShuffleList(ArrayList _list){
		ArrayList newList = new ArrayList();
		while(_list.Count > 0){
			int index = Random.Range(0, _list.Count);
			newList.Add(_list[index]);
			_list.RemoveAt(index);
		}
		return newList;
	}
	
	/// <summary>
	/// Spawns every object name once, in shuffled order, one every 1.5 s at the speed of 100 set on
	/// the next line. Any call that empties the belt starts a new pass.
	/// </summary>
	IEnumerator createAllObjectsData(){
		
		float spawnTime = 0.0f;
		currentLevelObjects = ShuffleList(currentLevelObjects);
		
		dataManager.conveyorSpeed = 100;
		if(dataManager.conveyorSpeed == 100){
			spawnTime = 1.5f;
		}else{
			spawnTime = 1.0f;
		}
		
		for(int i=0; i < currentLevelObjects.Count; i++){
			string objectName = (string)currentLevelObjects[i];
			
			// A name already held by the finger is skipped without waiting, so the next object
			// spawns at once.
			if(selectedObject != null &&selectedObject.tag == "CW_Objects" && objectName == selectedObject.name){
				Debug.Log(objectName + " is already in use");
			}else{
				GameObject newObj = createAnObject(objectName);
				if(newObj != null){
					// Moves the object in local space down to y = -12 at a linear speed of 3,
					// which carries it along the belt.
					iTween.MoveTo(newObj, iTween.Hash("islocal", true, "position", new Vector3(newObj.transform.position.x, -12f,newObj.transform.position.z), "speed", 3f, "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(spawnTime);
			}
		}
		
	}
	
	/// <summary>
	/// turnSpotLightOn shows the spot light, and this turns it off 0.5 s later.
	/// </summary>
	void turnSpotLightOff(){
		spotLight.renderer.enabled = false;
		CancelInvoke("turnSpotLightOff");
	}
	
	void turnSpotLightOn(){
		spotLight.renderer.enabled = true;
		Invoke("turnSpotLightOff", 0.5f);
	}
	
	/// <summary>
	/// Spawns one belt object at the entrance point, z = -0.5. Its name is the object word; drag
	/// end compares its first character with the car letter, and the sound methods build clip names
	/// from it. The "CW_Objects" tag marks it as draggable.
	/// </summary>
	private GameObject createAnObject(string nameOfObject){
		
		if(hasPreBumperCompleted){
			return null;
		}
		
		string spriteName = "BumperCars_"+nameOfObject+"_iPad-hd";
		
		GameObject _object = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"Objects"), new Vector3(entrancePoint.transform.localPosition.x, entrancePoint.transform.localPosition.y, -0.5f), Quaternion.identity) as GameObject;
		_object.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.9f, 1.25f);
		_object.name = nameOfObject;
		_object.tag = "CW_Objects";
		_object.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.objectsPath+spriteName) as Texture2D;
		objectsOnConveyerBelt.Add(_object);
		return _object;
	}
	
	/// <summary>
	/// Destroys every belt object except the one held by the finger, then restarts the belt and a
	/// new spawn pass. Trace [X, D, Y] with D held: X is destroyed → [D, Y]; D is not last, so it
	/// moves to the end → [Y, D]; Y is destroyed → [D]; D is now last and the loop stops.
	/// </summary>
	public void checkIfThereAreAnyObjectsOnConveyorBelt(){
		
		if(hasPreBumperCompleted){
			return;
		}
		
		while(objectsOnConveyerBelt.Count > 0){
			GameObject tempGo = objectsOnConveyerBelt[0];
			
			if(selectedObject != null && selectedObject.tag == "CW_Objects"){
				if(tempGo.name == selectedObject.name){
					Debug.Log("Dont delete this object:"+tempGo.name);
					if(objectsOnConveyerBelt.IndexOf(tempGo) == objectsOnConveyerBelt.Count-1){
						break;
					}
					objectsOnConveyerBelt.RemoveAt(0);
					objectsOnConveyerBelt.Add(tempGo);
				}else{
					objectsOnConveyerBelt.Remove(tempGo);
					Destroy(tempGo);
				}
			}else{
				objectsOnConveyerBelt.Remove(tempGo);
				Destroy(tempGo);
			}
		}
		
		conveyerBelt.animation.Stop("SliderAnim");
		// The belt returns to the origin so the new pass starts from the belt's starting position.
		conveyerBelt.transform.position = Vector3.zero;
		StartCoroutine("createAllObjectsData");
		
		conveyerBelt.animation.Play("SliderAnim");
	}
	
	/// <summary>
	/// Removes and destroys one belt object. The belt is refilled when it is empty, or when the
	/// only object left is the one being dragged.
	/// </summary>
	public void deleteObjectFromConveyerBelt(GameObject objOnBelt){
		
		if(hasPreBumperCompleted){
			return;
		}
		
		objectsOnConveyerBelt.Remove(objOnBelt);
		Destroy(objOnBelt);
		
		if(objectsOnConveyerBelt.Count == 0){
			Debug.Log("Add  all objects again");
			selectedObject = null;
			conveyerBelt.animation.Stop("SliderAnim");
			conveyerBelt.transform.position = Vector3.zero;
			StartCoroutine("createAllObjectsData");
			conveyerBelt.animation.Play("SliderAnim");
		}else if(selectedObject != null && objectsOnConveyerBelt.Count == 1 && selectedObject.name == ((GameObject)objectsOnConveyerBelt[0]).name){
			Debug.Log("Add objects when there is one selectedObj");
			conveyerBelt.animation.Stop("SliderAnim");
			conveyerBelt.transform.position = Vector3.zero;
			StartCoroutine("createAllObjectsData");
			conveyerBelt.animation.Play("SliderAnim");
		}
	}
	
	/// <summary>
	/// Adds one attempt to the first entry whose letter matches. The updated entry moves to the end
	/// of the list, and an unknown letter changes nothing.
	/// </summary>
	void setLetterResultAttempts(string textOnCar){
		for(int i = 0; i < letterResultArray.Count; i++){
			BC_LetterResult data = (BC_LetterResult)letterResultArray[i];
            string currentLetter = data.repLetter;
			
			if(currentLetter.Equals(textOnCar)){
				data.qAttempts = data.qAttempts + 1;
				letterResultArray.RemoveAt(i);
				letterResultArray.Add(data);
				break;
			}
		}
	}
	
	/// <summary>
	/// Same copy, remove and re-add pattern as setLetterResultAttempts, but for correct drops.
	/// </summary>
	void setLetterResultCorrectAttempts(string textOnCar){
		for(int i = 0; i < letterResultArray.Count; i++){
			BC_LetterResult data = (BC_LetterResult)letterResultArray[i];
			string currentLetter = data.repLetter;
			
			if(currentLetter.Equals(textOnCar)){
				 data.qCorrects = data.qCorrects + 1;
				 letterResultArray.RemoveAt(i);
				 letterResultArray.Add(data);
				 break;
			}
		}
	}
	
	/// <summary>
	/// One tally per first-phase car, both counts starting at 0. Only the first character of each
	/// letter is kept, so the entries match the one-character text compared at drop time.
	/// </summary>
	void createLetterStruct(){
		letterResultArray =new ArrayList();
		for(int i = 0; i < preBumperLettersArray.Count; i++){
			BC_LetterResult aStruct;
			aStruct = new BC_LetterResult();
			string letter = (string)preBumperLettersArray[i];
			
			aStruct.repLetter = letter[0].ToString();
			aStruct.qAttempts = 0;
			aStruct.qCorrects = 0;
			
			letterResultArray.Add(aStruct);
		}
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so the result is index 0 or 1 with
	/// equal chance.
	/// </summary>
	string selectACarColor(){
		int carIndex = Random.Range(0, bumperCarNames.Length);
		return bumperCarNames[carIndex];
	}
	
	/// <summary>
	/// First-phase car: it is parented to the background so it slides away with it, its physics is
	/// set off through changePhysicsOnCar(false, …), and its letter is recorded for the result
	/// tallies.
	/// </summary>
	void createABumperCarWithText(string carColor, string alphabet, Vector3 carPos){
		
		GameObject carRef = null;
		
		string spriteName = "BumperCar_"+carColor+"_iPad-hd";
		
		carRef = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"BumperCar"), carPos, Quaternion.identity) as GameObject;
		
		
		carRef.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath+carColor+"_Bumper_Car/"+spriteName) as Texture2D;
		carRef.transform.parent = backgroundEnv.transform;
		preBumperLettersArray.Add(alphabet);
		bumperCarArray.Add(carRef);
		
		CW_BC_CarController carController = carRef.GetComponent<CW_BC_CarController>();
		carController.changePhysicsOnCar(false, 10.0f, 10.0f, null);
		carController.changeTextureOfCar(carColor);
		carController.setTextOfAlphabet(alphabet);
		carController.basicLightColors();
	}
	
	/// <summary>
	/// Second-phase car: it is not parented, its physics is on with the "Bouncy" material, it
	/// already carries the object, and it is given the number of correct letters it must collect.
	/// </summary>
	void createABumperCarWithObject(string carColor, string letter, string objectName, Vector3 carPos, int letterNeededToWin){
		
		GameObject carRef = null;
		
		string spriteName = "BumperCar_"+carColor+"_iPad-hd";
		
		carRef = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"BumperCar"), carPos, Quaternion.identity) as GameObject;
		carRef.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath+carColor+"_Bumper_Car/"+spriteName) as Texture2D;
		
		
		bumperCarArray.Add(carRef);
		
		
		
		CW_BC_CarController carController = carRef.GetComponent<CW_BC_CarController>();
		carController.changeTextureOfCar(carColor);
		
		carController.disableAlphabet(false);
		carController.disableCarCover(false);
		carController.placeObjectOnCar(objectName);
		carController.basicLightColors();
		carController.changePhysicsOnCar(true, 1f, 0.5f, LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.physicsMatPath+"Bouncy") as PhysicMaterial);
		carController.alphabetText = letter;
		carController.isObjectPlacedOnCar = true;
		carController.enableThoughtBubble();
		carController.totalCorrectItemsToCollect = letterNeededToWin;
	}
	
	/// <summary>
	/// Called when the second phase starts; removes first-phase cars and any belt objects still
	/// found by name.
	/// </summary>
	private void destroyPreBumperCarsAndObjects(){
		if(bumperCarArray.Count > 0){
			for(int i = 0; i < bumperCarArray.Count; i++){
				Destroy((GameObject)bumperCarArray[i]);
			}
		}
		
		if(correctPreBumperObjects.Count > 0){
			correctPreBumperObjects.Clear();
		}
		
		if(currentLevelObjects.Count > 0){
			for(int i = 0; i < currentLevelObjects.Count; i++){
				string objName = (string)currentLevelObjects[i];
				GameObject objToDestroy = GameObject.Find(objName);
				if(objToDestroy != null)
					Destroy(objToDestroy);
			}
		}
	}
	
	/// <summary>
	/// Returns a position to the free pool. pickRandomPos must have created the pool first.
	/// </summary>
	public void addFreePositionInArray(Vector3 pos){
		bumperCarRandomPosArray.Add(pos);
	}
	
	/// <summary>
	/// Refills the pool with 15 fixed positions at z = -1.25 for each round. One position goes to
	/// the cars and one to each tyre and letter base, so those together must not exceed 15.
	/// </summary>
	public void pickRandomPos() {

		bumperCarRandomPosArray = new ArrayList();
		bumperCarRandomPosArray.Add(new Vector3(8.5f, -5.65f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(8f, -3f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(5, 4.5f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-6.5f, -5.0f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-2.5f, 4.5f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(4.5f, 0, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(5.5f, -7.0f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-7.5f, 1.5f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-4.0f, -1.8f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-0.7f, -6.0f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(8.5f, 1.7f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-3.3f, -3.0f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-7.5f, 5.0f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(1.45f, 6.4f, -1.25f));
		bumperCarRandomPosArray.Add(new Vector3(-10.0f, -3.1f, -1.25f));
	}
	
	/// <summary>
	/// Places a letter base at a random free position. Its collider stays off until the base is
	/// shown. The base's name is the letter, which the tap handler plays, and the visible text is
	/// lower case. The base is queued for the drop-in intro.
	/// </summary>
	GameObject createALetter(string alphabetText, bool setActiveStatus){
		GameObject textBase = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"Text_Base"), Vector3.zero, Quaternion.identity) as GameObject;
		
		Vector3 randomPos = (Vector3)bumperCarRandomPosArray[Random.Range(0,bumperCarRandomPosArray.Count)];
		bumperCarRandomPosArray.Remove(randomPos);
		
		textBase.transform.position = randomPos;
		textBase.collider.enabled = false;
		textBase.name = alphabetText;
		textBase.transform.FindChild("Alphabet").gameObject.GetComponent<TextMesh>().text = alphabetText.ToLower();
		textBase.SetActive(setActiveStatus);
		textBaseLetterSFX();
		introAnimObjectsArray.Add(textBase);
		return textBase;
	}
	
	/// <summary>
	/// Places a tyre at a random free position, queues it for the drop-in intro, and records it in
	/// tyresArray so resetLevelObjects can destroy it.
	/// </summary>
	void createATyre(bool setActiveStatus){
		GameObject tyre = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.prefabsPath+"Car_Tyre"), Vector3.zero, Quaternion.identity) as GameObject;
		
		Vector3 randomPos = (Vector3)bumperCarRandomPosArray[Random.Range(0,bumperCarRandomPosArray.Count)];
		bumperCarRandomPosArray.Remove(randomPos);
		
		tyre.transform.position = randomPos;
		tyre.SetActive(setActiveStatus);
		introAnimTyresArray.Add(tyre);
		
		tyresArray.Add(tyre);
	}
	
	/// <summary>
	/// Creates count bases that all show the round's letter.
	/// </summary>
	public void createCorrectLetters(int count, bool activeStatus){
		for(int i = 0; i < count; i++){
			GameObject objRef = createALetter(playingLetter, activeStatus);
			textBaseLetters.Add(objRef);
		}
	}
	
	/// <summary>
	/// Takes the first count entries of incorrectPowerUps, so count must not exceed that list's
	/// size.
	/// </summary>
	void createIncorrectLetters(int count, bool activeStatus){
		for(int i = 0; i < count; i++){
			string realtedLetter = (string)incorrectPowerUps[i];
			GameObject objRef = createALetter(realtedLetter, activeStatus);
			textBaseLetters.Add(objRef);
		}
	}
	
	/// <summary>
	/// Builds one second-phase round. It picks a random remaining letter and one object for it,
	/// places the cars at the first pool position, then the tyres, correct bases and distractor
	/// bases, all inactive. It then plays the instructions and starts both drop-in chains, and
	/// after 0.75 s starts the show and hide cycle of the bases.
	/// </summary>
	private void generateBumperCarWithObjects(){
		if(playingObjectsData.Count > 0){
			playingLetterIndex = Random.Range(0, playingObjectsData.Count);
		}
		pickRandomPos();
		Hashtable data = (Hashtable) playingObjectsData[playingLetterIndex];
		
		
		playingLetter = (string)data["letter"];
		dataManager.currentPlayedLetter = playingLetter;
		
		ArrayList objectsRandomArray = (ArrayList)data["possibleObjects"];
		
		string objectToBePlaced = (string)objectsRandomArray[Random.Range(0,objectsRandomArray.Count)];
		
		int tireCount = dataManager.tires;
		int letterCount = dataManager.powerUpLettersATime;
		letterNeedToWinObj = dataManager.letterNeededToWinObj;
		int bumperCount = dataManager.carATimeInBumper;
		incorrectPowerUps = dataManager.fetchIncorrectPowerUpLetters();
		
		Vector3 pos = (Vector3)bumperCarRandomPosArray[0];
		bumperCarRandomPosArray.Remove(pos);
		for(int i=0;i < bumperCount; i++){
			createABumperCarWithObject(selectACarColor(), playingLetter, objectToBePlaced, pos, letterNeedToWinObj);
		}
		
		for(int i = 0; i < tireCount; i++){
			createATyre(false);
		}
		createCorrectLetters(letterNeedToWinObj, false);
		createIncorrectLetters(incorrectPowerUps.Count, false);
		// The first letter of the object word chooses the phoneme clip; the instructional sound
		// also schedules the timer start.
		playBumperInstructionalSound(objectToBePlaced, letterNeedToWinObj, objectToBePlaced[0].ToString());
		playIntroAnimationTextObjectsSpawning();
		playIntroAnimationTyreObjectsSpawning();
		
		Invoke("showNewLetterObject", 0.75f);
	}
	
	/// <summary>
	/// The counter runs 0 → 1 → 2, so the two textures are applied twice, 0.5 s apart.
	/// </summary>
	IEnumerator animateTextBaseTextures(GameObject textBase){
		GameObject glow = textBase.transform.FindChild("Ring_GlowLight").gameObject;
		int i = 0;
		while(i < 2){
			textBase.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath+"Glows/BumperCar_TextBase-hd") as Texture2D;
			glow.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath+"Glows/BumperCar_TextGlow-hd") as Texture2D;
			i = (i + 1)/2;
			i++;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Called when a base is collected. With more than three bases left, the cycle continues with a
	/// new base; at three or fewer, the cycle stops and every remaining base stays shown with its
	/// collider on.
	/// </summary>
	public void removeObjectFromTextBaseArray(Object textObj){
		if(textBaseLetters.Count > 0){
			
			textBaseLetters.Remove(textObj);
			temp_activeLettersCount--;
			if(textBaseLetters.Count <= 3){
				CancelInvoke("showNewLetterObject");
				showAllLetterObject();
			}else{
				showNewLetterObject();
			}
		}
	}
	
	/// <summary>
	/// Shows each remaining base and turns on its collider.
	/// </summary>
	void showAllLetterObject(){
		for(int i = 0; i < textBaseLetters.Count; i++){
			GameObject textRef = (GameObject)textBaseLetters[i];
			if(textRef != null && textRef.activeSelf == false){
				textRef.SetActive(true);
			}
			CW_BC_TextBaseController textController = textRef.GetComponent<CW_BC_TextBaseController>();
			textController.enableOrDisableMyCollider(true);
		}
	}
	
	/// <summary>
	/// Reschedules itself every 1 s. While fewer than three bases are visible, it shows one hidden
	/// base, trying random indices up to Count times. Otherwise it hides the first base of the
	/// freshly shuffled list. Each call therefore adds or removes at most one visible base.
	/// </summary>
	void showNewLetterObject(){
		textBaseLetters = ShuffleList(textBaseLetters);
		GameObject textRef = null;
		GameObject firstTextRef = null;
		int rIndex = Random.Range(0, textBaseLetters.Count);
		int tries = 0;
		firstTextRef = (GameObject)textBaseLetters[0];
		if(temp_activeLettersCount < 3){
			textRef = (GameObject)textBaseLetters[rIndex];
			while(textRef.activeSelf && textRef != null && tries++ < textBaseLetters.Count){
				rIndex = Random.Range(0, textBaseLetters.Count);
				textRef = (GameObject)textBaseLetters[rIndex];
			}
			
			if(textRef.activeSelf == false){
				textRef.SetActive(true);
				CW_BC_TextBaseController textController = textRef.GetComponent<CW_BC_TextBaseController>();
				textController.enableOrDisableMyCollider(true);
				textRef.collider.enabled = true;
				temp_activeLettersCount++;
			}
		}else{
			if(firstTextRef.activeSelf){
				firstTextRef.SetActive(false);
				CW_BC_TextBaseController textController = firstTextRef.GetComponent<CW_BC_TextBaseController>();
				textController.enableOrDisableMyCollider(false);
				temp_activeLettersCount--;
			}
		}
		// Cancelling before Invoke keeps a single pending call even when
		// removeObjectFromTextBaseArray also calls this method.
		CancelInvoke("showNewLetterObject");
		Invoke("showNewLetterObject", 1.0f);
	}
	
	/// <summary>
	/// iTween completion for a base's drop-in. The base gets its collider and is handed to physics,
	/// then the next queued base starts, so bases arrive one after another.
	/// </summary>
	private void disableIsKinematic_Text(Object sObj){
		GameObject newObj = (GameObject)sObj;
		
		CW_BC_TextBaseController textController = newObj.GetComponent<CW_BC_TextBaseController>();
		textController.enableOrDisableMyCollider(true);
		
		newObj.rigidbody.isKinematic = false;
		introAnimObjectsArray.Remove(sObj);
		playIntroAnimationTextObjectsSpawning();
	}
	
	/// <summary>
	/// Drops a random queued base 1 unit down over 0.5 s while it stays kinematic. Only three bases
	/// drop in this way; once the cap is reached the chain ends and the rest wait for
	/// showNewLetterObject.
	/// </summary>
	public void playIntroAnimationTextObjectsSpawning(){
		if(introAnimObjectsArray.Count <= 0){
			return;
		}
		
		introAnimObjectsArray = ShuffleList(introAnimObjectsArray);
		
		GameObject objRef = (GameObject)introAnimObjectsArray[Random.Range(0,introAnimObjectsArray.Count)];
		if(objRef != null && countOfLettersATime < 3){
			objRef.rigidbody.isKinematic = true;
			objRef.SetActive(true);
			countOfLettersATime++;
			temp_activeLettersCount++;
			
			Vector3 newPos = new Vector3(objRef.transform.localPosition.x, objRef.transform.localPosition.y - 1, objRef.transform.localPosition.z);
			iTween.MoveTo(objRef, 
				iTween.Hash("position", newPos,
					"time", 0.5f,
						"islocal", true,
						"oncomplete", "disableIsKinematic_Text", 
						"oncompletetarget", gameObject,
						"oncompleteparams", objRef,
						"easetype", iTween.EaseType.easeOutElastic));
		}
	}
	
	/// <summary>
	/// iTween completion for a tyre's drop-in: the tyre is handed to physics and the next queued
	/// tyre starts.
	/// </summary>
	private void disableIsKinematic_Tyre(Object sObj){
		GameObject newObj = (GameObject)sObj;
		newObj.rigidbody.isKinematic = false;
		introAnimTyresArray.Remove(sObj);
		playIntroAnimationTyreObjectsSpawning();
	}
	
	/// <summary>
	/// Tyres drop in queue order, 0.1 s each and without a cap, so every tyre appears in turn.
	/// </summary>
	public void playIntroAnimationTyreObjectsSpawning(){
		if(introAnimTyresArray.Count <= 0){
			return;
		}
		
		GameObject objRef = (GameObject)introAnimTyresArray[0];
		if(objRef != null){
			objRef.rigidbody.isKinematic = true;
			objRef.SetActive(true);
			Vector3 newPos = new Vector3(objRef.transform.localPosition.x, objRef.transform.localPosition.y - 1, objRef.transform.localPosition.z);
			iTween.MoveTo(objRef, 
				iTween.Hash("position", newPos,
					"time", 0.1f,
						"islocal", true,
						"oncomplete", "disableIsKinematic_Tyre", 
						"oncompletetarget", gameObject,
						"oncompleteparams", objRef,
						"easetype", iTween.EaseType.easeOutElastic));
		}
	}
	
	//playing Sounds
	void textBaseLetterSFX(){
		// Plays one of five intro effects at random each time a letter base is created.
		string[] bEffects = { 
									 "BumperCar_SFX_Intro_A_00",
									 "BumperCar_SFX_Intro_A_01",
									 "BumperCar_SFX_Intro_A_02",
									 "BumperCar_SFX_Intro_A_03",
									 "BumperCar_SFX_Intro_A_04"
							 };
		
		int rIndex = Random.Range(0, bEffects.Length);
		AudioClip pickUpSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+bEffects[rIndex]);
		CW_SoundManager.playSFX(pickUpSfx);
	}
	void tyreIntroSFX(){
		string[] bEffects = { 
									 "BumperCar_SFX_Intro_B_00",
									 "BumperCar_SFX_Intro_B_01",
									 "BumperCar_SFX_Intro_B_02",
									 "BumperCar_SFX_Intro_B_03",
									 "BumperCar_SFX_Intro_B_04"
							 };
		
		int rIndex = Random.Range(0, bEffects.Length);
		AudioClip pickUpSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+bEffects[rIndex]);
		CW_SoundManager.playSFX(pickUpSfx);
	}
	
	void bubbleSFX(){
		AudioClip pickUpSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"BumperCar_SFX_letter_bubble");
		CW_SoundManager.playSFX(pickUpSfx);
	}
	
	void carTapSFX(){
		AudioClip carTapSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"BumperCar_SFX_CarTap");
		CW_SoundManager.playSFX(carTapSound);
	}
	
	/// <summary>
	/// Plays the phoneme clip "sound_&lt;first char&gt;" and then the spoken word;
	/// playObjectNameWithSound plays the word first and then "letter_&lt;first char&gt;".
	/// </summary>
	void playObjectNameWithSoundOnCarTap(string objName){
		string VOName = "BumperCar_"+objName+"Voice";
		AudioClip pickupVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
		AudioClip pickUpSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"sound_"+objName[0]);
		listOfClips = new List<AudioClip>();
		listOfClips.Add(pickUpSfx);
		listOfClips.Add(pickupVO);
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void playObjectNameWithSound(string objName){
		string VOName = "BumperCar_"+objName+"Voice";
		AudioClip pickupVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
		AudioClip pickUpSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"letter_"+objName[0]);
		listOfClips = new List<AudioClip>();
		listOfClips.Add(pickupVO);
		listOfClips.Add(pickUpSfx);
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void playCharacterName(string objName){
		string VOName = "BumperCar_"+objName+"Voice";
		AudioClip pickupVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
		listOfClips = new List<AudioClip>();
		listOfClips.Add(pickupVO);
		CW_SoundManager.playAudioList(listOfClips);
	}
	void playCorrectLetterSound(string letter){
		string alphaName = "letter_"+letter;
		AudioClip alphabetSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+alphaName);
		
		listOfClips = new List<AudioClip>();
		listOfClips.Add(alphabetSound);
		CW_SoundManager.playAudioList(listOfClips);
	}
	void playPreBumperFinaleSFX(){
		AudioClip sfxRef = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"alien_win_1");
		CW_SoundManager.playSFX(sfxRef);
	}
	
	/// <summary>
	/// Names a random correct object that has not been placed yet, then plays the idle prompt with
	/// it.
	/// </summary>
	void invokePreBumperIdleSound(){
		int randIndex = Random.Range(0, correctPreBumperObjects.Count);
		idleObjectName = (string)correctPreBumperObjects[randIndex];
		playPreBumperIdleSound(idleObjectName);
	}
	
	/// <summary>
	/// With equal chance, plays either a general prompt or a help sequence that includes the
	/// object's word. Each run schedules the next one 16 s later, until a cancel stops the chain.
	/// </summary>
	void playPreBumperIdleSound(string objName){
		int randomIndex = Random.Range(0, 2);
		if(randomIndex == 0){
			listOfClips = new List<AudioClip>();
			AudioClip audioToPlay = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_todo_6");
			listOfClips.Add(audioToPlay);
		}else{
			listOfClips = new List<AudioClip>();
			string VOName = "BumperCar_"+objName+"Voice";
			AudioClip audioToPlay1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_help_1a");
			AudioClip audioToPlay2 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
			AudioClip audioToPlay3 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_help_1b");
			listOfClips.Add(audioToPlay1);
			listOfClips.Add(audioToPlay2);
			listOfClips.Add(audioToPlay3);
		}
		CW_SoundManager.playAudioList(listOfClips);
		
		Invoke("invokePreBumperIdleSound", 16.0f);
	}
	
	/// <summary>
	/// Picks one of three responses with equal chance; only the first includes the object's word
	/// and the car letter's phoneme.
	/// </summary>
	void playPreBumperWrongSound(string objName, string letter){
		string VOName = "BumperCar_"+objName+"Voice";
		string phonemeFile = "sound_"+letter;
		int randIndex = Random.Range(0, 3);
		if(randIndex == 0){
			AudioClip pickupVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
			AudioClip wordWithDifferentLetter = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_wrong_1");
			AudioClip phonemeSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+phonemeFile);
			listOfClips = new List<AudioClip>();
			listOfClips.Add(pickupVO);
			listOfClips.Add(wordWithDifferentLetter);
			listOfClips.Add(phonemeSound);
		}else if(randIndex == 1){
			listOfClips = new List<AudioClip>();
			AudioClip teacherCorrectiveStatement = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"alien_wrong_1_1");
			listOfClips.Add(teacherCorrectiveStatement);
		}else if(randIndex == 2){
			listOfClips = new List<AudioClip>();
			AudioClip teacherCorrectiveStatement = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"alien_wrong_3");
			listOfClips.Add(teacherCorrectiveStatement);
		}
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	/// <summary>
	/// Scheduled to run when the second-phase instructions end; only its first run marks the
	/// voice-over done and checks the timer.
	/// </summary>
	void enableBoolWhenVOComplete(){
		if(introSoundHasPlayed == false){
			introSoundHasPlayed = true;
			checkToEnableClockTimer();
		}
	}
	
	/// <summary>
	/// Plays one of two instruction clips at random, 1 s after loadQuestion.
	/// </summary>
	void playPreBumperInstructionalSound(){
		int random = Random.Range(0, 2);
		AudioClip audioToPlay = null;
		if(random == 0){
			listOfClips = new List<AudioClip>();
			audioToPlay = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_todo_1");
			listOfClips.Add(audioToPlay);
		}else if(random == 1){
			listOfClips = new List<AudioClip>();
			audioToPlay = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_todo_5");
			listOfClips.Add(audioToPlay);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	/// <summary>
	/// Plays a prompt clip followed by the letter's name clip.
	/// </summary>
	public void playBumperHintSound(string letter){
		string audioLetter = "letter_"+letter;
		AudioClip letterAudio = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+audioLetter);
		AudioClip initialVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonemes_todo_6");
		listOfClips = new List<AudioClip>();
		listOfClips.Add(initialVO);
		listOfClips.Add(letterAudio);
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	public void playBumperTimeLeft(){
		int random = Random.Range(0, 2);
		if(random == 0){
			AudioClip bumperTimeLeftAudio = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_prompt_faster_4");
			CW_SoundManager.playSFX(bumperTimeLeftAudio);
		}else{
			AudioClip bumperTimeLeftAudio = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_prompt_faster_4_A");
			CW_SoundManager.playSFX(bumperTimeLeftAudio);
		}
	}
	
	void playLetterPickingSFX(){
		AudioClip letterPickingSFX = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"BumperCar_SFX_letterPick");
		CW_SoundManager.playSFX(letterPickingSFX);
	}
	
	/// <summary>
	/// The first correct letter gets encouragement and the next-to-last gets a "last one" prompt;
	/// every pick also plays the pick effect. With a target of 5, counts 1 and 4 get voice lines.
	/// With a target of 2, count 1 matches the first branch.
	/// </summary>
	public void playBumperCorrectSound(string letter,int bumperCorrectCount){
		if(bumperCorrectCount == 1){
			playLetterPickingSFX();
			listOfClips = new List<AudioClip>();
			AudioClip teacherEncouragementSound2 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_getting_better_4_A");
			listOfClips.Add(teacherEncouragementSound2);
			CW_SoundManager.playAudioList(listOfClips);
		}else if(bumperCorrectCount ==  (letterNeedToWinObj - 1)){
			playLetterPickingSFX();
			listOfClips = new List<AudioClip>();
			AudioClip teacherEncouragementSound3 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_count_lastone_1");
			listOfClips.Add(teacherEncouragementSound3);
			CW_SoundManager.playAudioList(listOfClips);
		}else{
			playLetterPickingSFX();
		}
	}
	
	public void playBumperFinaleHighScore(){
		AudioClip teacherEncouragementSound3 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_score_feedback_1");
		CW_SoundManager.playSFX(teacherEncouragementSound3);
	}
	
	public void playBumperFinalNotAllEarned(){
		AudioClip teacherEncouragementSoundNotAll = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_getting_better_3");
		CW_SoundManager.playSFX(teacherEncouragementSoundNotAll);
	}
	
	/// <summary>
	/// Picks one of three finale clips at random.
	/// </summary>
	public void playBumperFinaleSound(){
		AudioClip teacherEncouragementSound1;
		int randVal = Random.Range(0,3);
		if(randVal == 0){
			teacherEncouragementSound1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_correct_1");
			CW_SoundManager.playSFX(teacherEncouragementSound1);
		}else if(randVal == 1){
			teacherEncouragementSound1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_correct_3");
		}else{
			teacherEncouragementSound1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"all_correct_7");
		}
		
		CW_SoundManager.playSFX(teacherEncouragementSound1);
	}
	
	/// <summary>
	/// randomIndex is 0–9, so about 40% of calls play a general prompt and 60% play a sequence with
	/// the remaining count ("number_&lt;n&gt;") and the letter's phoneme.
	/// </summary>
	public void playBumperIdleSound(int remainingLetterCount, string letter){
		string numberToBePlayed = "number_"+remainingLetterCount;
		string phonemeFile = "sound_"+letter;
		AudioClip phonemeSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+phonemeFile);
		AudioClip numberSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+numberToBePlayed);
		int randomIndex = Random.Range(0, 10);
		if(randomIndex < 4){
			listOfClips = new List<AudioClip>();
			AudioClip audioToPlay = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_todo_6");
			listOfClips.Add(audioToPlay);
		}else{
			listOfClips = new List<AudioClip>();
			AudioClip teacherVOInitial1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonemes_collect_todo_1a");
			AudioClip teacherVOInitial2 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonemes_collect_todo_1b");
			listOfClips.Add(teacherVOInitial1);
			listOfClips.Add(numberSound);
			listOfClips.Add(teacherVOInitial2);
			listOfClips.Add(phonemeSound);
		}
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	void wrongBuzzerSfx(){
		AudioClip buzzerSfx = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"Circus_bump_wrong");
		CW_SoundManager.playSFX(buzzerSfx);
	}
	
	/// <summary>
	/// Plays the buzzer, then one fixed corrective clip.
	/// </summary>
	public void playBumperWrongSound(string objName, string representingLetter, string collidedLetter){
		wrongBuzzerSfx();
		listOfClips = new List<AudioClip>();
		AudioClip letterDifferentLetter11 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"alien_wrong_1_1");
		listOfClips.Add(letterDifferentLetter11);
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	/// <summary>
	/// Plays one of two instruction sequences, then schedules the timer check after the summed
	/// length of four of the clips. For example, 1.2 + 0.8 + 0.6 + 0.9 s gives 3.5 s. All four
	/// clips must load, because their lengths are read.
	/// </summary>
	public void playBumperInstructionalSound(string objName, int totalLetter, string letter){
		string VOName = "BumperCar_"+objName+"Voice";
		string numberToBePlayed = "number_"+totalLetter.ToString();
		string phonemeFile = "sound_"+letter;
		AudioClip pickupVO = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+VOName);
		AudioClip phonemeSound = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+phonemeFile);
		AudioClip numberFirst = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+numberToBePlayed);
		AudioClip teacherVOInitial1 = null;
		AudioClip teacherVOInitial2 = null;
		
		int rIndex = Random.Range(0,2);
		if(rIndex == 0){
			listOfClips = new List<AudioClip>();
			teacherVOInitial1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonemes_collect_todo_2a");
			teacherVOInitial2 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonemes_collect_todo_2b");
			listOfClips.Add(teacherVOInitial1);
			listOfClips.Add(pickupVO);
			listOfClips.Add(teacherVOInitial2);
			listOfClips.Add(numberFirst);
			listOfClips.Add(phonemeSound);
		}else if(rIndex == 1){
			listOfClips = new List<AudioClip>();
			teacherVOInitial1 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_collect_todo_1a");
			teacherVOInitial2 = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.soundsPath+"phonics_initial_collect_todo_1b");
			listOfClips.Add(teacherVOInitial1);
			listOfClips.Add(numberFirst);
			listOfClips.Add(teacherVOInitial2);
			listOfClips.Add(pickupVO);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
		
		float delayTime = teacherVOInitial1.length + teacherVOInitial2.length + numberFirst.length + pickupVO.length;
		Invoke("enableBoolWhenVOComplete", delayTime);
	}
	
	/// <summary>
	/// Subscribes the touch handlers; OnDisable removes them so a reloaded scene does not leave
	/// handlers on a destroyed controller.
	/// </summary>
	void OnEnable(){
		FingerGestures.OnTap += FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	/// <summary>
	/// Returns the first collider hit by a ray from the main camera, or null if nothing is hit.
	/// </summary>
	GameObject PickObject(Vector2 screenPos){
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)){
			return hit.collider.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// Intersects the camera ray with the z = 0 plane. With the camera at z = -10 looking along +z,
	/// the distance is 10 and the point lands at z = 0.
	/// </summary>
	Vector3 GetWorldPos(Vector2 screenPos){
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float distance = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
	}
	
	/// <summary>
	/// Acts only in the second phase. The first call starts the timer because no touch has been
	/// recorded yet; later calls start it again only once the instruction voice-over has finished.
	/// </summary>
	public void checkToEnableClockTimer(){
		if(isModeVal == bumperCarMode.isBumperCar){
			if(introSoundHasPlayed || !hasTouchBegan){
				switchOnTheTimerClock();
				hasTouchBegan = true;
			}
		}
	}
	
	/// <summary>
	/// Taps only play sounds and flash lights: belt objects say their name, cars say their letter
	/// in the first phase or their object in the second, and bases say their letter. A tap cancels
	/// the first-phase idle prompt without rescheduling it.
	/// </summary>
	void FingureGestures_OnTap(Vector2 fingerPos, int tapCount){
		GameObject tappedObj = PickObject(fingerPos);
		if(tappedObj == null){
			return;
		}
		if(isModeVal == bumperCarMode.isPreBumperCar){
			CancelInvoke("invokePreBumperIdleSound");
		}
		if(tappedObj.tag == "CW_Objects"){
			playCharacterName(tappedObj.name);
		}else if(tappedObj.name == "BumperCar(Clone)" || tappedObj.name == "ObjectWithPivot(Clone)"){
			// A tap on the object sitting on a car hits "ObjectWithPivot(Clone)", whose parent
			// holds the car controller.
			CW_BC_CarController carController = tappedObj.name == "ObjectWithPivot(Clone)" ? tappedObj.transform.parent.GetComponent<CW_BC_CarController>() : tappedObj.GetComponent<CW_BC_CarController>();
			carController.changeColorOfLights();
			carTapSFX();
			bubbleSFX();
			if(isModeVal == bumperCarMode.isPreBumperCar){
				playCorrectLetterSound(carController.alphabetText);
			}else{
				playObjectNameWithSoundOnCarTap(carController.carObjectName);
			}
			carController.stopCarLightsAfterTime();
		}else if(tappedObj.tag == "CW_TextBase"){
			playCorrectLetterSound(tappedObj.name);
		}
	}
	
	/// <summary>
	/// Ignores new drags while one is in progress. For a belt object, it stops the belt tween so it
	/// does not fight the finger, saves the local start position for sending the object back, and
	/// pulls the object to z = -5 in front of the scene.
	/// </summary>
	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos){
		if(dragFingerIndex != -1){
			return;
		}
		if(isModeVal == bumperCarMode.isPreBumperCar){
			CancelInvoke("invokePreBumperIdleSound");
		}
		selectedObject = PickObject(fingerPos);
		if(selectedObject != null && selectedObject.tag == "CW_Objects"){
			iTween.Stop(selectedObject);
			dragFingerIndex = fingerIndex;
			playObjectNameWithSound(selectedObject.name);
			initialPosOfDragObj = selectedObject.transform.localPosition;
			Vector3 objPos = selectedObject.transform.position;
			objPos.z = -5f;
			selectedObject.transform.position = objPos;
		}
	}
	
	/// <summary>
	/// Moves the object on x and y only, keeping the z set at drag begin.
	/// </summary>
	void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta){
		Vector2 worldPos = GetWorldPos(fingerPos);
		if(selectedObject != null && dragFingerIndex == fingerIndex && selectedObject.tag == "CW_Objects"){
			Vector3 objPos = selectedObject.transform.position;
			objPos.x = worldPos.x;
			objPos.y = worldPos.y + yOffset;
			selectedObject.transform.position = objPos;
		}
	}
	
	/// <summary>
	/// iTween completion after a return: the object resumes moving along the belt toward y = -12 at
	/// speed 5. Its parent is not changed.
	/// </summary>
	void setObjectParent(GameObject myObj){
		if(myObj != null){
			GameObject objRef = myObj;
			iTween.MoveTo(objRef, iTween.Hash("islocal", true, "position", new Vector3(objRef.transform.position.x, -12f, objRef.transform.position.z), "speed", 5f, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Moves the object back over 0.5 s; setObjectParent then restarts its belt motion.
	/// </summary>
	void moveObjectBackToConveyorBelt(GameObject objRef, Vector3 position){
		iTween.MoveTo(objRef, iTween.Hash("position", position, "islocal", true, "time", 0.5f, "onComplete", "setObjectParent", "oncompletetarget", gameObject, "oncompleteparams", objRef));
	}
	
	/// <summary>
	/// Resolves a drop. Boundary or belt hits send the object back, and the first car within 3.5
	/// units decides right or wrong by comparing the object's first character with the car text,
	/// case-sensitive. The completion check then runs, and the drag state is cleared.
	/// </summary>
	void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos){
		if(fingerIndex == dragFingerIndex){
			if(selectedObject != null && selectedObject.tag == "CW_Objects"){
				bool isDroppedOnCar = false;
				selectedObjNameInitial = selectedObject.name[0].ToString();
				GameObject carRef = null;
				float dropDistance = 0f;
				GameObject hitObject = null;
				Ray ray = Camera.main.ScreenPointToRay(fingerPos);
				RaycastHit[] hits;
				// 256 is the bit for layer 8, so RaycastAll only reports colliders on that layer.
				int layerMask = 256;
				hits = Physics.RaycastAll(ray, 10000f, layerMask);
				for(int i = 0; i < hits.Length; i++){
					RaycastHit hit = hits[i];
					hitObject = hit.transform.gameObject;
					if(hitObject.name == "PB_Boundary"){
						Vector3 backPos = new Vector3(-6.35f, selectedObject.transform.position.y, initialPosOfDragObj.z);
						moveObjectBackToConveyorBelt(selectedObject, backPos);
						break;
					}
					if(hitObject.name == "Conveyer_Collider"){
						Vector3 backPos = new Vector3(initialPosOfDragObj.x, selectedObject.transform.position.y, initialPosOfDragObj.z);
						moveObjectBackToConveyorBelt(selectedObject, backPos);
						break;
					}
				}
				
				for(int i = 0; i < bumperCarArray.Count; i++){
					carRef = (GameObject)bumperCarArray[i];
					dropDistance = 3.5f;
					CW_BC_CarController carController = carRef.GetComponent<CW_BC_CarController>();
					// Distance is measured on x and y only, because the positions are converted to
					// Vector2.
					if(Vector2.Distance(carRef.transform.position, selectedObject.transform.position) <= dropDistance){
						isDroppedOnCar = true;
						string textOnCar = carController.getTextOnCar();
						if(selectedObjNameInitial == textOnCar){
							preBumperQuestionAttempts++;
							preBumperCorrectAttempts++;
							preBumperWrongAttempts = 0;
							setLetterResultAttempts(textOnCar);
							setLetterResultCorrectAttempts(textOnCar);
							iTween.Stop(selectedObject);
							carController.disableAlphabet(false);
							carController.disableCarCover(false);
							carController.isObjectPlacedOnCar = true;
							carController.changeColorOfLights();
							carController.shakeCar();
							selectedObject.transform.parent = carRef.transform;
							if(objectsOnConveyerBelt.Count > 0){
								objectsOnConveyerBelt.Remove(selectedObject);
							}
							selectedObject.collider.enabled = false;
							// The object sits on the car at a local height of 0.45 and z = -0.1,
							// with its collider off so it cannot be dragged again.
							selectedObject.transform.localPosition = new Vector3(0f, 0.45f, -4f * phyMultiplier);
							correctPreBumperObjects.Remove(selectedObject.name);
							currentLevelObjects.Remove(selectedObject.name);
							// If this was the last object on the belt, the belt is refilled so the
							// remaining cars still get objects.
							if(objectsOnConveyerBelt.Count == 0){
								checkIfThereAreAnyObjectsOnConveyorBelt();
							}
							break;
						}
						if(selectedObjNameInitial != textOnCar){
							preBumperQuestionAttempts++;
							preBumperWrongAttempts++;
							setLetterResultAttempts(textOnCar);
							playPreBumperWrongSound(selectedObject.name, textOnCar);
							// A wrong drop sends the object back to x = -6.35 at its current
							// height.
							Vector3 backPos = new Vector3(-6.35f, selectedObject.transform.position.y, initialPosOfDragObj.z);
							moveObjectBackToConveyorBelt(selectedObject, backPos);
							break;
						}
					}
				}
				
				// A drop that hits no collider and no car also sends the object back.
				if(hits.Length == 0 && !isDroppedOnCar){
					Debug.Log("Object dropped on no collider");
					Vector3 backPos = new Vector3(-6.35f, selectedObject.transform.position.y, initialPosOfDragObj.z);
					moveObjectBackToConveyorBelt(selectedObject, backPos);
				}
				checkIfPreBumperCompleted();
			}
			dragFingerIndex = -1;
			selectedObject = null;
		}
		// Runs after every drag end in the first phase, including drags of other fingers, and
		// schedules the idle prompt 12 s later.
		if(isModeVal == bumperCarMode.isPreBumperCar){
			Invoke("invokePreBumperIdleSound", 12.0f);
		}
	}
	
	/// <summary>
	/// Removes exactly the handlers that OnEnable added.
	/// </summary>
	void removeFingureGesture(){
		FingerGestures.OnTap -= FingureGestures_OnTap;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	void OnDisable(){
		removeFingureGesture();
	}
}
