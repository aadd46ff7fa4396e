/*
 * Turns board changes reported by the game (food added, eaten or removed, idle time) into queued
 * event records, then picks one event by the level's difficulty weights and turns it into a
 * question shown on a plate, a tray or the table. Callbacks call registerEvent and then
 * createQuestionForEventDictionary, which scans the board once through checkAllConditionalEvents,
 * draws an event, resolves a level question for it and hands it to askQuestion. askQuestion uses
 * getContainer and getFood to build the main question and any parallel questions, and reserves
 * their food quantities in parallelFoodDictionary. The outcome callbacks (complete, failed,
 * invalidated, expired) record results and reopen the gate formed by questionInProgress and
 * conditionalEventsTested. mainLayer must be assigned before any callback runs, since nearly every
 * method reads its plates and trays.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class PicnicEventHandler  {
	/// <summary>
	/// Not set by the constructor; the caller must assign it before any event arrives, because its
	/// plates and trays arrays are read throughout.
	/// </summary>
	public PicnicGameManager mainLayer;
	public BWPicnicDataManager dataManager;
	/// <summary>
	/// Mixed keys: an int food type maps to the int quantity reserved by the current question and
	/// its parallel questions, and the string "LastTrayIndex" maps to the trayIndexNumber of the
	/// last tray chosen for a tray question.
	/// </summary>
	public Hashtable parallelFoodDictionary;
	/// <summary>
	/// Staging area used while askQuestion builds a question set, keyed
	/// "ParallelQestionContainer{n}" and "ParallelQestion{n}" with n = 0 for the main question;
	/// getContainer reads it so parallel questions avoid containers already taken.
	/// </summary>
	public Hashtable containersAndQuestionsDictionary;
	/// <summary>
	/// Copies of event definitions with the reporting food and container attached; emptied whenever
	/// a question is asked or a round ends.
	/// </summary>
	List<Hashtable> eventsQueue;
	Hashtable questions;
	Hashtable events;
	/// <summary>
	/// createQuestionForEventDictionary proceeds only while both this flag and
	/// conditionalEventsTested are false.
	/// </summary>
	bool questionInProgress;
	bool conditionalEventsTested;
	/// <summary>
	/// Food type of the most recent main question with a positive type, or 0; getFood and
	/// askQuestion use it for "isSameFood" rules.
	/// </summary>
	int foodToUse;
	/// <summary>
	/// Once set, createQuestionForEventDictionary returns at once; nothing in this class clears it
	/// again.
	/// </summary>
	bool finalQuestionFailed;
	public PicnicEventHandler(){
		parallelFoodDictionary = new Hashtable ();
		containersAndQuestionsDictionary = new Hashtable();
		dataManager = new BWPicnicDataManager ();
		eventsQueue = new List<Hashtable> ();
		// If parsing fails, events and questions stay null, and registerEvent and
		// questionDictionaryForEvent index them without a null check.
		TextAsset plistaText = LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.plistPath + "BWPQuestionsData") as TextAsset;
		Hashtable questionPlist = new Hashtable();
		// events maps keys such as "e4" to definitions read here for "type", "name", "questions"
		// and "specificItem"; questions maps question ids to question dictionaries.
		if (PListManager.ParsePListFile(plistaText.text, ref questionPlist) == true){
			events = questionPlist["events"] as Hashtable;
			questions = questionPlist["questions"] as Hashtable;
		}
	}
	static PicnicEventHandler sharedInstance = null;
	/// <summary>
	/// The first call builds the handler and loads the plist; later calls return the same object,
	/// so queue and flags carry over between uses.
	/// </summary>
	public static PicnicEventHandler sharedHandlre(){
		if (sharedInstance == null) {
			sharedInstance = new PicnicEventHandler();
		}
		return sharedInstance;
	}
	void Start () {
	
	}
    
    public void setQuestionInProgress()
    {
        questionInProgress = true;
    }
    public void questionComplete(BWPQuestion _question, GameObject _container)
    {
        _question.isComplete = true;
        // A parallel question defers to its main question's check of the whole set, and a main
        // question with parallel ones checks them itself; the rest runs only once the whole set is
        // done.
        bool completedAllParallelQuestions = true;
		if (_question.isPArallelQuestion) {
			completedAllParallelQuestions = _question.mainQuestion.checkAllQuestions();
			_question.removeQuestion();
		} else if(_question.parallelQuestions.Count > 0){
			completedAllParallelQuestions = _question.checkAllQuestions();
		}
		if(completedAllParallelQuestions == false){
			return;
			}
		// The follow-up chain and report type come from the main question, while eventDict comes
		// from the question just answered, so a follow-up keeps that event's food and container.
		BWPQuestion mQuestion=_question;
		if (_question.isPArallelQuestion) {
			mQuestion = _question.mainQuestion;
		    }
		int detailReportType = mQuestion.detailReportType;
        Hashtable eventDict = _question.eventDictionary;
        Hashtable mEventDictionary = mQuestion.eventDictionary;
        Hashtable nextQuestionDictionary = mQuestion.nextQuestionDictionary;
        mQuestion.removeQuestion();
        // A follow-up is asked at once with the same event; if askQuestion fails it has already
        // cleared the gate flags, so returning is enough.
        if (nextQuestionDictionary != null)
        {
            bool success = askQuestion(eventDict, nextQuestionDictionary);
            if (success == false)
            {
                return;
            }
        }
        else
        {
			AGGameState.AnimateStarPhysicsCameraFromPosition(_container.transform.position);
			mEventDictionary = eventDict;
			// Event type 1 to 4 maps to basic, easy, medium, hard; any other number keeps "easy".
			int foodType = (int)mEventDictionary["type"];
			string type = "easy";
			if (foodType == 1)
			{
				type = "basic";
				
			}else if (foodType == 2)
			{
				type = "easy";
			}else if (foodType == 3)
			{
				type = "medium";
			}else if (foodType == 4)
			{
				type = "hard";
			}
            dataManager.updateAnswersWithType(type, detailReportType, true);
			BWPicnicDataManager.changeBubbleColorId();
			eventsQueue.Clear ();
			_container.SendMessage("removeQuestion");			
			// Finds the first tray holding fewer than 6 items; with trays holding 6 and 4 items,
			// index becomes 1.
			int index = -1;
			int totalTrays = mainLayer.trays.Count();
			for (int i=0; i<totalTrays; i++) {
				TrayLayerScript tray = mainLayer.trays[i];
				int desireQuantity = 6;
				if(tray.getFoodQuantity() < desireQuantity){
					index = i;
					break;
				}
			}
			if (index >= 0) {
					TrayLayerScript tray = mainLayer.trays[index];
					// An empty tray leaves both gate flags true, blocking new questions until
					// makeNewQuestionPossible or another reset; a partly filled tray reopens the
					// gate.
					bool isFirstQuestion = false;
					if(tray.foods.Count == 0){
						isFirstQuestion = true;
					}
					questionInProgress = isFirstQuestion;
					conditionalEventsTested = isFirstQuestion;
					tray.fillTray();
				}
			else if(mainLayer.allTraysAreFull()){
				Debug.Log("All trays are full");
				TrayLayerScript trayToReplace = null;
				TrayLayerScript trayOne = null;
				TrayLayerScript trayTwo = null;
				foreach (TrayLayerScript tray in mainLayer.trays) {
					if(tray.foodUnitSize == 1){
						trayTwo = tray;
					}else if(tray.foodUnitSize == 2){
						trayOne = tray;
					}
				}
				// Setting the winner one above the other's count makes them alternate: counts 0
				// and 0 pick the size 2 tray (now 1), then the size 1 tray (0 < 1, now 2).
				if(trayTwo.foodReplacedCount < trayOne.foodReplacedCount){
					trayToReplace = trayTwo;
					trayToReplace.foodReplacedCount = trayOne.foodReplacedCount+1;
				}else{
					trayToReplace = trayOne;
					trayToReplace.foodReplacedCount = trayTwo.foodReplacedCount+1;
				}
				questionInProgress = true;
				trayToReplace.replaceAllFoodItems();
			} else {
				questionInProgress = false;
				conditionalEventsTested = false;
			}        
		}
		eventsQueue.Clear ();
    }
	/// <summary>
	/// Reopens the gate so the next event callback may create a question.
	/// </summary>
	public void makeNewQuestionPossible(){
		questionInProgress = false;
		conditionalEventsTested = false;
	}
    /// <summary>
    /// Records a wrong answer under the event's difficulty. The round ends only when the event is
    /// "e1" or every tray is empty; otherwise no flags change here.
    /// </summary>
    public void questionFailed(BWPQuestion _question, GameObject _container)
    {
        BWPicnicDataManager.changeBubbleColorId();
        Hashtable eventDict = _question.eventDictionary;
        Hashtable mEventDictionary = eventDict;
        int foodType = (int)mEventDictionary["type"];
        string type = "easy";
        if (foodType == 1)
        {
            type = "basic";

        }
        else if (foodType == 2)
        {
            type = "easy";
        }
        else if (foodType == 3)
        {
            type = "medium";
        }
        else if (foodType == 4)
        {
            type = "hard";
        }
        dataManager.updateAnswersWithType(type, _question.detailReportType,  false);
        if((string)_question.eventDictionary["name"] == "e1" || checkAllTraysAreEmpty()){
        	finalQuestionFailed = true;
        	questionInProgress = false;
        	conditionalEventsTested = false;
        	eventsQueue.Clear();
        	return;
        }
    }
	/// <summary>
	/// Removes the whole set through its main question and always reopens the gate and empties the
	/// queue, unlike questionFailed.
	/// </summary>
	public void questionInvalidated(BWPQuestion _question, GameObject _container){
        mainLayer.removeGuideTutorial();
		BWPicnicDataManager.changeBubbleColorId();
		Debug.Log("Quesiton is invalidated");
		if((string)_question.eventDictionary["name"] == "e1" || checkAllTraysAreEmpty()){
			finalQuestionFailed = true;
		}
		if (_question.isPArallelQuestion){
			_question.mainQuestion.removeQuestion();
		}else{
			_question.removeQuestion();
		}
		
		questionInProgress = false;
		conditionalEventsTested = false;
		eventsQueue.Clear();
	}
    /// <summary>
    /// The container drops its question either way, but only a main question's expiry reopens the
    /// gate and can end the round; an expired parallel question leaves the flags as they are.
    /// </summary>
    public void questionExpired(BWPQuestion _question, GameObject _container)
    {
        BWPicnicDataManager.changeBubbleColorId();
        _container.SendMessage("removeQuestion");
		if (_question.isPArallelQuestion==false) {
       		questionInProgress = false;
			conditionalEventsTested =false;
       		eventsQueue.Clear();
			if((string)_question.eventDictionary["name"] == "e1" || checkAllTraysAreEmpty()){
				finalQuestionFailed = true;
			}
		}
    }
	void createQuestionForEventDictionary(Hashtable _event)
	{
		if(finalQuestionFailed){
			return;
		}
		// Runs only when no question is showing and the board has not been scanned since the last
		// reset.
		if(questionInProgress==false && conditionalEventsTested == false)
		{
			Hashtable questionDictionary=null;
			Hashtable eventDictionary = null; 
			// Returning here leaves conditionalEventsTested false, so the next callback tries
			// again with whatever has been queued.
			if(eventsQueue.Count == 0){
				return;
			}
			int count = 0;
			// The board scan adds events derived from the current plates and trays to the queue
			// before the draw.
			if(conditionalEventsTested == false){
				conditionalEventsTested =true;
				checkAllConditionalEvents();
			}
			// The int overload excludes the upper bound, so the draw is 1 to 99.
			int desiredEvent = UnityEngine.Random.Range(1, 100);

            // A draw landing on an empty band is redrawn; an event with no level question retries
            // with the same number, which picks another event of that band. Tries stop at 12 or
            // once count exceeds the queue size, so a queue of 3 allows at most 4.
            do
            {
				count++;
                 eventDictionary = filterDesiredEventsWithProbability(desiredEvent);
				if(eventDictionary == null){
					desiredEvent = UnityEngine.Random.Range(1, 100);
				}else{
					questionDictionary = questionDictionaryForEvent(eventDictionary);
				}
                
            } while (questionDictionary == null && count < 12 && count <= eventsQueue.Count);
			// Reopens the scan so a later callback can retry; the queue is kept.
			if (questionDictionary == null) {
				conditionalEventsTested = false;
				return;
			}
			bool success = true;
			count = 0;
			// askQuestion re-randomises container and food on each call, so up to 10 attempts use
			// the same dictionaries.
			do{
				success = askQuestion(eventDictionary,questionDictionary);
				count ++;
			}while (success==false && count<10);

		}
	}
	/// <summary>
	/// Keeps only the event's question ids that the current level allows, then picks one at random;
	/// Intersect also drops duplicate ids. Returns null when none match.
	/// </summary>
	Hashtable questionDictionaryForEvent(Hashtable _eventDict)
	{
		System.Collections.ArrayList questionsIds = _eventDict["questions"] as System.Collections.ArrayList;
		List<string> enumListForQuestionIds = new List<string>();
		foreach (string questionId in questionsIds) {
			enumListForQuestionIds.Add(questionId);
		}
		List<string> commonQuestions = dataManager.level.questions.Intersect(enumListForQuestionIds).ToList();
		if(commonQuestions.Count()>0){
			int randQuestionIndex = UnityEngine.Random.Range(0, commonQuestions.Count());
			string questionId = commonQuestions[randQuestionIndex];
			Hashtable questionDict = (Hashtable) questions[questionId];
			return questionDict;
		}
		return null;
		
	}
	GameObject getContainer(Hashtable eventDict,Hashtable questionDict,bool isParallel)
	{
	
		if(questionDict==null){
			Debug.Log("question dictionary is null");
		}
		// Starting point is the container the event was registered with, which may be null.
		GameObject mContainer= (GameObject)eventDict["container"];
		bool notFoundContainer = true;
	 	// For parallel questions, a "shouldBeEmpty" plate question returns the first empty plate
	 	// straight away, skipping all rules below. Otherwise the first plate whose
	 	// plateIndexNumber is not already staged is used.
	 	if (isParallel == true) {
			if((string)questionDict["askedBy"] == "plate"){
				foreach (PlateLayerScript plate in mainLayer.plates) {
					if(questionDict.Contains("shouldBeEmpty")){
						if(plate.foods.Count == 0){
							return plate.gameObject;
						}
					}				
				}
				for(int i=0;i<mainLayer.plates.Length;i++){
					PlateLayerScript plate = mainLayer.plates[i];
					
					notFoundContainer = true;
					foreach(string containerKeyy in containersAndQuestionsDictionary.Keys){
						if(containersAndQuestionsDictionary[containerKeyy] is GameObject){
							GameObject _container = (GameObject)containersAndQuestionsDictionary[containerKeyy];
							PlateLayerScript platee = _container.GetComponent<PlateLayerScript>();
							if(platee != null && plate.plateIndexNumber == platee.plateIndexNumber){
								notFoundContainer = false;
								break;
							}
						}
						
					}
					if( notFoundContainer == true){
						Debug.Log("Parallel plate With Index" + plate.plateIndexNumber);
						mContainer= plate.gameObject;
						break;
					}				
				}
			}else if((string)questionDict["askedBy"] == "tray"){
				foreach(TrayLayerScript trayRand in mainLayer.trays){
					notFoundContainer = true;
					foreach(string containerKeyy in containersAndQuestionsDictionary.Keys){
						if(containersAndQuestionsDictionary[containerKeyy] is GameObject){
							GameObject containerr = (GameObject)containersAndQuestionsDictionary[containerKeyy];
							TrayLayerScript trayy = containerr.GetComponent<TrayLayerScript>();
							if(trayRand == trayy){
								notFoundContainer = false;
								break;
							}
						}
					}
					if( notFoundContainer == true){
						mContainer= trayRand.gameObject;
						break;
					}			
				}
			}
		}
		// These rules apply to main and parallel questions alike; containers are recognised by the
		// GameObject names "Plate" and "tray".
		if((string)questionDict["askedBy"] == "table"){
			mContainer = mainLayer.gameObject;
		}
		else if((string)questionDict["askedBy"] == "plate"){
			if(mContainer == null || mContainer.name != "Plate"){
				// A random plate replaces a container that is not a plate: with 3 plates, a draw
				// of 500 gives 500 % 3 = 2. A valid "indexNumber" then overrides the choice.
				int randIndexPlate = UnityEngine.Random.Range(1, 1000) % mainLayer.plates.Count();
				PlateLayerScript plate = mainLayer.plates[randIndexPlate];
				mContainer = plate.gameObject;
			}
			if(questionDict.ContainsKey("indexNumber")){
				int plateIndex = (int)questionDict["indexNumber"];
				if(plateIndex < mainLayer.plates.Count()){
					PlateLayerScript plate = mainLayer.plates[plateIndex];
					mContainer = plate.gameObject;
				}
			}
		}
		else if((string)questionDict["askedBy"] == "tray"){
			if(mContainer == null || mContainer.name != "tray"){
				int randIndexTray = UnityEngine.Random.Range(1, 1000) % mainLayer.trays.Count();
				mContainer = mainLayer.trays[randIndexTray].gameObject;
			}
			// "useOldContainer" reuses the tray whose trayIndexNumber equals the stored
			// LastTrayIndex.
			if(questionDict.ContainsKey("useOldContainer") && parallelFoodDictionary.ContainsKey("LastTrayIndex")){
				if((bool)questionDict["useOldContainer"]){
					int lastTrayIndex = (int)parallelFoodDictionary["LastTrayIndex"];
					if(lastTrayIndex < mainLayer.trays.Count()){
						foreach(TrayLayerScript tray in mainLayer.trays){
							if(tray.trayIndexNumber == lastTrayIndex){
								mContainer = tray.gameObject;
								break;
							}
						}
					}
				}
			}
			// Records the chosen tray for later "useOldContainer", "useOldContainerFood" and
			// getTotalFoodFromLastTray lookups; the container must carry a TrayLayerScript.
			TrayLayerScript trayLayerScript = mContainer.GetComponent<TrayLayerScript>();
			if(parallelFoodDictionary.ContainsKey("LastTrayIndex")){
				parallelFoodDictionary["LastTrayIndex"] = trayLayerScript.trayIndexNumber;
			}else{
				parallelFoodDictionary.Add("LastTrayIndex", trayLayerScript.trayIndexNumber);
			}
		}
		return mContainer;
	}
	FoodDataObject getFood(Hashtable eventDict, GameObject _container,Hashtable questionDict,bool isParallel)
	{	
		PlateLayerScript plateLayerScript = null; 
		TrayLayerScript tray = null;
		if(_container.name == "Plate"){
			plateLayerScript = _container.GetComponent<PlateLayerScript>();
		}
		else if(_container.name == "tray"){
			tray = _container.GetComponent<TrayLayerScript>();
		}
		// The event's own food is the default; parallel questions start from null and pick their
		// own.
		FoodDataObject foodDataObject = (FoodDataObject)eventDict["food"];
		if (isParallel==true) {
			foodDataObject = null;
		}
		// Specific-item rule: the tray's food comes first, then the last tray's food, then a
		// random item on the plate, then a random tray's food.
		if((bool)eventDict["specificItem"] || (string)questionDict["itemVariation"] == "specific")
		{
			if(tray != null){
				foodDataObject = FoodDataObject.foodDataWithType(tray.foodType);
			}
			if(questionDict.ContainsKey("useOldContainerFood"))
			{
				// Expects a tray question earlier in this session to have stored LastTrayIndex.
				int lastTrayIndex = (int)parallelFoodDictionary["LastTrayIndex"];
				foreach (TrayLayerScript trayz in mainLayer.trays) {
					if(trayz.trayIndexNumber == lastTrayIndex){
						foodDataObject = FoodDataObject.foodDataWithType(trayz.foodType);
						break;
					}
				}
			}
			if(foodDataObject == null){
				if(plateLayerScript != null && plateLayerScript.foods.Count()>0 ){
					int foodIndex = UnityEngine.Random.Range(1, 1000) % plateLayerScript.foods.Count;
					GameObject food = plateLayerScript.foods[foodIndex];
					FoodLayer foodLayer = food.GetComponent<FoodLayer>();
					foodDataObject = foodLayer.foodData;
				}
				if(foodDataObject == null){
					int randomTrayIndex = UnityEngine.Random.Range(1, 1000) % mainLayer.trays.Count();
					TrayLayerScript randomTray = mainLayer.trays[randomTrayIndex];
					foodDataObject = FoodDataObject.foodDataWithType(randomTray.foodType);
				}
			}
		}else{
			// Otherwise the food type of a random tray, or of the last chosen tray when
			// "useOldContainerFood" is set.
			int totalFood = mainLayer.trays.Count();
			int foodTypeRandomIndex = UnityEngine.Random.Range(1, 1000) % totalFood;
			if(questionDict.ContainsKey("useOldContainerFood"))
			{
				foodTypeRandomIndex = (int)parallelFoodDictionary["LastTrayIndex"];
				foreach (TrayLayerScript trayz in mainLayer.trays) {
					if(trayz.trayIndexNumber == foodTypeRandomIndex){
						foodDataObject = FoodDataObject.foodDataWithType(trayz.foodType);
						break;
					}
				}
			}else{
				TrayLayerScript trayFood = mainLayer.trays[foodTypeRandomIndex];
				foodDataObject = FoodDataObject.foodDataWithType(trayFood.foodType);
			}

		}
		// A table question with "foodPlateIndex" reuses the food last asked about on that plate.
		if (tray == null && plateLayerScript == null) {
			if(questionDict.ContainsKey("foodPlateIndex")){
				int plateIndex = (int)questionDict["foodPlateIndex"];
				PlateLayerScript plateLastAsked = mainLayer.plates[plateIndex];
				foodDataObject = FoodDataObject.foodDataWithType(plateLastAsked.lastSpecificFoodAsked);
			}
		}
		// The parent's getFood runs before askQuestion resets foodToUse, so it compares against
		// the previous question's food, while parallel questions compare against their own
		// parent's. "isSameFood" false picks the first tray whose food differs.
		bool flag = false;
		if(questionDict.ContainsKey("isSameFood"))
		{
			flag = (bool)questionDict["isSameFood"];
			
		}
		if(flag == true && foodToUse>0)
		{
			foodDataObject = FoodDataObject.foodDataWithType(foodToUse);
		}else if(flag == false && questionDict.ContainsKey("isSameFood")){
		foreach (TrayLayerScript trayFood in mainLayer.trays) {
			if(trayFood.foodType != foodToUse){
				foodDataObject = FoodDataObject.foodDataWithType(trayFood.foodType);
				break;
				}
			}
		}
		// A specific plate question with "indexNumber" asks about a random item on the plate, or a
		// random tray's food if the plate is empty, and stores it for later "foodPlateIndex"
		// lookups.
		if(plateLayerScript != null){
			if((string)questionDict["itemVariation"] == "specific" && questionDict.ContainsKey("indexNumber"))
			{
				if(plateLayerScript.foods.Count>0)
				{
					int foodIndex = (int)questionDict["indexNumber"];
					foodIndex = UnityEngine.Random.Range(0,plateLayerScript.foods.Count);
					GameObject food = plateLayerScript.foods[foodIndex];
					FoodLayer foodLayer = food.GetComponent<FoodLayer>();
				foodDataObject = foodLayer.foodData;
				}
				else
				{
					int totalFood = mainLayer.trays.Count();
		            int foodTypeRandomIndex = UnityEngine.Random.Range(1, 1000) % totalFood;
		            TrayLayerScript trayFood = mainLayer.trays[foodTypeRandomIndex];
		            foodDataObject = FoodDataObject.foodDataWithType(trayFood.foodType);

				}
				plateLayerScript.lastSpecificFoodAsked = foodDataObject.foodType;		
			}
		}
		return foodDataObject;
	}
	bool askQuestion(Hashtable eventDict,Hashtable questionDict)
	{
		// The main question's container is chosen first, and its food is chosen for that
		// container.
		GameObject containerQuestion = getContainer(eventDict,questionDict,false);
		FoodDataObject foodDataObject = getFood(eventDict,containerQuestion,questionDict,false);
		int numberOfParallelFoodCount = 0;
		bool allParallelAditionQuestion = false;
		// Counts untouched plate items of this food, meaning numberOfBitesLeft equals 2 *
		// foodUnitSize, so 4 bites for unit size 2, and reserves that count under the food type.
		if(questionDict.ContainsKey("allParallelAditionQuestion"))
		{
			allParallelAditionQuestion = (bool) questionDict["allParallelAditionQuestion"];
		}
		if(allParallelAditionQuestion)
		{
			
			foreach (PlateLayerScript platez in mainLayer.plates) {
				foreach (GameObject foodObject in platez.foods) {
					FoodLayer foodLayery = foodObject.GetComponent<FoodLayer>();
						
					if(foodLayery.foodData.foodType == foodDataObject.foodType && foodLayery.numberOfBitesLeft == 2* foodLayery.foodData.foodUnitSize)
					{
						numberOfParallelFoodCount++;
					}
				}					
			}
			parallelFoodDictionary[foodDataObject.foodType] = numberOfParallelFoodCount;
		}

		foodToUse = 0;
		BWPQuestion parentBWQuestion = BWPQuestion.QuestionWithData(questionDict,containerQuestion,foodDataObject,eventDict);
		// A null result means the question could not be built for this board; the gate reopens and
		// the caller may retry.
		if(parentBWQuestion == null)
		{
			parallelFoodDictionary.Clear();
			questionInProgress = false;
			conditionalEventsTested = false;
			return false;	
		}
		if (parentBWQuestion.questionFoodType > 0) {
			foodToUse = parentBWQuestion.questionFoodType;
		}
		bool success = true;
		// Hashtable.Add throws on an existing key, so the staging dictionary must be empty on
		// entry; the parallel failure path and the end of this method clear it.
		containersAndQuestionsDictionary.Add ("ParallelQestionContainer0", containerQuestion);
		containersAndQuestionsDictionary.Add ("ParallelQestion0", parentBWQuestion);
			System.Collections.ArrayList parallelBWQuestions = (System.Collections.ArrayList) questionDict["parallelQuestions"];	
			if(parallelBWQuestions !=null && parallelBWQuestions.Count > 0){
				if(parentBWQuestion.questionFoodType >0){
					// The parent's quantity plus the counted untouched items replaces the
					// reservation: number 3 and 2 untouched items give 5.
					int foodQuantity = parentBWQuestion.number + numberOfParallelFoodCount;
					parallelFoodDictionary.Remove(parentBWQuestion.questionFoodType);
					parallelFoodDictionary.Add(parentBWQuestion.questionFoodType,foodQuantity);

				}
				parentBWQuestion.isPArallelQuestion = false;
				int q = 0;
				foreach (Hashtable parallelQuestionDictionary in parallelBWQuestions) {
					// Parallel containers skip those already staged, so each question in a set
					// tends to get its own plate or tray.
					GameObject containerQuestionParallel = getContainer(eventDict,parallelQuestionDictionary,true);
					FoodDataObject foodObj = getFood(eventDict,containerQuestionParallel,parallelQuestionDictionary,true);			
					if(parallelQuestionDictionary.Contains("isSameFood") && foodToUse > 0 && (bool)parallelQuestionDictionary["isSameFood"])
					{
						foodObj = foodDataObject;
					}
					BWPQuestion parallelBWQuestion = BWPQuestion.QuestionWithData(parallelQuestionDictionary, containerQuestionParallel, foodObj, eventDict);
					// One unbuildable parallel question cancels the whole set, including the
					// already built parent.
					if(parallelBWQuestion == null)
					{
						success = false;
						parallelFoodDictionary.Clear();
						containersAndQuestionsDictionary.Clear();
						parentBWQuestion.removeQuestion();
						questionInProgress = false;
						conditionalEventsTested = false;
						return false;
					}
					if(parallelQuestionDictionary.Contains("sameQuantity")){
						parallelBWQuestion.number = parentBWQuestion.number;
					}
					parallelBWQuestion.mainQuestion = parentBWQuestion;
					parallelBWQuestion.isPArallelQuestion = true;
					q++;
					// For an exchange question each parallel question remembers the parent's plate
					// index, so the parent's container must be a plate.
					if(parentBWQuestion.isExchangeQuestion){
						PlateLayerScript plateLayerSrispt = parentBWQuestion.container.GetComponent<PlateLayerScript>();
						parallelBWQuestion.previousContainerIndex = plateLayerSrispt.plateIndexNumber;
					}
					// Numbering from 1 matches the i+1 keys read when the set is shown below.
					containersAndQuestionsDictionary.Add ("ParallelQestionContainer"+q, containerQuestionParallel);
					containersAndQuestionsDictionary.Add ("ParallelQestion"+q, parallelBWQuestion);
					parentBWQuestion.parallelQuestions.Add(parallelBWQuestion);
					// Reservations add up per food type: a parent of type 2 with number 3 gives
					// {2: 3}, and a parallel question of type 2 with number 1 makes it {2: 4}.
					if(parallelBWQuestion.questionFoodType >0){
						int foodQuantity = 0;
						if(parallelFoodDictionary.ContainsKey(parallelBWQuestion.questionFoodType)){
							foodQuantity = (int)parallelFoodDictionary[parallelBWQuestion.questionFoodType];
							parallelFoodDictionary.Remove(parallelBWQuestion.questionFoodType);
						}
						
						foodQuantity = foodQuantity + parallelBWQuestion.number;
						
						parallelFoodDictionary.Add(parallelBWQuestion.questionFoodType,foodQuantity);
					}
				}
	
		}
	
		if(success == true && parentBWQuestion !=null)
		{
			// The parent is shown first, then each parallel question in list order, each told its
			// container.
			containerQuestion.SendMessage("setQuestion",parentBWQuestion);
			parentBWQuestion.container = containerQuestion;
			questionInProgress = true;
			eventsQueue.Clear();

			for (int i = 0; i < parentBWQuestion.parallelQuestions.Count; i++) {
		    GameObject containerObject = (GameObject)containersAndQuestionsDictionary["ParallelQestionContainer" +(i+1)];
			 BWPQuestion bWQuestion = (BWPQuestion) containersAndQuestionsDictionary["ParallelQestion" +(i+1)];
			containerObject.SendMessage("setQuestion",bWQuestion);
			bWQuestion.container = containerObject;
			}
		
		}else{
			parallelFoodDictionary.Clear();
			questionInProgress = false;
			conditionalEventsTested = false;
			return false;
		}
		// Staging is cleared, but reservations stay so checkForFoodValidation can subtract them
		// while the question is active.
		containersAndQuestionsDictionary.Clear ();
		Debug.Log ("Type = " + parentBWQuestion.type+
			"number = " + parentBWQuestion.number+ "foodType = " + 
			parentBWQuestion.questionFoodType);
		return true;
	}
	/// <summary>
	/// Maps a 1 to 99 draw onto consecutive bands sized by the level's weights. With weights 40,
	/// 30, 20, 10: 1 to 39 is basic, 40 to 70 easy, 71 to 90 medium, 91 to 99 hard. A band with no
	/// queued events, or a draw past all bands, gives null.
	/// </summary>
	Hashtable filterDesiredEventsWithProbability(int number)
	{
		List<Hashtable> basicEventsList = eventsQueue.Where (x => (int)x ["type"] == 1).ToList ();
		List<Hashtable> easyEventsList = eventsQueue.Where (x => (int)x ["type"] == 2).ToList ();
		List<Hashtable> mediumEventsList = eventsQueue.Where (x => (int)x ["type"] == 3).ToList ();
		List<Hashtable> hardEventsList = eventsQueue.Where (x => (int)x ["type"] == 4).ToList ();

		BWPLevelData level = dataManager.level;
		
		Hashtable result = null;
        if (number < level.basicEventProbability && level.basicEventProbability>0)
        {
			if(basicEventsList.Count>0 && level.basicEventProbability>0){
				result = basicEventsList [UnityEngine.Random.Range (0, basicEventsList.Count ())];	
			}
      	} else if (number >= level.basicEventProbability && number <= (level.basicEventProbability+level.easyEventProbability))
        {
			if(easyEventsList.Count>0 && level.easyEventProbability>0 ){
				result = easyEventsList [UnityEngine.Random.Range (0, easyEventsList.Count ())];		
			}
        } else if(number > level.easyEventProbability + level.basicEventProbability && number <= (level.basicEventProbability+level.mediumEventProbability + level.easyEventProbability))
        {
			if(mediumEventsList.Count>0 && level.mediumEventProbability>0){
				result = mediumEventsList [UnityEngine.Random.Range (0, mediumEventsList.Count ())];		
			}
        }else if(number > (level.easyEventProbability + level.basicEventProbability + level.mediumEventProbability) && (number <= level.basicEventProbability + level.mediumEventProbability + level.easyEventProbability+ level.hardEventProbability))
        {
			if(hardEventsList.Count>0 && level.hardEventProbability>0){
				result = hardEventsList [UnityEngine.Random.Range (0, hardEventsList.Count ())];					
			}
		}
		return result;
	}
	/// <summary>
	/// The definition is copied so the added food and container do not alter the shared plist data.
	/// Registering the same key twice queues two entries, raising its odds within its band.
	/// </summary>
	public void registerEvent(string eventKey,FoodDataObject food,GameObject container)
	{
		Hashtable eventDictionary = (Hashtable)events[eventKey];
		Hashtable eventDict = new Hashtable(eventDictionary);
		if (food!=null) {
			eventDict.Add("food",food);
		}
		if (container!=null) {
			eventDict.Add("container", container);
		}
		eventsQueue.Add(eventDict);
	}
	public void addEventToQueForDictionray(Hashtable eventDictionary)
	{

	}
	public void allTraysEmpty()
	{
		bool mEventOccured = false;
		if (mEventOccured)
		{
			registerEvent ("e1",null, null);
		}
	}
	void failedFinalQuestion()
	{
	}
	/// <summary>
	/// Queues the empty-plate events without trying to ask a question.
	/// </summary>
	public void plateIsEmpty(FoodDataObject lastFood,GameObject _plate)
	{
		registerEvent ("e4", lastFood, _plate.gameObject);
		registerEvent ("e401", lastFood, _plate.gameObject);
		registerEvent ("e402", lastFood, _plate.gameObject);
	}
	/// <summary>
	/// Queues events for the plate's new food, then tries to ask a question.
	/// </summary>
	public void foodAddedToPlate(FoodDataObject _food, GameObject _Plate)
	{
			registerEvent("e26", _food, _Plate);
			registerEvent("e27", _food, _Plate);
			registerEvent("e2601", _food, _Plate);			
		createQuestionForEventDictionary(null);
	}
	public void foodEatenFromPlate(FoodDataObject _food, GameObject _Plate)
	{
		// The plate is checked after the item has left it, so eating the last item also queues the
		// empty-plate events.
		PlateLayerScript plateLayerScript = _Plate.GetComponent<PlateLayerScript>();
		if(plateLayerScript.foods.Count == 0){
			plateIsEmpty(_food, _Plate);
		}
		registerEvent("e28", _food, plateLayerScript.gameObject);
		createQuestionForEventDictionary(null);

	}
	/// <summary>
	/// Queues events only; they wait for the next callback that tries to ask a question.
	/// </summary>
	public void foodRemovedFromPlate(FoodDataObject _food, GameObject _Plate)
	{
		PlateLayerScript plateLayerScript = _Plate.GetComponent<PlateLayerScript>();
		if(plateLayerScript.foods.Count == 0){
			plateIsEmpty(_food, _Plate);
		}
	}
	public void foodRemovedFromTray(FoodDataObject _food, GameObject _tray)
	{
		// An emptied tray calls allTraysEmpty; e6 is queued either way, with no attempt to ask a
		// question.
		TrayLayerScript trayLayerScript = _tray.GetComponent<TrayLayerScript>();
		if(trayLayerScript.foods.Count == 0){
			allTraysEmpty();
		}
		registerEvent("e6", _food, _tray.gameObject);

	}
	
	/// <summary>
	/// LINQ Intersect uses default equality and yields distinct values in array1's order.
	/// </summary>
	public ArrayList arrayIntersection(ArrayList array1,  ArrayList array2)
	{
		object[] commonValues = array1.ToArray().Intersect(array2.ToArray()).ToArray();
		ArrayList array = new ArrayList();
		array.AddRange(commonValues);
		return array;
	}
	/// <summary>
	/// Idle-board events use the table as their container.
	/// </summary>
	public void noInteraction()
	{
		registerEvent ("e7",null, mainLayer.gameObject);
		registerEvent ("e701",null, mainLayer.gameObject);
		createQuestionForEventDictionary(null);
	}
	public void noInteractionWithTray(GameObject _tray)
	{
		registerEvent ("e9", null, _tray);
		TrayLayerScript trayLayerScript = _tray.GetComponent<TrayLayerScript>();
		// e1301 is queued only when the idle tray still holds food.
		if(trayLayerScript.foods.Count > 0){
			registerEvent ("e1301", null, _tray.gameObject);
		}
		createQuestionForEventDictionary(null);
	}
	public void noInteractionWithPlate(GameObject _plate)
	{

		registerEvent ("e5", null, _plate);
		createQuestionForEventDictionary(null);
	}
	void allPlatesAreEmpty()
	{
		
	}
	/// <summary>
	/// Snapshot of the whole board, run once per gate cycle before a draw; many events are
	/// registered repeatedly, once per matching plate or tray.
	/// </summary>
	public void checkAllConditionalEvents()
	{
		FoodDataObject foodDataObject = null;
		string eventKey = null;
		foreach (PlateLayerScript plate in mainLayer.plates) {
			// For an empty plate: when every plate is empty, e10 and e1001 are queued. The first
			// plate holding a single food type adds e11 on the empty plate and e1101 on that
			// plate.
			if(plate.foods.Count == 0){
				if(checkAllPlatesAreEmpty()){
					eventKey = "e10";
					if(plate.lastFoodType > 0){
						foodDataObject = FoodDataObject.foodDataWithType(plate.lastFoodType);
					}
					registerEvent(eventKey, foodDataObject, plate.gameObject);
					registerEvent("e1001", foodDataObject, plate.gameObject);
				}
				foreach (PlateLayerScript plateSingleFood in mainLayer.plates) {
					if (plateSingleFood.containsOneTypeOfFood()){
						GameObject food = plateSingleFood.foods[0];
						FoodLayer foodLayer = food.GetComponent<FoodLayer>();
						foodDataObject = foodLayer.foodData;
						eventKey = "e11";
						registerEvent(eventKey, foodDataObject, plate.gameObject);
						registerEvent("e1101", foodDataObject, plateSingleFood.gameObject);
						break;
					}
				}

				foodDataObject = null;
				if(plate.lastFoodType > 0){
					foodDataObject = FoodDataObject.foodDataWithType(plate.lastFoodType);
				}
				registerEvent("e4", foodDataObject, plate.gameObject);
				registerEvent("e401", foodDataObject, plate.gameObject);
				registerEvent("e402", foodDataObject, plate.gameObject);
				registerEvent("e403", foodDataObject, plate.gameObject);
			}else{
				// A non-empty plate queues e26, e27 and e2601 for one of its items picked at
				// random.
				int foodRandomIndex = UnityEngine.Random.Range(0, plate.foods.Count);
				GameObject food = plate.foods[foodRandomIndex];
				FoodLayer foodLayer = food.GetComponent<FoodLayer>();
				foodDataObject = foodLayer.foodData;
				registerEvent("e26", foodDataObject, plate.gameObject);
				registerEvent("e27", foodDataObject, plate.gameObject);
				registerEvent("e2601", foodDataObject, plate.gameObject);
			}
		}
		foreach (PlateLayerScript plate in mainLayer.plates) {
			// A mixed plate with more than one item queues e13, and e30 too if some plate is
			// empty.
			if (plate.containsOneTypeOfFood() == false && plate.foods.Count>1) {
				foodDataObject = FoodDataObject.foodDataWithType(plate.lastFoodType);
				registerEvent("e13", foodDataObject, plate.gameObject);
				foreach (PlateLayerScript plateNEw in mainLayer.plates) {
					if(plateNEw.foods.Count == 0){
						registerEvent("e30", foodDataObject, plate.gameObject);
						break;
					}
				}
			}
			if (plate.containsOneTypeOfFood()) {
				foodDataObject = FoodDataObject.foodDataWithType(plate.lastFoodType);
				registerEvent("e12", foodDataObject, plate.gameObject);
			}

            foodDataObject = FoodDataObject.foodDataWithType(plate.lastFoodType);
			// These board-wide checks are repeated for every plate, so e17, e18, e29 and e28 are
			// queued once per plate when they hold.
			bool allPlatesHaveDifferentItems = mainLayer.allPlatesHaveDifferentItems();
            bool allPlatesHaveSubsequentItem = mainLayer.allPlatesHaveSingleTypeOfFood();
			bool allPlatesHaveSameItems = mainLayer.allPlatesHaveSameItems();
            if (allPlatesHaveDifferentItems)
            {
				registerEvent("e17", foodDataObject, plate.gameObject);
				registerEvent("e18", foodDataObject, plate.gameObject);
				if(allPlatesHaveSubsequentItem){
					registerEvent("e29", foodDataObject, plate.gameObject);
				}
            }
			if (allPlatesHaveSubsequentItem && allPlatesHaveSameItems)
            {
				registerEvent("e28", foodDataObject, plate.gameObject);
            }

		}
		bool allTraysAreEmpty = true;
		foreach (TrayLayerScript tray in mainLayer.trays) {
			if(tray.foods.Count > 0){
				allTraysAreEmpty = false;
				// A tray holding a multiple of 3 items, such as 6, queues e15 with its food; an
				// empty plate queues another e15 without food.
				if(tray.foods.Count%3 == 0){
					foodDataObject = FoodDataObject.foodDataWithType(tray.foodType);
					registerEvent("e15", foodDataObject, tray.gameObject);
				}
				foreach (PlateLayerScript plate in mainLayer.plates) {
					if(plate.foods.Count ==0){
						registerEvent("e15", null, tray.gameObject);
						break;
					}
				}
			}
		}
		// With no tray holding food, e15 is queued with neither food nor container.
		if(allTraysAreEmpty){
			registerEvent("e15", null, null);
		}

        
	}

	public int getCurrentLevelNumber()
	{
		return dataManager.currentLevel;
	}
	/// <summary>
	/// Returns true when there are no plates at all.
	/// </summary>
	bool checkAllPlatesAreEmpty()
	{
		foreach (PlateLayerScript plate in mainLayer.plates) {
			if (plate.foods.Count>0 ) {
				return false;
			}
		}
		return true;
	}
	public int totalFoodFromLastTray()
	{
		return 0;
	}
	/// <summary>
	/// Counts food of one type outside the given container: every tray item plus untouched plate
	/// items, less the quantity reserved for the active question. A tray of 4, one untouched plate
	/// item and 3 reserved give 2. A missing key reads as null, so nothing is subtracted.
	/// </summary>
	public int checkForFoodValidation(int foodType, int desireQuantity, GameObject _container)
	{
		int totalfoodQuantity = 0;
		foreach (TrayLayerScript tray in mainLayer.trays) {
			if(tray.gameObject != _container){
				if (tray.foodType == foodType)
				{
					totalfoodQuantity+=tray.foods.Count;
				}
			}
			}
		foreach (PlateLayerScript plate in mainLayer.plates) {
			if(plate.gameObject != _container){
				foreach (GameObject food in plate.foods) {
					FoodLayer foodLayer = food.GetComponent<FoodLayer>();
					
					if(foodLayer.foodData.foodType == foodType && foodLayer.numberOfBitesLeft == 2* foodLayer.foodData.foodUnitSize)
					{
						totalfoodQuantity++;
					}
				}
			}
		}
		if (parallelFoodDictionary[foodType] != null) {
			int parallel_quantity = (int)parallelFoodDictionary[foodType];
			totalfoodQuantity = totalfoodQuantity - parallel_quantity;
		}
		return totalfoodQuantity;
	}
	public int getTotalFoodFromLastTray()
	{
		// Requires LastTrayIndex to be stored. Trays are matched by trayIndexNumber; if none
		// matches, the value is used as a position in the trays array.
		int lastTrayIndex = (int)parallelFoodDictionary["LastTrayIndex"];
		foreach (TrayLayerScript tray in mainLayer.trays) {
			if(tray.trayIndexNumber == lastTrayIndex){
				return tray.foods.Count;
			}
		}
		TrayLayerScript trayLayerScript = mainLayer.trays[lastTrayIndex];
		return trayLayerScript.foods.Count;
		
	}
	/// <summary>
	/// Returns true when there are no trays.
	/// </summary>
	bool checkAllTraysAreEmpty()
	{
		bool allTraysAreEmpty = true;
		foreach (TrayLayerScript tray in mainLayer.trays) {
			if(tray.foods.Count>0){
				allTraysAreEmpty = false;
				break;
			}
		}
		return allTraysAreEmpty;
	}
}
