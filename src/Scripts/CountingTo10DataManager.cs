/*
 * Loads per-level settings for a counting game, picks the number and fish types for each question,
 * and tracks per-number results to decide mastery and level changes. The constructor reads the
 * level table, loads saved results and the current level through CoreDataManager, then runs
 * fetchLevelData and fetchNextQuestionData. calculateItemResult updates the record for
 * numberToCount. When every Available number is mastered, it goes through calculateLevelResult to
 * levelCompleteWithThreshold, which moves the level, resets the per-level counters and saves;
 * otherwise it only saves. allCategoriesCoreData is changed in place and handed back to
 * coreManager in saveData.
 */
using UnityEngine;
using System.Collections;

public class CountingTo10DataManager
{
	public int currentCategoryID = 62;
	public string currentCategory = "Counting upto 10";
	public AGGameIndex gameIndex= AGGameIndex.k_FishWorld_CountingUpto10;
	
	/// <summary>
	/// Level settings keyed "level1", "level2" and so on, each a Hashtable of named values.
	/// </summary>
	Hashtable allLevels;
	
	#region Current Level Properties
	public int currentLevel = 1;
	float easyThreshold;
	float hardThreshold;
	int failEasyGoto;
	int succeedHardGoto;
	#endregion
	
	#region Current Question Properties
	int minQuestions;
	int maxQuestions;
	public bool segmentedBus;
	bool timeLimit;
	public int busesAtOneTime;
	public int typeOfFishes;
	public int wavesPerQuestion;
	public bool fishNumbered;
	public int extraOptions;	
	ArrayList availableNumbers;
	public int numberToCount;
	public string[] selectedCharacterTypes;
	public string[] remainingCharacterTypes;

	#endregion
	
	#region Constructor
	Hashtable allCategoriesCoreData;
	CoreDataManager coreManager;
	
	/// <summary>
	/// The order matters: fetchLevelData needs currentLevel from coreManager, and
	/// fetchNextQuestionData needs the typeOfFishes that fetchLevelData sets.
	/// </summary>
	public CountingTo10DataManager(string progressionFile)
	{
		CategoriesData catData = CategoriesData.getSharedData(progressionFile);
		Hashtable temp = catData.getGameDataForIndex(gameIndex);
		allLevels = (Hashtable)temp["SeaSchoolGameData"];		
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
		currentLevel = coreManager.getCurrentLevel();
		fetchLevelData();		
		fetchNextQuestionData();
	}
	#endregion
	
	public void fetchLevelData()
	{
		if(allLevels == null)
		{
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}
		
		// For example, level 3 reads "level3". A missing level falls back to "level1"; if that is
		// missing too, every field keeps its previous value.
		string key = string.Format("level{0}",currentLevel);
		Hashtable currentLevelData = (Hashtable)allLevels[key];
		
		if(currentLevelData == null)
		{
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			currentLevelData = (Hashtable)allLevels["level1"];
			if(currentLevelData == null)
			{
				Debug.Log("Exception: not data for any level available ... terminate");
				return;				
			}
		}
		
		easyThreshold = GetAsFloat(currentLevelData["EasyThreshold"]);
		hardThreshold = GetAsFloat(currentLevelData["HardThreshold"]);
		failEasyGoto = GetAsInt(currentLevelData["FailEasyGoto"]);
		succeedHardGoto = GetAsInt(currentLevelData["SucceedHardGoto"]);
		minQuestions = GetAsInt(currentLevelData["MinQ"]);
		maxQuestions = GetAsInt(currentLevelData["MaxQ"]);
		segmentedBus = true;
		// Unlike GetAsInt, these direct casts throw when the key is missing or holds a non-bool.
		timeLimit = (bool)currentLevelData["TimeLimit"];
		busesAtOneTime = GetAsInt(currentLevelData["BusesAtOneTime"]);
		typeOfFishes = GetAsInt(currentLevelData["FishTypes"]);
		wavesPerQuestion = GetAsInt(currentLevelData["WavesPerQuestion"]);
		fishNumbered = (bool)currentLevelData["FishNumbered"];
		
		int minOptions = GetAsInt(currentLevelData["MinExtraOptions"]);
		int maxOptions = GetAsInt(currentLevelData["MaxExtraOptions"]);
		// The integer Random.Range excludes its upper bound, so min 1 and max 3 gives 1 or 2.
		extraOptions = Random.Range(minOptions,maxOptions);			
		
		availableNumbers = (ArrayList)currentLevelData["Available"];
		
		// Ensures at least one fish type per bus in every wave. For example, 2 buses, 3 waves and
		// FishTypes 4 end as 6.
		if(typeOfFishes < busesAtOneTime)
		{
			typeOfFishes = busesAtOneTime;
		}
		
		if(typeOfFishes < busesAtOneTime * wavesPerQuestion)
		{
			typeOfFishes = busesAtOneTime * wavesPerQuestion;
		}
	}
	
	public void fetchNextQuestionData()
	{
		// The upper bound is exclusive, so the number is 2 through 9.
		numberToCount =Random.Range(2,10);
		// Nine types exist, so typeOfFishes must be at most 9 for the arrays below to be sized.
		string[] allBusTypes = new string[]{"Blue_CuttleFish","Green_CuttleFish","Yellow_CuttleFish","Red_CuttleFish","Purple_CuttleFish","Blue_Squid","Pink_Squid","Green_Squid","Yellow_Squid"};
		shuffleArray(allBusTypes);
		
		// After shuffling, the first typeOfFishes entries are selected and the rest are remaining;
		// for example, 6 gives 6 selected and 3 remaining.
		selectedCharacterTypes = new string[typeOfFishes] ;
		remainingCharacterTypes = new string[allBusTypes.Length-typeOfFishes];
		
		for(int i = 0; i < typeOfFishes ; i ++)
		{
			selectedCharacterTypes[i] = allBusTypes[i];
		}
		int x1 =0;
		for(int j = typeOfFishes; j < allBusTypes.Length; j ++)
		{
			remainingCharacterTypes[x1] = allBusTypes[j];
			x1++;
		}
	}
	
	/// <summary>
	/// Adds attempts and corrects both to the per-level counters and to the lifetime totals of the
	/// current number's record, keyed by its string form ("7" for 7). Returns false without changes
	/// when there is no core manager or no record.
	/// </summary>
	public bool calculateItemResult(int attempts, int corrects)
	{
		if(coreManager == null) return false;
		//check if current number mastered
		string key = string.Format("{0}",numberToCount); // key will be the number
		Hashtable resultHash = (Hashtable)allCategoriesCoreData[key];
		
		if(resultHash == null) return false;  	// if nothing found its problem 		
		
		int qPlayed 		= GetAsInt(resultHash["questionsPlayed"]);
		int currentAttempts = GetAsInt(resultHash["levelAttempts"]);
		int currentCorrects = GetAsInt(resultHash["levelCorrects"]);
		
		int totalPlayed    = GetAsInt(resultHash["totalQuestionsPlayed"]);
		int attemptedCount = GetAsInt(resultHash["attempted"]);
		int solvedCount    = GetAsInt(resultHash["solved"]);
		bool masteredFlag = (bool)resultHash["hasMastered"];
		
		qPlayed++;
		currentAttempts += attempts;
		currentCorrects += corrects;
		totalPlayed++;
		attemptedCount += attempts;
		solvedCount += corrects;
		// The level accuracy for this number, for example 4 corrects of 5 attempts gives 0.8.
		float localThreshold = (float)currentCorrects/(float)currentAttempts;
		
		// Mastery is re-judged on every question once minQuestions is reached, so it can flip back
		// to false; reaching maxQuestions forces it true. For example, with min 3, max 6 and easy
		// 0.7, 2 of 4 after the third question is not mastered, but the sixth question marks it
		// mastered anyway.
		if(qPlayed >= minQuestions)
		{
			if(localThreshold < easyThreshold)
			{
				masteredFlag = false;			
			}else{
				masteredFlag = true;			
			}
		}		
		
		if(qPlayed >= maxQuestions)
		{
			masteredFlag = true;
		}
		
		resultHash["totalQuestionsPlayed"] = totalPlayed;
		resultHash["attempted"] = attemptedCount;
		resultHash["solved"] = solvedCount;
	
		resultHash["questionsPlayed"] = qPlayed;
		resultHash["levelAttempts"] = currentAttempts;
		resultHash["levelCorrects"] =  currentCorrects;
		resultHash["hasMastered"] = masteredFlag;	

		bool levelComplete = true;
		
		// The level is complete only when every Available number has hasMastered set; the first
		// unmastered one stops the scan.
		for(int i = 0; i < availableNumbers.Count ; i++)
		{
			int number = GetAsInt(availableNumbers[i]);
			key = string.Format("{0}",number);
			resultHash = (Hashtable)allCategoriesCoreData[key];
			bool  mastered = (bool)resultHash["hasMastered"];
			if(!mastered)
			{
				levelComplete = false;
				break;
			}
		}
		
		if(levelComplete)
		{
			calculateLevelResult();
		}else{
			saveData();
		}
		return levelComplete;
	}
		
	/// <summary>
	/// Sums the per-level counters over the current level's Available numbers to get one accuracy
	/// for the whole level.
	/// </summary>
	void calculateLevelResult()
	{
		//calculate the average from all of the mastered items
		
		string key = string.Format("level{0}",currentLevel);
		Hashtable data = (Hashtable)allLevels[key];
		ArrayList availables = (ArrayList)data["Available"];
		
		int LevelAttemptedCount =0;
		int LevelCorrectsCount =0;
		
		// The foreach unboxes each entry as int directly, so the list must hold ints here, unlike
		// the GetAsInt path above.
		foreach(int number in availables)
		{
			Hashtable resultHash = (Hashtable)allCategoriesCoreData[number.ToString()];
			LevelAttemptedCount += GetAsInt(resultHash["levelAttempts"]);
			LevelCorrectsCount += GetAsInt(resultHash["levelCorrects"]);
		}
		float localThreshold = (float)LevelCorrectsCount/(float)LevelAttemptedCount;
		
		levelCompleteWithThreshold(localThreshold,LevelAttemptedCount,LevelCorrectsCount);
	}
	
	/// <summary>
	/// Three bands decide the move. Below easyThreshold goes to failEasyGoto and counts as not
	/// passed. From easy up to hard advances one level, unless already at the total. At or above
	/// hardThreshold goes to succeedHardGoto. For example, with easy 0.6 and hard 0.9, a score of
	/// 0.75 moves from level 4 to 5. News feeds fire only while the category status is 0.
	/// </summary>
	public void levelCompleteWithThreshold(float obtainedThreshold,int _levelAttempts,int _levelCorrects)
	{
		bool isThresholdPassed = true;
		int lastLevel = currentLevel;
		if(obtainedThreshold < easyThreshold)
		{
			//failed and go to Easier Level
			currentLevel = failEasyGoto;
			isThresholdPassed = false;
		}else if(obtainedThreshold >= easyThreshold && obtainedThreshold < hardThreshold)
		{
			//complete , go to next level
			if(currentLevel < coreManager.getTotalLevels())
			{
				currentLevel++;
				if(coreManager.getCategoryStatus() == 0)
					AGGameState.fireNewsFeedForSkill(currentCategory,currentCategoryID,lastLevel,AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}else if(obtainedThreshold >= hardThreshold)
		{
			//passed hardThreshold , go to Harder level
			currentLevel = succeedHardGoto;
			
			if(coreManager.getCategoryStatus()==0)
				AGGameState.fireNewsFeedForSkill(currentCategory,currentCategoryID,lastLevel,AGNewsFeedType.AGNewsFeedTypeLevel);
		}
		AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID,currentCategory,currentLevel,easyThreshold,hardThreshold,obtainedThreshold,isThresholdPassed,AGLevelSnapshotType.K_Percentage);
		
		coreManager.setCurrentLevel(currentLevel);
		// Comparing lastLevel means that finishing the final level sets the category status to 1
		// and fires the category feed once.
		if(lastLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0)
		{
			coreManager.setCategoryStatus(1);
			AGGameState.fireNewsFeedForSkill(currentCategory,currentCategoryID,lastLevel,AGNewsFeedType.AGNewsFeedTypeCategory);
		}
		
		Debug.Log("Level changed from:"+lastLevel+"to"+currentLevel+"on threshold" +obtainedThreshold);
		// Clears the counters before saving so the new level starts from zero. Thresholds and goto
		// values stay those of the old level until fetchLevelData runs again.
		resetLevelSpecificData();
		saveData();
		
		coreManager.LogProgressionData(lastLevel,currentLevel,obtainedThreshold, _levelAttempts, _levelCorrects);
	}
	
	/// <summary>
	/// Clears every number's per-level counters and mastery; the lifetime totals are kept.
	/// </summary>
	void resetLevelSpecificData()
	{
		foreach(string key in allCategoriesCoreData.Keys)
		{
			Hashtable resultHash = (Hashtable)allCategoriesCoreData[key];
			resultHash["questionsPlayed"] = 0;
			resultHash["levelAttempts"] = 0;
			resultHash["levelCorrects"] = 0;
			resultHash["hasMastered"] = false;
		}
	}
	
	/// <summary>
	/// Writes the level and the whole result dictionary back, then persists them.
	/// </summary>
	public void saveData()
	{
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();

	}
	
	/// <summary>
	/// Converts boxed numeric values from the data to float; null gives 0, and any other type is
	/// cast directly and throws unless it is a float.
	/// </summary>
	float GetAsFloat(object theObject)
	{
		if(theObject == null) return 0f;		
		else if(theObject.GetType() == typeof(int)) return (int)theObject;
		else if(theObject.GetType() == typeof(long)) return (long)theObject;
		else if(theObject.GetType() == typeof(float)) return (float)theObject;
		else if(theObject.GetType() == typeof(double)) return (float)(double)theObject;
		else return (float)theObject;
	}
	
	int GetAsInt(object theObject)
	{
		if(theObject == null) return 0;
		else if(theObject.GetType() == typeof(int)) return (int)theObject;
		else if(theObject.GetType() == typeof(long)) return (int)(long)theObject;
		else if(theObject.GetType() == typeof(float)) return (int)(float)theObject;
		else if(theObject.GetType() == typeof(double)) return (int)(double)theObject;
		else return (int)theObject;
	}
	
	/// <summary>
	/// Empties the list passed in and returns a new list with the same items in random order.
	/// </summary>
	ArrayList ShuffleList(ArrayList _list)
	{
		ArrayList list = new ArrayList();
		while(_list.Count > 0)
		{
			int randX = Random.Range(0,_list.Count);		
			list.Add(_list[randX]);
			_list.RemoveAt(randX);
		}			
		return list;
	}
	
	/// <summary>
	/// Swaps each position with a random index anywhere in the array.
	/// </summary>
	void shuffleArray(string[] _array)
	{
		for (int i = 0; i < _array.Length; i++) 
		{
			string swapArray = _array[i];
			int randomIndexArray = Random.Range(0, _array.Length );
			
			_array[i] = _array[randomIndexArray];
			_array[randomIndexArray] = swapArray;
		}
	}	
}
