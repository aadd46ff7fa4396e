/*
 * Runs one fish counting question in one of two modes: when the data manager's fishNumbered flag
 * is set it enables the lunch box mode, with a crab chef and numbered bowls, and otherwise the bus
 * mode, with sea buses whose seats fill in order. Start builds the lists and calls
 * initializeQuestion, which plays the spoken instruction, creates the fish, lays them out on a
 * shuffled screen grid and asks the active mode script to build its objects. Other scripts then
 * call the public methods to seat a dragged fish, play right or wrong voice feedback, move full
 * buses out and check whether the question is complete. changeQuestion records the result, then
 * either loads the next game or destroys the scene objects and runs initializeQuestion again. An
 * idle voice prompt is kept on a 10 second Invoke timer that every feedback method restarts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller for the counting exercise; isCountingMode decides whether the lunch box or the
/// bus mode script receives each call.
/// </summary>
public class CountingTo10Scene : MonoBehaviour 
{
	//################### - VARIBLES - ###################
	public CountingTo10DataManager dataManager;


	// game data
	private int iterationsPlayed = 0;

	// logic --------------
	// objects
	public GameObject backgroundImage;
	/// <summary>
	/// Set by initializeQuestion to the scene object named "LunchBoxModeObjects" or
	/// "BusModeObjects", whichever holds the active mode script.
	/// </summary>
	public GameObject modeObject;

	/// <summary>
	/// Copied from dataManager.fishNumbered for each question; true selects lunch box mode and
	/// false selects bus mode throughout this class.
	/// </summary>
	public bool isCountingMode;

	public int consectuiveWrongAttemptsForQuestionChange;
	/// <summary>
	/// Counts out-of-order taps in lunch box mode; after two such taps the wrong feedback switches
	/// to a longer hint, and playRightSound sets it back to 0.
	/// </summary>
	private int consectuiveWrongAttemptsCount = 0;

	// data variables
	public int attempts = 0;
	/// <summary>
	/// Both counters are passed to dataManager.calculateItemResult in changeQuestion and then reset
	/// to 0; corrects also decides checkIfQuestionComplete.
	/// </summary>
	public int corrects = 0;

	// collections
	private List<GameObject> allFishesList; // this will have all the fishes
	/// <summary>
	/// Holds Vector2 screen-centred positions; entry i is given to allFishesList[i], so it needs at
	/// least as many entries as there are fish.
	/// </summary>
	private ArrayList gridPositionsList;
	/// <summary>
	/// Rebuilt as a new list by each voice method before it is handed to
	/// CW_SoundManager.playAudioList.
	/// </summary>
	public List<AudioClip> listOfClips;

	// scripts
	private BusMode busModeScript;
	private LunchBoxMode lunchBoxModeScript;

	// -------------- logic
	
	// rendering --------------
	private int DEVICE_WIDTH = 1365;
	/// <summary>
	/// Reference screen size in the same units as the grid; half of each value is subtracted so
	/// that grid positions are centred on 0,0.
	/// </summary>
	private int DEVICE_HEIGHT = 800;
	// -------------- rendering
	
	//################### - VARIBLES - ###################
	
	
	//################### - UNITY CALLBACK FUNCTIONS - ###################
	private void Start()
	{
		// The lists must exist before initializeQuestion, which adds the created fish and grid
		// positions to them.
		dataManager = new CountingTo10DataManager(null);
		allFishesList = new List<GameObject>();
		gridPositionsList = new ArrayList();

		initializeQuestion();
	}

	/// <summary>
	/// Subscribes the tap handler; OnDisable removes it, so enabling the component again does not
	/// add a second handler.
	/// </summary>
	private void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	//################### - UNITY CALLBACK FUNCTIONS - ###################

	// FUNCTIONS
	private void initializeQuestion () {
		// Builds the whole question from the data manager's current values; changeQuestion calls
		// it again after clearing the previous question's objects.
		isCountingMode = dataManager.fishNumbered;

		// add logic script --------- (change the mode to either countingMode or busMode as desired)
		if (isCountingMode) {
			modeObject = GameObject.Find("LunchBoxModeObjects");
			lunchBoxModeScript = modeObject.GetComponent<LunchBoxMode>();
			lunchBoxModeScript.enabled = true;
			// The instruction names only the first selected character type, even when several
			// types are on screen.
			playInstructionSoundCountingMode(dataManager.selectedCharacterTypes[0].ToString());
		}
		else {
			modeObject = GameObject.Find("BusModeObjects");
			busModeScript = modeObject.GetComponent<BusMode>();
			busModeScript.enabled = true;
			playInstructionSoundBusMode(dataManager.selectedCharacterTypes[0].ToString());
		}
		// -----------

		// create shellfishes
		for (int i = 0; i < dataManager.selectedCharacterTypes.Length; i++) {
			// Each selected type is split on '_' and its second part picks the prefab:
			// "CuttleFish" gives cuttlefish and every other value gives squids, so each entry
			// needs at least one underscore.
			string[] fishTypeComponents = dataManager.selectedCharacterTypes[i].Split('_');
			string fishType = fishTypeComponents[1];
			if (fishType == "CuttleFish") {
				createCuttleFishes(dataManager.selectedCharacterTypes[i]);
			}
			else {
				createSquids(dataManager.selectedCharacterTypes[i]);
			}
		}

		// set the background image according to the game mode
		setBackground();

		// The count passed here only tunes the grid spacing; how many fish appear depends on the
		// selected types and numberToCount plus extraOptions.
		createGridPositions(dataManager.numberToCount * dataManager.typeOfFishes);
		arrangeFishesInGrid();

		// First idle prompt after 10 seconds; later prompts are restarted by rescheduleIdleSound.
		Invoke("playIdleSound", 10.0f);

		// create relevant object in the scene
		if (isCountingMode) {
			// The mode objects are created after the fish are placed; bus mode receives all
			// selected types so it can match buses to them.
			lunchBoxModeScript.createCrabChef();
			lunchBoxModeScript.createReferentBubble(dataManager.selectedCharacterTypes[0]);
			lunchBoxModeScript.createBowls(dataManager.numberToCount);
		}
		else {
			busModeScript.createBuses(dataManager.busesAtOneTime, dataManager.wavesPerQuestion, dataManager.numberToCount, dataManager.selectedCharacterTypes);
		}
	}

	// setting up the scene
	private void setBackground () {
		if (isCountingMode) {
			// Lunch box mode uses BG1Image and bus mode uses BG2Image, both loaded through
			// LoadLocalGame.
			backgroundImage.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/BG1Image") as Texture2D;
		}
		else {
			backgroundImage.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/BG2Image") as Texture2D;
		}
	}

	// creating of fishes
	private void createCuttleFishes (string selectedFishTypeAndColor) {
		// The loaded prefab itself receives the material, texture and type, so every clone made by
		// Instantiate below starts with the same look and type string.
		GameObject cuttleFishPrefab = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/cuttleFishPrefab") as GameObject;
		cuttleFishPrefab.transform.FindChild("Body").renderer.material = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Materials/CuttleFishMaterial") as Material;
		cuttleFishPrefab.transform.FindChild("Body").renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/FW_" + selectedFishTypeAndColor + "Image") as Texture;

		// Set the type of this cuttlefish
		CuttleFish cuttleFish = cuttleFishPrefab.GetComponent<CuttleFish>();
		cuttleFish.type = selectedFishTypeAndColor;

		// Tag numbers run from 1 to numberToCount + extraOptions; with numberToCount 5 and
		// extraOptions 2 the cuttlefish get tags 1 to 7.
		for (int i = 0; i < (dataManager.numberToCount + dataManager.extraOptions); i++) {
			// set the tag numbers
			GameObject tempFish = Instantiate(cuttleFishPrefab) as GameObject;
			CuttleFish cuttleFishScript = tempFish.GetComponent<CuttleFish> ();
			cuttleFishScript.setFishTagNumber(i + 1);

			// Appending to allFishesList is what lets arrangeFishesInGrid place the fish and
			// changeQuestion destroy them.
			allFishesList.Add(tempFish);
		}
	}

	/// <summary>
	/// Same steps as createCuttleFishes, except that the squid prefab has separate Body and Eyes
	/// children and each gets its own material with the same texture.
	/// </summary>
	private void createSquids (string selectedFishTypeAndColor) {
		GameObject squidPrefab = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/SquidPrefab") as GameObject;
		squidPrefab.transform.FindChild("Body").renderer.material = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Materials/SquidBodyMaterial") as Material;
		squidPrefab.transform.FindChild("Eyes").renderer.material = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Materials/SquidEyesMaterial") as Material;
		squidPrefab.transform.FindChild("Body").renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/FW_" + selectedFishTypeAndColor + "Image") as Texture;
		squidPrefab.transform.FindChild("Eyes").renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/FW_" + selectedFishTypeAndColor + "Image") as Texture;

		// Set the type of this squid
		Squid squid = squidPrefab.GetComponent<Squid>();
		squid.type = selectedFishTypeAndColor;

		// Tags again run from 1 to numberToCount + extraOptions for each squid type.
		for (int i = 0; i < (dataManager.numberToCount + dataManager.extraOptions); i++) {
			// set the tag numbers
			GameObject tempSquid = Instantiate(squidPrefab) as GameObject;
			Squid squidScript = tempSquid.GetComponent<Squid> ();
			squidScript.setFishTagNumber(i + 1);
			
			allFishesList.Add(tempSquid);
		}
	}

	// grid creation for fish positioning
	private void createGridPositions (int fishesOnScreenCount) {
		int baseXPadding = 50;
		int baseYPadding = 60;
		// Integer division; for 10 fish spacing is 15 + 5 = 20, giving cells of 90 by 100. A count
		// of 0 would throw DivideByZeroException.
		int spacing = 15 + 50/fishesOnScreenCount; // more padding when more fishes are to be placed to avoid overlapping
		float fishSpriteWidthIncludingPadding = baseXPadding + (spacing * 2);
		float fishSpriteHeightIncludingPadding = baseYPadding + (spacing * 2);

		int gridStartingYPoint = 280;
		// With three buses the grid starts 100 units lower and each cell loses a third; 90 by 100
		// becomes 60 by about 66.7.
		if (dataManager.busesAtOneTime == 3) {
			gridStartingYPoint += 100;
			fishSpriteWidthIncludingPadding = fishSpriteWidthIncludingPadding - (fishSpriteWidthIncludingPadding/3);
			fishSpriteHeightIncludingPadding = fishSpriteHeightIncludingPadding - (fishSpriteHeightIncludingPadding/3);
		}

		int totalXWidthForFishPositioning = DEVICE_WIDTH - (baseXPadding * 3);
		// For 90 wide cells: 1365 - 150 = 1215, and 1215 / 90 = 13 fish per row after truncation.
		int fishesCountPerRow = totalXWidthForFishPositioning / (int)fishSpriteWidthIncludingPadding;

		int totalYHeightForFishPositioning = DEVICE_HEIGHT - gridStartingYPoint - (baseYPadding * 2);
		// For 100 high cells: 800 - 280 - 120 = 400, so 4 rows; with three buses 300 / 66 gives 4
		// rows, since the height is cast to int only here.
		int fishesCountForColumn = totalYHeightForFishPositioning / (int)fishSpriteHeightIncludingPadding;

		// create a list with rows * columns no of objects
		for (int y = 0; y < fishesCountForColumn; y++) {
			for (int x = 0; x < fishesCountPerRow; x++) {
				// Cell (0,0) for 90 by 100 cells is at x = 50 + 90 - 682 = -542 and y = 280 + 100
				// - 400 = -20; positions step by one cell in x and y.
				Vector2 tempGridPosition = new Vector2((baseXPadding + fishSpriteWidthIncludingPadding * (x + 1)) - DEVICE_WIDTH/2, (gridStartingYPoint + fishSpriteHeightIncludingPadding * (y + 1)) - DEVICE_HEIGHT/2);
				gridPositionsList.Add(tempGridPosition);
			}
		}

		// shuffle the positions up so that they dont appear in order
		gridPositionsList = ShuffleList(gridPositionsList);
	}

	// fish placement
	private void arrangeFishesInGrid () {
		for (int i = 0; i < allFishesList.Count; i++) {
			GameObject fish = allFishesList[i];
			Vector2 tempPosition = (Vector2)gridPositionsList[i];
			// Each fish gets z 100 lower than its prefab value plus a further 5 per index, so no
			// two fish share a depth.
			fish.transform.position = new Vector3(tempPosition.x, tempPosition.y, fish.transform.position.z - 100 - (i*5));

			if (!isCountingMode) {
				// hide the number tag on the shell
				GameObject shellNumberTag = fish.transform.FindChild("ShellNumberTag").gameObject;
				shellNumberTag.SetActive(false);

				// hide the number tag on the fish
				GameObject fishNumberTag = fish.transform.FindChild("FishNumber").gameObject;
				fishNumberTag.gameObject.SetActive(false);
			}
		}
	}
	
	// ---------------- UTILS ---------------- //
	// *** utils ***
	private ArrayList ShuffleList (ArrayList _list) {
		// Draws a random remaining element until the input is empty; Random.Range with int bounds
		// excludes the maximum, so every index is valid, and the passed list is left empty.
		ArrayList newList = new ArrayList();
		while (_list.Count > 0) {
			int randomIndex = Random.Range(0, _list.Count);
			newList.Add(_list[randomIndex]);
			_list.RemoveAt(randomIndex);
		}
		return newList;
	}
	
	/// <summary>
	/// Casts a ray from the main camera through the screen point and returns where it meets the z =
	/// 0 plane, using the ray length that makes z reach zero.
	/// </summary>
	public static Vector3 GetWorldPos (Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		float enter = -ray.origin.z / ray.direction.z;
		return ray.GetPoint (enter);
	}

	// *** common ***
	// counting mode
	private int getNextNumberToFindCountingMode () {
		for (int i = 0; i < lunchBoxModeScript.allBowlsList.Count; i++) {
			GameObject tempBowlObj = lunchBoxModeScript.allBowlsList[i] as GameObject;
			if (tempBowlObj.tag == "FW_Counting_BowlNotOccupied") {
				return i+1;
			}
		}
		return 0;
	}
	
	// bus mode
	private int getNextNumberToFindForBusType (string type) {
		for (int i = 0; i < busModeScript.allBusesList.Count; i++) {
			GameObject busObj = busModeScript.allBusesList[i].gameObject;
			SeaBus bus = busObj.GetComponent<SeaBus>();
			if (bus.busType == type) {
				return bus.numberOfSeatsOccupied + 1;
			}
		}
		return 0;
	}

	// dragging
	public int getSlectedSeatNumber (GameObject fish) {
		if (isCountingMode) {
			int selectedSeatNumber = lunchBoxModeScript.getSelectedSeatNumber(fish);
			return selectedSeatNumber;
		}
		else {
			int selectedSeatNumber = busModeScript.getSelectedSeatNumber(fish);
			return selectedSeatNumber;
		}
	}

	/// <summary>
	/// Reads the lid state of seat number on the first bus of the given type; number is 1-based, so
	/// seat 1 is allSeatsList[0]. Returns false when no bus matches.
	/// </summary>
	public bool getSelectedSeatState (int number, string type) {
		for (int i = 0; i < busModeScript.allBusesList.Count; i++) {
			GameObject busObj = busModeScript.allBusesList[i].gameObject;
			SeaBus bus = busObj.GetComponent<SeaBus>();
			if (bus.busType == type) {
				GameObject seatObject = bus.allSeatsList[number-1].gameObject;
				SeaBusSeat seatScript = seatObject.GetComponent<SeaBusSeat> ();
				return seatScript.isLidOpen;
			}
		}
		return false;
	}

	/// <summary>
	/// Lunch box mode has no buses, so callers get null there.
	/// </summary>
	public string getSlectedBusType (GameObject fish) {
		if (isCountingMode) {
			return null;
		}
		else {
			string selectedBusType = busModeScript.getSelectedBusType(fish);
			return selectedBusType;
		}
	}

	/// <summary>
	/// Returns the occupied seat count that the bus script reports for the type, unchanged.
	/// </summary>
	public int getNextSeatNumberForBusType (string type) {
		int NoOfSeatsOccupiedForBusType = busModeScript.getNoOfSeatsOccupiedForBusType(type);
		return NoOfSeatsOccupiedForBusType;
	}

	// positioning
	public Vector3 getFishSeatedOnBus (GameObject fish, string type) {
		GameObject seatObj = busModeScript.getNextSeatObjForBusType(type);
		fish.transform.parent = seatObj.transform;

		// action on completion of tween - condition to check bus filled and change bus
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", gameObject.transform.position, "time", 0.5f,
			"onComplete", "closePrevAndOpenNextSeatLid", "oncompletetarget", seatObj.transform.parent.gameObject
			));
		// The iTween move targets this scene object's current position, so it only waits 0.5
		// seconds before calling closePrevAndOpenNextSeatLid on the bus; the check for a full bus
		// follows at 0.6 seconds, after the lid change.
		Invoke("moveOutBusIfFilled", 0.6f);

		if (dataManager.segmentedBus) {
			return seatObj.transform.position;
		}
		else {
			SeaBus bus = seatObj.transform.parent.GetComponent<SeaBus>();
			float halfSeatObjWidth = seatObj.transform.FindChild("SeatBase").localScale.x / 3;
			// numberToCount / 2 is integer division; with numberToCount 10, a SeatBase x scale of
			// 300 and 3 fish already seated, 300 / 12 * 3 = 75, and subtracting 300 / 3 = 100
			// gives x = -25.
			float positionX = ((seatObj.transform.FindChild("SeatBase").localScale.x) / (dataManager.numberToCount/2 + 7)) * bus.nonSegmentedBusFishSeatedCount;
			return new Vector3 (positionX - halfSeatObjWidth, seatObj.transform.position.y + 30, seatObj.transform.position.z - 50);
		}
	}

	public void getFishSeatedOnTable (GameObject fish, int fishNumber, string type) {
		// Finds the seat for the tapped fish number, moves the fish there in a short hop and
		// returns nothing.
		GameObject seatObj = lunchBoxModeScript.getCorrectSeatObjForFish(fishNumber);

		Vector3 seatObjPosition = seatObj.transform.position;
		// The fish sits above the seat by the height of its ShellNumberTag and 5 units further
		// back in z; cuttlefish are then set 10 units lower.
		Vector3 newFishPosition = new Vector3(seatObjPosition.x, seatObjPosition.y + fish.transform.FindChild("ShellNumberTag").localScale.y, seatObjPosition.z + 5);
		string[] fishTypeComponents = type.Split('_');
		string fishType = fishTypeComponents[1];
		if (fishType == "CuttleFish") {
			newFishPosition = new Vector3(newFishPosition.x, newFishPosition.y - 10, newFishPosition.z);
		}

		iTween.MoveTo(fish.gameObject, iTween.Hash("position", new Vector3(newFishPosition.x, (newFishPosition.y + 50), newFishPosition.z), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		// The second tween waits for the first, so the fish rises 50 units above the target in 0.3
		// seconds and then drops onto it in the next 0.3 seconds.
		iTween.MoveTo(fish.gameObject, iTween.Hash("delay", 0.3f, "position", newFishPosition, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));


	}

	// ------------ AUDIO ---------
	private void rescheduleIdleSound () {
		// Cancelling before the new Invoke keeps a single pending idle prompt, 10 seconds after
		// the last call.
		CancelInvoke("playIdleSound");
		Invoke("playIdleSound", 10.0f);
	}

	/// <summary>
	/// In lunch box mode, half of the drops play "counting_todo_1" with the fish word and the rest
	/// speak the dropped number; bus mode plays the bus idle prompt.
	/// </summary>
	public void playFishDragEndSound (int tappedNumber, string type) {
		listOfClips = new List<AudioClip>();
		
		if (isCountingMode) {
			rescheduleIdleSound();

			// play the fish name 50% of the times
			if (Random.Range(0, 100) < 50) {
				string[] fishTypeComponents = type.Split('_');
				string fishType = "word_" + fishTypeComponents[1];
				// Every voice method maps the "word_CuttleFish" key to "word_fish" before loading
				// it.
				if (fishType == "word_CuttleFish") {
					fishType = "word_fish";
				}
				
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_1") as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			} 
			// or just the number
			else {
				string numberId = "number_" + tappedNumber;
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			}
		}
		else {
			playIdleSoundBusMode();
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}

	// counting mode
	private void playInstructionSoundCountingMode (string type) {
		string numberId = "number_" + dataManager.numberToCount.ToString();

		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}
		
		listOfClips = new List<AudioClip>();
		if (Random.Range(0, 100) < 50) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_1") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
		} 
		else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_2") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_3") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
		}
		
		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	// bus mode
	private void playInstructionSoundBusMode (string type) {
		string numberId = "number_" + dataManager.numberToCount.ToString();

		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}

		listOfClips = new List<AudioClip>();
		// With one bus the instruction speaks numberToCount and the fish word; with more buses it
		// uses the generic "word_animals" clip.
		if (dataManager.busesAtOneTime == 1) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2b") as AudioClip);
		}
		else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/word_animals") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3b") as AudioClip);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	// ---------------

	// idle functions
	private void playIdleSound () {
		if (isCountingMode) {
			playIdleSoundCountingMode();
		}
		else {
			playIdleSoundBusMode();
		}
	}

	private void playIdleSoundCountingMode () {
		rescheduleIdleSound();

		// The number one below the next free bowl is the last number placed; bowls 1 to 3 filled
		// gives "number_3".
		int positionForWhichWaiting = getNextNumberToFindCountingMode() - 1;
		string numberId = "number_" + positionForWhichWaiting;
		string numberIdTotalFish = "number_" + dataManager.numberToCount;

		string type = dataManager.selectedCharacterTypes[0];
		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}
		
		listOfClips = new List<AudioClip>();
		// The "last placed" hint is only possible once at least one bowl is filled; 60 percent of
		// those prompts use it and the rest restate the fish and numberToCount.
		if (Random.Range(0, 100) < 60 && getNextNumberToFindCountingMode() > 1) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_feedback_6") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
		} 
		else {
			// tell them the range in which they need to look for
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_2") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_3") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberIdTotalFish) as AudioClip);
		}

		CW_SoundManager.playAudioList(listOfClips);
	}

	public void playIdleSoundBusMode () {
		rescheduleIdleSound();

		string type = dataManager.selectedCharacterTypes[0];
		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}
		
		listOfClips = new List<AudioClip>();
		// Only several fish types on several buses use "word_animals"; otherwise the first
		// selected fish type is named.
		if (dataManager.typeOfFishes > 1 && dataManager.busesAtOneTime > 1) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/word_animals") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3b") as AudioClip);
		}
		else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_3b") as AudioClip);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}

	// wrong feedbacks
	public void playWrongSoundCrabMode (int numberTapped) {
		rescheduleIdleSound();

		consectuiveWrongAttemptsForQuestionChange++;

		int positionForWhichWaiting = getNextNumberToFindCountingMode() - 1;
		string numberId = "number_" + getNextNumberToFindCountingMode();
		string numberIdWaiting = "number_" + positionForWhichWaiting;
		string numberIdTapped = "number_" + numberTapped;

		listOfClips = new List<AudioClip>();
		// if the student tapped a number correct but just not in order
		if (getNextNumberToFindCountingMode() > 1 && numberIdTapped != numberId) {
			consectuiveWrongAttemptsCount++;

			// The first two such taps play the tapped number, "counting_wrong_feedback_1" and the
			// last placed number; from the third on, a longer hint also names the next number.
			if (consectuiveWrongAttemptsCount <= 2) {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberIdTapped) as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_wrong_feedback_1") as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberIdWaiting) as AudioClip);
			}
			else {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/all_wrong_1") as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_feedback_2") as AudioClip);
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberIdWaiting) as AudioClip);
			}            
		}
		else {
			// With no bowl filled yet, or when the tapped number is the next one, a short random
			// wrong clip plays.
			if (Random.Range(0, 100) < 50) {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/all_wrong_5") as AudioClip);
			}
			else {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/alien_wrong_1") as AudioClip);
			}
		}

		CW_SoundManager.playAudioList(listOfClips);
	}

	public void playWrongSoundBusMode (bool isLidOpen, string selectedBusType) {
		rescheduleIdleSound();

		consectuiveWrongAttemptsForQuestionChange++;

		string type = selectedBusType;
		// The bus type string is read as bus word '_' fish word, so it needs at least one
		// underscore.
		string[] busTypeComponents = type.Split('_');
		string busType = "word_" + busTypeComponents[0];
		string fishType = "word_" + busTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}

		listOfClips = new List<AudioClip>();
		// An open lid plays all_wrong_3 with the bus and fish words; a closed lid plays only
		// alien_wrong_1.
		if (isLidOpen) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/all_wrong_3") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + busType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
		}
		else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/alien_wrong_1") as AudioClip);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}

	// right audio
	public void playRightSound (int numberTapped, string type) {
		rescheduleIdleSound();

		consectuiveWrongAttemptsForQuestionChange = 0;
		
		string numberId;
		if (isCountingMode) {
			numberId = "number_" + numberTapped;
		}
		else {
			// In bus mode the spoken number is the matching bus's occupied seats plus one, not
			// numberTapped.
			int positionForWhichWaiting = getNextNumberToFindForBusType(type);
			numberId = "number_" + positionForWhichWaiting;
		}

		listOfClips = new List<AudioClip>();
		if (isCountingMode) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			// all_correct_5 is added only when numberTapped is 0.
			if (numberId == "number_0") {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/all_correct_5") as AudioClip);
			}
		}
		else {
			string[] busTypeComponents = type.Split('_');
			string fishType = "word_" + busTypeComponents[1];
			if (fishType == "word_CuttleFish") {
				fishType = "word_fish";
			}

			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			// In bus mode all_correct_5 is added when the spoken number equals numberToCount, the
			// last seat of a bus.
			if (numberId == "number_" + dataManager.numberToCount) {
				listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/all_correct_5") as AudioClip);
			}
		}
		
		CW_SoundManager.playAudioList(listOfClips);

		consectuiveWrongAttemptsCount = 0;
	}

	// referents
	private void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount) {
		RaycastHit hit;
		// Taps are matched by collider name; a SeaBusDriver collider's parent carries the SeaBus
		// whose type is spoken.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(fingerPos), out hit)) {
			if (hit.collider.name == "Referent") {
				playReferentTapSoundCountingMode(dataManager.selectedCharacterTypes[0]);
			}
			else if (hit.collider.name == "SeaBusDriver") {
				playReferentTapSoundBusMode(hit.collider.transform.parent.GetComponent<SeaBus>().busType);
			}
		}
	}

	public void playReferentTapSoundCountingMode (string type) {
		rescheduleIdleSound();
		
		string numberId = "number_" + dataManager.numberToCount;
		int positionForWhichWaiting = getNextNumberToFindCountingMode() - 1;
		string numberIdWaiting = "number_" + positionForWhichWaiting;
		
		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}
		
		listOfClips = new List<AudioClip>();
		// The "last placed" hint is used only while the next bowl is above 1 and below
		// numberToCount; otherwise the fish word and numberToCount are spoken.
		if (getNextNumberToFindCountingMode() > 1 && getNextNumberToFindCountingMode() < dataManager.numberToCount) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_feedback_6") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberIdWaiting) as AudioClip);
		}
		else{
			// tell them the range in which they need to look for
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_2") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_todo_3") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}
	
	public void playReferentTapSoundBusMode (string type) {
		rescheduleIdleSound();
		
		string numberId = "number_" + dataManager.numberToCount;
		
		string[] fishTypeComponents = type.Split('_');
		string fishType = "word_" + fishTypeComponents[1];
		if (fishType == "word_CuttleFish") {
			fishType = "word_fish";
		}
		
		listOfClips = new List<AudioClip>();
		if (dataManager.typeOfFishes > 1 && dataManager.busesAtOneTime > 1) {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/word_animals") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2b") as AudioClip);
		}
		else {
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2a") as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + numberId) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/" + fishType) as AudioClip);
			listOfClips.Add(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sounds/VoiceOvers/counting_fish_todo_2b") as AudioClip);
		}
		
		CW_SoundManager.playAudioList(listOfClips);
	}


	// moving functions
	public void moveOutBusIfFilled () {
		bool isBusFilled = busModeScript.moveOutBusIfFilled();

		if (isBusFilled) {
			starAnimation();
			busModeScript.bringInNextBus();
		}
	}

	public void moveOutAllBuses () {
		busModeScript.moveOutAllBuses();
	}

	// logic controlling list
	public bool checkIfQuestionComplete () {
		// All buses of all waves must be filled; numberToCount 5, 2 buses and 3 waves need
		// corrects to be 30.
		if (corrects == dataManager.numberToCount * dataManager.busesAtOneTime * dataManager.wavesPerQuestion) {
			return true;
		}
		else {
			return false;
		}
	}

	// star animation
	public void starAnimation () {
		// The star starts from the first object named ChefBody or SeaBusDriver, found by name at
		// call time.
		if (isCountingMode) {
			GameObject chefObj = GameObject.Find("ChefBody");
			AGGameState.AnimateStarFromPosition(chefObj.transform.position);
		}
		else {
			GameObject driverObj = GameObject.Find("SeaBusDriver");
			AGGameState.AnimateStarFromPosition(driverObj.transform.position);
		}
	}

	// change fish -----------
	public void changeQuestion () {
		// The item result is recorded before attempts and corrects are reset below.
		dataManager.calculateItemResult(attempts, corrects);
		bool fetchingWithFalseDependencyCheck = true;
		if (fetchingWithFalseDependencyCheck) {
			dataManager.fetchLevelData();
		}
		
		attempts = 0;
		corrects = 0;
		consectuiveWrongAttemptsForQuestionChange = 0;

		iterationsPlayed++;
		// When the count reaches the teacher tab frequency, the scene hands over to the next game
		// in the loop and is not rebuilt here.
		if (iterationsPlayed >= AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID)) { // changing skill after 5 iterations
			iterationsPlayed = 0;
			AGGameState.TeacherTabFrequencyForSkillID(dataManager.currentCategoryID);
			AGGameState.loadNextGameInLoop(AGGameIndex.k_FishWorld_CountingUpto10);
		}
		else {
			// destroy fishes
			while (allFishesList.Count > 0) {
				// Each fish is destroyed and removed from the front until the list is empty, so
				// initializeQuestion starts with no old fish.
				DestroyObject(allFishesList[0]);
				allFishesList.RemoveAt(0);
			}
			allFishesList.Clear();
			// The grid is cleared because createGridPositions adds to the existing list before
			// shuffling.
			gridPositionsList.Clear();

			if (isCountingMode) {
				lunchBoxModeScript.destroyBowls();
				lunchBoxModeScript.destroyCrab();
			}
			else {
				busModeScript.destroyBuses();
			}

			// Cancels the pending idle prompt; initializeQuestion schedules a new one.
			CancelInvoke("playIdleSound");

			// new question
			dataManager.fetchNextQuestionData();
			initializeQuestion();
		}
	}
	//################### - FUNCTIONS - ###################


	// Clean up
	private void removeSpriteSheets()
	{
		// Removes the sprite frames held in the shared CCSpriteFrameCache when the scene component
		// is disabled.
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveSpriteFrames();
	}

	private void OnDisable()
	{
		// Unsubscribes from the tap event, the counterpart of OnEnable, and then clears the sprite
		// frame cache.
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		removeSpriteSheets();
	}
}
