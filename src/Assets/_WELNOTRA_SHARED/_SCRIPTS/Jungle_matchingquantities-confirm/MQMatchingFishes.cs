/*
 * Runs a card-pairing round. Each question lays out pairs of cards, number cards and/or fish-group
 * cards, that share a value, and the player taps two cards to match them. Start loads the sprite
 * frames and plist tables, then nextQuestion asks MQDataManager for the slot count, preview flag
 * and matching type, builds the pairs under numberContainer, shuffles them and hands them to
 * setPosition. Taps drive a two-step state held in firstTappedObject: the first tap selects a
 * card, and the second is judged by comparing the two GameObject names, which carry the card
 * value. Matched cards leave positioningArray; when it empties, or after five wrong pairs in a
 * row, the question ends and either a new one is built or, once the teacher-set question count is
 * reached, the next game loads. Drag handlers only move cards and play no part in matching, while
 * Invoke timers drive the repeating instruction sound, touch locks and delayed cleanup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MQMatchingFishes : MonoBehaviour {

	/// <summary>
	/// Plist text whose root holds the availabeNumbers, positions and availableFishes tables read
	/// in Start.
	/// </summary>
	public TextAsset myList;

	/// <summary>
	/// Card chosen by the first tap of a pair; null means the next valid tap starts a new pair.
	/// </summary>
	private GameObject firstTappedObject;

	public  GameObject numberContainer;

	private Hashtable gameDataTable;
	private Hashtable availablenumbers;
	private Hashtable positions;
	private Hashtable availableFishes;
	private GameObject number;
	private bool noError  =false;
	private GameObject allFishesObj;
	private GameObject numberBody;
	
	private ArrayList positioningArray;
	private int[] solts = {4,6,8};
	/// <summary>
	/// The default is replaced on every question by dataManager.currentSlots; half of it is the
	/// number of pairs, so it is treated as even.
	/// </summary>
	private int totalslots = 8;
	

	/// <summary>
	/// Reset on every new question; wrongs is also reset on each correct match, so it counts
	/// consecutive misses.
	/// </summary>
	private int attempts;
	private int corrects;
	private int wrongs;
	
	/// <summary>
	/// Never reset here, so it counts questions across the whole scene and is compared with the
	/// teacher-set maximum.
	/// </summary>
	private int questionPlayed;

	private Hashtable gameFishesTable;
	private Hashtable fishPositions;
	private Hashtable finalPositions;

	/// <summary>
	/// Plist text whose FishPositions and FinalPositions tables are passed to every fish card.
	/// </summary>
	public TextAsset gameData;
	private bool noErrorAtAll = false;

	private MQMatchingType mode = MQMatchingType.MQMatchingNumberToNumber;

	/// <summary>
	/// Preview flag taken from the data manager; the value 1 selects the tap branch that also plays
	/// delay animations and locks touch after a miss.
	/// </summary>
	private int allPersistantMode = 1;

	/// <summary>
	/// Gates taps and the start and move of drags; false for 4 s while a new layout animates in and
	/// for 1 s after a judged pair.
	/// </summary>
	public bool isTouchEnabled;

	private MQDataManager dataManager;


	/// <summary>
	/// Animation callback that destroys the object passed in, when it is a GameObject.
	/// </summary>
	public void rippleEnd(UnityEngine.Object obj){
		GameObject ripple = obj as GameObject;
		Destroy(ripple);
	}

	void Start () {
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("JWMatchingQuantities/AllFishesData");
		// Tap is subscribed here but removed in OnDisable, while drag events are paired between
		// OnEnable and OnDisable.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		dataManager = new MQDataManager (AGGameIndex.k_JungleWorld_MatchingQuantities, 0, null);
		noError  = PListManager.ParsePListFile(myList.text, ref gameDataTable);
		noErrorAtAll = PListManager.ParsePListFile (gameData.text, ref gameFishesTable);
		// If a parse fails, the related tables stay null and the cards built later receive null
		// tables.
		if (noError) {
			availablenumbers = (Hashtable)gameDataTable ["availabeNumbers"];
			positions = (Hashtable)gameDataTable ["positions"];
			availableFishes = (Hashtable)gameDataTable ["availableFishes"];
		}

		if (noErrorAtAll) {
			fishPositions = (Hashtable)gameFishesTable ["FishPositions"];
			finalPositions = (Hashtable)gameFishesTable ["FinalPositions"];
		}

		// The first question is built only after both plist tables are read, since the cards need
		// them.
		nextQuestion ();
	
	}

	private void nextQuestion(){



		// Must run first: the slot count, preview flag and matching type read next come from this
		// fetch.
		dataManager.fetchNextQuestionData ();

		totalslots = dataManager.currentSlots;
		allPersistantMode = dataManager.preview;
		mode = dataManager.matchingType;

		// GetComponentsInChildren also returns the container itself, so it is skipped; tweens are
		// stopped before each destroy.
		Transform[] cleanChilderns1 = numberContainer.GetComponentsInChildren<Transform>();
		foreach (Transform child in cleanChilderns1) {
			if(numberContainer.transform != child){
				iTween.Stop(child.gameObject);
				Destroy(child.gameObject);
			}
		}

		// Clears effects left under OllyObject from the last question but keeps the Olly child
		// itself.
		GameObject ollyObj = GameObject.Find ("OllyObject");
		Transform[] cleanChilderns = ollyObj.GetComponentsInChildren<Transform>();
		if (cleanChilderns != null) {
			foreach (Transform child in cleanChilderns) {
				if(child.name != "Olly" && ollyObj.transform != child){
					iTween.Stop(child.gameObject);
					Destroy(child.gameObject);
				}
			}
		}



		// Cancelling first keeps a single instruction-sound loop alive, started 0.5 s into the
		// question.
		CancelInvoke ("instructionsound");
		Invoke ("instructionsound", 0.5f);
		questionPlayed++;
		attempts = 0;
		corrects = 0;
		wrongs = 0;
		positioningArray = new ArrayList ();
		ArrayList randomNumsArray = new ArrayList ();
		ArrayList randomNumsContainer = new ArrayList ();
		// Example: 8 slots give 4 distinct values and 4 pairs.
		int noOfDuplicates = totalslots / 2;
		for (int i = 0; i<10; i++) {
			randomNumsContainer.Add (i);
		}

		// Random.Range with ints never returns its upper bound and starts at 1 here, so index 0
		// (value 0) is never drawn and stays in place; values come from 1 to 9 without repeats
		// because each drawn index is removed.
		for (int j = 0; j<noOfDuplicates; j++) {
			int x = UnityEngine.Random.Range (1, randomNumsContainer.Count);
			randomNumsArray.Add (randomNumsContainer [x]);
			randomNumsContainer.RemoveAt (x);
		}
		// Each value yields two cards given that value as their name, and name equality is what
		// later counts as a match.
		for (int i = 0; i < noOfDuplicates; i++) {
			if (mode == MQMatchingType.MQMatchingQuantityToQuantity) {
				for (int j = 0; j<2; j++) {
					allFishesObj = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("JWMatchingQuantities/Prefabs/allFishesObj")) as GameObject;
					MQFishGeneration fishgen = allFishesObj.GetComponent<MQFishGeneration> ();
					fishgen.setFishes ((int)randomNumsArray [i], availableFishes,allPersistantMode, fishPositions, finalPositions);
					allFishesObj.transform.parent = numberContainer.transform;
					positioningArray.Add (allFishesObj);
					allFishesObj.name = randomNumsArray [i].ToString ();

				}
			} else {
				// A number card comes first; its partner is a second number card in
				// number-to-number or MQMatchingNumbers mode, or a fish group in
				// number-to-quantity mode.
				numberBody = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("JWMatchingQuantities/Prefabs/Number")) as GameObject;
				MQNumbers num = numberBody.GetComponent<MQNumbers> ();
				num.setNumber ((int)randomNumsArray [i], availablenumbers,allPersistantMode);
				numberBody.transform.parent = numberContainer.transform;
				numberBody.name = randomNumsArray [i].ToString ();
				positioningArray.Add (numberBody);
				if (mode == MQMatchingType.MQMatchingNumberToNumber || mode == MQMatchingType.MQMatchingNumbers) {

					numberBody = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("JWMatchingQuantities/Prefabs/Number")) as GameObject;
					MQNumbers num1 = numberBody.GetComponent<MQNumbers> ();
					num1.setNumber ((int)randomNumsArray [i], availablenumbers,allPersistantMode);
					numberBody.transform.parent = numberContainer.transform;
					numberBody.name = randomNumsArray [i].ToString ();
					positioningArray.Add (numberBody);
				} else if (mode == MQMatchingType.MQMatchingNumberToQuantity) {
					allFishesObj = Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource ("JWMatchingQuantities/Prefabs/allFishesObj")) as GameObject;
					MQFishGeneration fishgen = allFishesObj.GetComponent<MQFishGeneration> ();
					fishgen.setFishes ((int)randomNumsArray [i], availableFishes,allPersistantMode, fishPositions, finalPositions);
					allFishesObj.transform.parent = numberContainer.transform;
					positioningArray.Add (allFishesObj);
					allFishesObj.name = randomNumsArray [i].ToString ();
				}
			}
			
		}
		// Shuffling makes the slot order used by setPosition random, so partners land in unrelated
		// places.
		positioningArray = MQConstants.shuffleList (positioningArray);
		setPosition ();
		// Touch stays locked for 4 s while the staggered entrance animations play.
		isTouchEnabled = false;
		Invoke ("enableTouches", 4);
	}

	/// <summary>
	/// Sound type 0 is number-to-number, 1 quantity-to-quantity and 2 number-to-quantity;
	/// MQMatchingNumbers mode plays none. Both preview branches choose the same type and differ
	/// only in the flag passed along.
	/// </summary>
	private void instructionsound(){
		if(allPersistantMode == 0){
			if (mode == MQMatchingType.MQMatchingNumberToNumber) {
				int soundType = 0;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
			if (mode == MQMatchingType.MQMatchingQuantityToQuantity) {
				int soundType = 1;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
			if (mode == MQMatchingType.MQMatchingNumberToQuantity) {
				int soundType = 2;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
		}else {
			if (mode == MQMatchingType.MQMatchingNumberToNumber) {
				int soundType = 0;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
			if (mode == MQMatchingType.MQMatchingQuantityToQuantity) {
				int soundType = 1;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
			if (mode == MQMatchingType.MQMatchingNumberToQuantity) {
				//present number , given quantity
				int soundType = 2;
				MQSoundManager.getSoundManager ().playInstructionSound (soundType,allPersistantMode);
			} 
		}


		// Reschedules itself every 10 s until cancelled; taps push the next call earlier or later
		// by cancelling and re-invoking.
		CancelInvoke ("instructionsound");
		Invoke ("instructionsound", 10);
	}


	private void enableTouches(){
		isTouchEnabled = true;

	}

	private void setPosition(){

		// A 1000-unit width is split into totalslots/2 columns; with 8 slots, ofst is 250.
		int totalWidth = 1000;
		int parts = totalslots / 2;
		int ofst = totalWidth / parts;
		int oldOffset = ofst;
		ArrayList intList = new ArrayList ();
		intList.Add (0);
		// The +20 margin lets an exact 1000 boundary in: with 8 slots the boundaries are 0, 250,
		// 500, 750, 1000, and without the margin 1000 would be left out and intList[i + 1] would
		// run past the end.
		while (ofst < totalWidth+20) {
			intList.Add (ofst);
			ofst		 += oldOffset;
		}
		ArrayList addedIntList = new ArrayList ();
		// Column centres are the midpoints of neighbouring boundaries: 8 slots give 125, 375, 625,
		// 875; 6 slots (ofst 333) give 166, 499, 832; 4 slots give 250, 750.
		for (int i =0; i < parts; i++) {
			int val = (int)intList [i] + (int)intList [i + 1];
			addedIntList.Add (val/2);
		}

		float delayer = 0.0f;

		for (int i = 0; i < totalslots; i++) {
			int posY = 0;
			int posX = 0;
			int halfSlots = totalslots/ 2;

			// The first half of the shuffled cards form one row at 260 and the second half a row
			// at -40, reusing the same column centres through i % halfSlots.
			if(i < halfSlots){
				posY = (int)addedIntList[i];
				posX = 260;
			}
			else{
				posY = (int)addedIntList[i%halfSlots];
				posX = -40;
			}

			number = (GameObject)positioningArray [i];
			// Integer Random.Range gives 10 to 59, a vertical jitter so the rows look uneven.
			int rndNum = UnityEngine.Random.Range(10,60);
			posX += rndNum;
			// posY feeds the x coordinate and posX the y coordinate.
			number.transform.localPosition = new Vector3(posY,posX,-100);
		
			MQNumbers num = number.GetComponent<MQNumbers>();
			MQFishGeneration fish = number.GetComponent<MQFishGeneration>();
			// Each card's entrance starts 0.3 s after the one before, in layout order.
			if(num!= null){
				num.globalDelayerStart = delayer;
				Debug.Log ("working");
				delayer += 0.3f;
			}
			if(fish != null){
				fish.globalDelayerStart = delayer;
				delayer += 0.3f;
			}

			// Only the first child named leafPrefab is turned, by a random angle between 50 and
			// 300 degrees about z.
			Transform[] lefChilsds = number.GetComponentsInChildren<Transform>();
			float rndEulerValue = UnityEngine.Random.Range(50.0f,300.0f);
			foreach(Transform lf in lefChilsds){
				if(lf.name == "leafPrefab"){
					GameObject lfObj = lf.gameObject;
					lfObj.transform.localRotation = Quaternion.Euler(new Vector3(0,0, rndEulerValue));
					break;
				}
			}
		}
	}


	GameObject tappedObject;
	public bool isDragging;
	private float offsetX;
	private float offsetY;
	public GameObject selectedTappedObj;


	void Update() {
	}


	void OnEnable() {
	
		
		FingerGestures.OnFingerDragBegin += FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove += FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd += FingureGestures_OnDragEnd;
	}
	/// <summary>
	/// Also drops the tap handler added in Start and releases the sprite frames loaded there.
	/// </summary>
	void OnDisable() {
		
		FingerGestures.OnFingerDragBegin -= FingureGestures_OnDragBegin;
		FingerGestures.OnFingerDragMove -= FingureGestures_OnDragMove;
		FingerGestures.OnFingerDragEnd -= FingureGestures_OnDragEnd;
		
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile("JWMatchingQuantities/AllFishesData");
	}

	/// <summary>
	/// -1 means no drag is active; only one finger may drag at a time.
	/// </summary>
	private int dragFingerIndex = -1;
	//////////////////////////////////Draging of Cards
	void FingureGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta){
		
		
		if (!isTouchEnabled || dragFingerIndex != -1) {
			return;
		}
		tappedObject = PickObject (fingerPos);
		// Finger position projected onto the z = 0 plane, see GetWorldPos.
		Vector3 worldpos = GetWorldPos (fingerPos);
		if (tappedObject == null || tappedObject.transform.name == "OllyObject" || dragFingerIndex != -1) {
			return;
		}
		MQFishGeneration fishGen = tappedObject.GetComponent<MQFishGeneration> ();
		MQNumbers numberGen = tappedObject.GetComponent<MQNumbers> ();
		if ( numberGen != null || fishGen != null) {
			dragFingerIndex = fingerIndex;
			// Storing the grab offset keeps the card from jumping so its centre sits under the
			// finger.
			offsetX = worldpos.x - tappedObject.transform.position.x;
			offsetY = worldpos.y - tappedObject.transform.position.y;
			// Tweens on the card and all its children are stopped so entrance or idle motion does
			// not fight the drag.
			Transform[] cleanChilderns = tappedObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in cleanChilderns) {
				GameObject destroyingChileds = child.gameObject;
				selectedTappedObj = tappedObject;
				iTween.Stop(destroyingChileds);
			}
			isDragging = true;
		}
	}
	void FingureGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta){
	
		
		if (!isTouchEnabled) {
			return;
		}
		if (tappedObject == null || tappedObject.transform.name == "OllyObject") {
			return;
		}
		// Only the finger that began the drag moves the card.
		if (fingerIndex == dragFingerIndex) {
			MQFishGeneration fishGen = tappedObject.GetComponent<MQFishGeneration> ();
			MQNumbers numberGen = tappedObject.GetComponent<MQNumbers> ();
			Vector3 worldpos = GetWorldPos (fingerPos);
			if ( numberGen != null || fishGen != null) {	
				Transform[] cleanChilderns = tappedObject.GetComponentsInChildren<Transform>();
				foreach (Transform child in cleanChilderns) {
					GameObject destroyingChileds = child.gameObject;
					selectedTappedObj = tappedObject;
					iTween.Stop(destroyingChileds);
				}
				// z is kept so the card stays on its layer.
				tappedObject.transform.position = new Vector3(worldpos.x - offsetX, worldpos.y - offsetY, tappedObject.transform.position.z);
			}
		}
	}
	/// <summary>
	/// No isTouchEnabled check here, so a drag already started still releases its finger and card
	/// when touch is locked mid-drag.
	/// </summary>
	void FingureGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos){
		
		if (tappedObject == null) {
			return;			                       
		}
		if (fingerIndex == dragFingerIndex) {
			dragFingerIndex = -1;
			MQFishGeneration fishgen = tappedObject.GetComponent<MQFishGeneration> ();
			MQNumbers numbergen = tappedObject.GetComponent<MQNumbers> ();
			if (fishgen != null) {
				// On release each card type runs its own follow-up movement.
				fishgen.tempMoveFishes();
			}
			if (numbergen != null) {
				numbergen.tempMoveNum();
			}
			isDragging = false;
			tappedObject  = null;
			selectedTappedObj = null;
		}
	}
	/////////////////////////////////////////Drag ends here


	private void FingerGestures_OnFingerTap(int fingerindex, Vector2 fingerpos, int tapCount) {
		
		if (!isTouchEnabled) {
			return ;
		}
		
		int leafPositionIdentifier;
		GameObject tappedCardObj = PickObject(fingerpos);
		Debug.Log (tappedCardObj);
		// Taps are ignored while a drag is in progress.
		if (tappedCardObj == null || tappedCardObj.transform.name == "OllyObject"  || dragFingerIndex != -1) {
			return;
		}
		
		MQFishGeneration fishgen = tappedCardObj.GetComponent<MQFishGeneration> ();
		MQNumbers numbergen = tappedCardObj.GetComponent<MQNumbers> ();

		// Only the card root carries these components; a ray that hits a child collider yields
		// neither, so the tap is dropped.
		if (fishgen == null && numbergen == null) {
			return;
		}
		// First tap of a pair: remember it, mark its leaf with identifier 0 and name its value
		// aloud.
		if (firstTappedObject == null) {
			if(tappedCardObj.transform.name != "OllyObject"){
				firstTappedObject = tappedCardObj;
			}
		
			leafPositionIdentifier = 0;
			// Both preview branches make the same calls: sound type 0 for a number card, 1 for a
			// fish group, and content type 1 only in number-to-quantity mode.
			if(allPersistantMode == 1){
			if (numbergen != null) {
				numbergen.leafPositioningNumber (leafPositionIdentifier);
				int soundType = 0;
				int contentType = 0;
				if(mode == MQMatchingType.MQMatchingNumberToQuantity){
					contentType = 1 ;
					MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
				}
				else{
					contentType = 0 ;
					MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType, contentType,allPersistantMode);
				}
			} else if (fishgen != null) {
				fishgen.leafPositioningFish (leafPositionIdentifier);
				int soundType = 1;
				int contentType = 0;
				if(mode == MQMatchingType.MQMatchingNumberToQuantity){
					contentType = 1;
					MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
				}
				else{
					contentType = 0 ;
					MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
				}
			}
			}
			else{
				if (numbergen != null) {
					numbergen.leafPositioningNumber (leafPositionIdentifier);
					int soundType = 0;
					int contentType = 0;
					if(mode == MQMatchingType.MQMatchingNumberToQuantity){
						contentType = 1 ;
						MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
					}
					else{
						contentType = 0 ;
						MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType, contentType,allPersistantMode);
					}
				} else if (fishgen != null) {
					fishgen.leafPositioningFish (leafPositionIdentifier);
					int soundType = 1;
					int contentType = 0;
					if(mode == MQMatchingType.MQMatchingNumberToQuantity){
						contentType = 1;
						MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
					}
					else{
						contentType = 0 ;
						MQSoundManager.getSoundManager ().playFindLetterSound (tappedCardObj.transform.name, soundType,contentType,allPersistantMode);
					}
				}
			}
		
			// After a selection the instruction reminder is pushed back to 4 s.
			CancelInvoke("instructionsound");
			Invoke ("instructionsound", 4);
		}
        else if (firstTappedObject != null && tappedCardObj != null && 
                 firstTappedObject.transform.name != tappedCardObj.transform.name &&
                 firstTappedObject.transform != tappedCardObj.transform &&
                 firstTappedObject.transform.name != "OllyObject" &&  tappedCardObj.transform.name != "OllyObject")
        {
			// Second tap on a card with a different value, a miss. Tapping the selected card again
			// matches neither this branch nor the match branch, so the selection stays.
			wrongs ++;
			attempts ++;
			MQFishGeneration firstTappedFishgen = firstTappedObject.GetComponent<MQFishGeneration> ();
			MQNumbers firstTappedNumbergen = firstTappedObject.GetComponent<MQNumbers> ();
				// In preview mode 1 both cards get leaf identifier 1 and a delay animation. Names
				// are parsed as ints: content type 1 when the second value is greater, 2 when
				// smaller, e.g. first "3" then "5" gives 1.
				if(allPersistantMode == 1){
				leafPositionIdentifier = 1;
				// A number followed by a number plays sound type 0 with content type 0, no
				// comparison.
				if (firstTappedNumbergen != null) {
					firstTappedNumbergen.leafPositioningNumber (leafPositionIdentifier);
					firstTappedNumbergen.delayNumbers ();
					if (numbergen != null) {
						numbergen.leafPositioningNumber (leafPositionIdentifier);
						numbergen.delayNumbers ();
						int soundType = 0;
						int contentType = 0;
						MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
					}
					if (fishgen != null) {
						fishgen.leafPositioningFish (leafPositionIdentifier);
						fishgen.delayFish();
						if(mode == MQMatchingType.MQMatchingNumberToQuantity){
							int soundType = 1;
							if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){
								
								int contentType = 1;
								MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
								
							}
							if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){
								
								int contentType = 2;
								MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
							}
						}
						
						
					}
				} 
				if (firstTappedFishgen != null) {
					firstTappedFishgen.leafPositioningFish (leafPositionIdentifier);
					firstTappedFishgen.delayFish();
					if (fishgen != null) {
						fishgen.leafPositioningFish (leafPositionIdentifier);
						fishgen.delayFish ();
						int soundType = 1;
						if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){
							
							int contentType = 1;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
							
						}
						if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){
							
							int contentType = 2;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
						}
						
					} 
					if (numbergen != null) {
						numbergen.leafPositioningNumber (leafPositionIdentifier);
						numbergen.delayNumbers ();
						if(mode == MQMatchingType.MQMatchingNumberToQuantity){
							int soundType = 1;
							if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){

								int contentType = 1;
								MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
	
							}
							if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){

								int contentType = 2;
								MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
							}
						}
						
					}
					if(mode == MQMatchingType.MQMatchingQuantityToQuantity){
						int soundType = 1;
						if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){
							
							int contentType = 1;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
							
						}
						if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){
							
							int contentType = 2;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
						}
					}
				}
				firstTappedObject = null;

				// Touch is locked for 1 s only in this branch.
				isTouchEnabled = false;
				Invoke ("enableTouches", 1);
			}else{
				// Other preview values only mark the leaves with identifier 1, with no delay
				// animations, and choose the sound by mode rather than by card type.
				leafPositionIdentifier = 1;
				if (firstTappedNumbergen != null) {
					firstTappedNumbergen.leafPositioningNumber (leafPositionIdentifier);
					if (numbergen != null) {
						numbergen.leafPositioningNumber (leafPositionIdentifier);
					}
					if (fishgen != null) {
						fishgen.leafPositioningFish (leafPositionIdentifier);

					}
				} 
				if (firstTappedFishgen != null) {
					firstTappedFishgen.leafPositioningFish (leafPositionIdentifier);
					if (fishgen != null) {
						fishgen.leafPositioningFish (leafPositionIdentifier);
						
					} 
					if (numbergen != null) {
						numbergen.leafPositioningNumber (leafPositionIdentifier);
					}
				}
				if(mode == MQMatchingType.MQMatchingNumberToNumber){
					int soundType = 0;

					MQSoundManager.getSoundManager ().playWrongSound (soundType, 0,firstTappedObject.transform.name);
				}
				if(mode == MQMatchingType.MQMatchingQuantityToQuantity){
					int soundType = 1;
					if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){

							int contentType = 1;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
						
					}
					if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){
						
							int contentType = 2;
							MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
					}
				}
				if(mode == MQMatchingType.MQMatchingNumberToQuantity){
					int soundType = 1;
					if(Convert.ToInt32(tappedCardObj.transform.name) > (Convert.ToInt32(firstTappedObject.transform.name))){
						
						int contentType = 1;
						MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
						
					}
					if(Convert.ToInt32(tappedCardObj.transform.name) < (Convert.ToInt32(firstTappedObject.transform.name))){
						
						int contentType = 2;
						MQSoundManager.getSoundManager ().playWrongSound (soundType, contentType,firstTappedObject.transform.name);
					}
				}


			}
			firstTappedObject = null;
			
			// Five misses in a row destroy every remaining card and end the question 0.8 s later.
			if (wrongs >= 5) {
				foreach(GameObject p in positioningArray){
					Destroy(p);
				}
				Invoke ("allWrongs",0.8f);
			}
			// After a miss the reminder comes back in 2.5 s.
			CancelInvoke("instructionsound");
			Invoke ("instructionsound", 2.5f);
		} 



        else if (firstTappedObject != null && tappedCardObj != null && 
                 firstTappedObject.transform.name.Equals(tappedCardObj.transform.name)  &&
                 firstTappedObject.transform != tappedCardObj.transform  &&
                 firstTappedObject.transform.name != "OllyObject" &&  tappedCardObj.transform.name != "OllyObject") {
			// Same value on two different cards: a match, which also clears the miss streak.
			wrongs = 0;
			MQFishGeneration finalfishgen = firstTappedObject.GetComponent<MQFishGeneration>();
			MQNumbers finalnumbergen = firstTappedObject.GetComponent<MQNumbers>();
            leafPositionIdentifier = 0;
            if (numbergen != null) {
                numbergen.leafPositioningNumber(leafPositionIdentifier);
            } else if (fishgen != null) {
                fishgen.leafPositioningFish(leafPositionIdentifier);
            }
			
			if(finalnumbergen != null){
				finalnumbergen.leafPositioningNumber(leafPositionIdentifier);
			}
			else if(finalfishgen != null){
				finalfishgen.leafPositioningFish(leafPositionIdentifier);
			}
			MQSoundManager.getSoundManager().playRightSound();
			isTouchEnabled = false;
			Invoke ("enableTouches", 1);
			corrects ++;
			attempts ++;
			// The pair is kept for willDestroy, which runs 1.2 s later, just after the 1 s touch
			// lock ends.
			tempSelections = new ArrayList();
			tempSelections.Add(firstTappedObject);
			tempSelections.Add(tappedCardObj);
			Invoke("willDestroy",1.2f);

		
			// Removing the pair leaves only unmatched cards; when none remain, a star rises from
			// the last card and correctGuess runs after 1.9 s.
			positioningArray.Remove(firstTappedObject);
			positioningArray.Remove(tappedCardObj);
			firstTappedObject = null;
			if(positioningArray.Count == 0){
				AGGameState.AnimateStarFromPosition(tappedCardObj.transform.position);
				Invoke("correctGuess",1.9f);
			}
		}
	}

	/// <summary>
	/// The matched pair waiting for willDestroy; null between matches.
	/// </summary>
	private ArrayList tempSelections;

	/// <summary>
	/// Number cards are stopped and destroyed at once, while fish groups are handed to
	/// endingFishesAll instead of being destroyed here.
	/// </summary>
	private void willDestroy(){
		foreach (GameObject go in tempSelections) {
			MQNumbers gn = go.GetComponent<MQNumbers>();
			if(gn != null){
				iTween.Stop(go);
				Destroy(go);
			}
			MQFishGeneration mg = go.GetComponent<MQFishGeneration>();
			if(mg != null){
				iTween.Stop(go);
				mg.endingFishesAll();
			}

		}
		tempSelections = null;
	}





	/// <summary>
	/// Scores the question from attempts and corrects; when calculateResult returns true, level
	/// data is fetched again.
	/// </summary>
	private void allWrongs(){
		if(dataManager.calculateResult(attempts,corrects)){
			dataManager.fetchLevelData ();
		}
		// The teacher frequency for skill 170 is the question limit; reaching it loads the next
		// game, otherwise a new question is built with touch re-enabled and the reminder
		// cancelled.
		int maxQuestionCount = AGGameState.TeacherTabFrequencyForSkillID(170);
		if (questionPlayed >= maxQuestionCount) {
			AGGameState.loadNextGameInLoop (AGGameIndex.k_JungleWorld_MatchingQuantities);
		} else {
			isTouchEnabled = true;
			CancelInvoke("instructionsound");
			dataManager.fetchLevelData ();
			nextQuestion ();
		}

	}

	/// <summary>
	/// Same flow as allWrongs, except that reaching the limit plays Olly's final move before the
	/// next game loads.
	/// </summary>
	private void correctGuess(){
		if(dataManager.calculateResult(attempts,corrects)){
			dataManager.fetchLevelData ();
		}
		int maxQuestionCount = AGGameState.TeacherTabFrequencyForSkillID(170);
		if (questionPlayed >= maxQuestionCount) {

			olleyFinalAnimation();
		} else {
			isTouchEnabled = true;
			CancelInvoke("instructionsound");
			dataManager.fetchLevelData ();
			nextQuestion ();
		}
	}

	private void olleyFinalAnimation(){
		GameObject ollyObj = GameObject.Find ("OllyObject");
		// Olly moves to (50, 200, -200) over 1 s; on completion iTween calls delay on this object.
		iTween.MoveTo(ollyObj,iTween.Hash ("position", new Vector3(50,200,-200),"time", 1, "oncomplete","delay","easetype",iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
	}
	

	/// <summary>
	/// Stops the reminder loop, plays the celebration and loads the next game 2 s later.
	/// </summary>
	private void delay(){
		CancelInvoke("instructionsound");	
		MQSoundManager.getSoundManager ().celebrationSound ();
		Invoke ("olleyFinalAnimationFinish", 2.0f);
	}
	
	private void olleyFinalAnimationFinish(){
		AGGameState.loadNextGameInLoop(AGGameIndex.k_JungleWorld_MatchingQuantities);
	}

	/// <summary>
	/// Returns the object owning the first collider hit by the main camera's ray, or null when
	/// nothing is hit.
	/// </summary>
	private GameObject PickObject(Vector2 screenpos) {
		Ray ray = Camera.main.ScreenPointToRay(screenpos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}
	private Vector3 GetWorldPos(Vector2 screenPos) {
		
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Ray parameter where z reaches 0: an origin at z = -10 moving +1 in z gives dst 10.
		float dst = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dst);
	}


}
