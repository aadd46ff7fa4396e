/*
 * Runs the progress tracking behind a letter-finding game for one skill category. It loads the
 * current level's settings from shared game data, picks a letter to ask, records each answer in
 * that letter's result entry, and moves the level up once every covered letter is mastered. The
 * constructor must run first, because it fills allLevels, the result dictionary and currentLevel
 * before fetchLevelData and fetchQuestionData read them. calculateItemResult is the per-question
 * entry point. It can reach calculateLevelResult and then levelCompleteWithThreshold, and it
 * persists the shared result dictionary through CoreDataManager whenever it gets past its null
 * checks.
 */
using UnityEngine;
using System.Collections;

public class CW_FA_DataManager  
{
	/// <summary>
	/// Level settings tables keyed "level1", "level2" and so on, taken from the game data for the
	/// chosen grade.
	/// </summary>
	Hashtable allLevels;
	/// <summary>
	/// Result tables from CoreDataManager, keyed by the same strings that
	/// currentLetterToFindResultObject and the level-completion loop build: the letter itself for
	/// preK, a sound string such as "/b/" for K1.
	/// </summary>
	Hashtable allCategoriesCoreData;
	
	public int currentLevel = 1;
	
	CoreDataManager coreManager;
	
	public int currentCategoryID;
	public string currentCategory;
	
	public AGGameIndex gameIndex;
	
	/// <summary>
	/// Bounds on the error rate, which is wrong attempts per question played, as computed in
	/// calculateItemResult and calculateLevelResult.
	/// </summary>
	float easyThreshold;
	float hardThreshold;
	
	int minQuestions;
	int maxQuestions;
	
	ArrayList availableAlphabets;
	
	public bool isLetterMode;
	
	public string currentLetterToFind;
	/// <summary>
	/// Key into allCategoriesCoreData for the letter currently asked.
	/// </summary>
	string currentLetterToFindResultObject;
	
	public string successObject;
	
	public CW_FA_DataManager(bool isPreK_Grade)
	{
		if(isPreK_Grade)
		{
			//for preK grade
			currentCategoryID = 128;
			currentCategory = "Recognizing Uppercase Letters";
			gameIndex = AGGameIndex.k_CircusWorld_FindTheAlphabet;
			CategoriesData data = CategoriesData.getSharedData(null);
			Hashtable gameDict = data.getGameDataForIndex(gameIndex);
			
			allLevels = (Hashtable)gameDict["alphabetGameProgression"];
		}
		else
		{
			//for K1 grade
			currentCategoryID = 193;
			currentCategory = "Initial Consonant Sounds";
			gameIndex = AGGameIndex.k_CircusWorld_FindTheAlphabet_K1;
			CategoriesData data = CategoriesData.getSharedData(null);
			Hashtable gameDict = data.getGameDataForIndex(gameIndex);
			
			allLevels = (Hashtable)gameDict["k1AlphabetGameProgression"];
		}
		// The saved level from CoreDataManager replaces the default of 1 set on the field.
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
		
		currentLevel = coreManager.getCurrentLevel();
		
		// Order matters: fetchQuestionData indexes availableAlphabets, which fetchLevelData fills.
		fetchLevelData(isPreK_Grade);
		fetchQuestionData(isPreK_Grade);

	}
	
	public void fetchLevelData(bool isPreK_Grade)
	{
		Debug.Log("currentLevel : " + currentLevel);
		
		if(allLevels == null)
		{
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;			
		}
		
		// For example, currentLevel 3 gives the key "level3".
		string levelKey = string.Format("level{0}",currentLevel);
		
		Hashtable levelData = (Hashtable)allLevels[levelKey];
		if(levelData == null)
		{
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			// Falls back to level1's settings but leaves currentLevel unchanged.
			levelData = (Hashtable)allLevels[string.Format("level{0}","1")];
			
			if(levelData == null)
			{
				Debug.Log("Exception: not data for any level available ... terminate");
				return;
			}
		}
		
		// A missing key yields null, which GetAsFloat and GetAsInt turn into 0.
		easyThreshold = GetAsFloat(levelData["easyThreshold"]);
		hardThreshold = GetAsFloat(levelData["hardThreshold"]);
		
		minQuestions = GetAsInt(levelData["minQ"]);
		maxQuestions = GetAsInt(levelData["maxQ"]);
		
		availableAlphabets = (ArrayList)levelData["letterCovered"];
		
		if(isPreK_Grade)
		{
			//for prek grade
			isLetterMode = (bool)levelData["hearLetterName"];
			// PreK keeps only the first character of each covered entry, so the entry becomes the
			// single-letter result key.
			for(int i = 0;i < availableAlphabets.Count;i++)
			{
				string curr = availableAlphabets[i].ToString();
				availableAlphabets[i] = curr.Substring(0,1);
			}
		}
		else
		{
			//for k1 grade
			isLetterMode = (bool)levelData["SeeObjectAndHearLetterName"];
			for(int i=0;i<availableAlphabets.Count;i++)
			{
				// K1 entries are upper-cased here, and later lower-cased before
				// getSoundStringForAlphabet builds their result key.
				availableAlphabets[i] = availableAlphabets[i].ToString().ToUpper();
			}
		}
	}
	
	public void fetchQuestionData(bool isPreK_Grade)
	{
		// The int overload of Random.Range excludes its maximum, so the index falls in 0..Count-1.
		currentLetterToFind = availableAlphabets[UnityEngine.Random.Range(0,availableAlphabets.Count)].ToString();
		// For K1, "B" is lower-cased to "b" and maps to the key "/b/".
		currentLetterToFindResultObject = isPreK_Grade ? currentLetterToFind : getSoundStringForAlphabet(currentLetterToFind.ToLower());
		
		Debug.Log("letter to find = " + currentLetterToFind);
		
	}
	
	string getSoundStringForAlphabet(string letter)
	{
		string strInForwards;
		// Q, X and C get fixed sound strings, and any other letter is wrapped in slashes, so "m"
		// gives "/m/".
		if(letter == "Q" || letter == "q")
		{
			strInForwards = "/kw/";
		}
		else if(letter == "X" || letter == "x")
		{
			strInForwards = "/ks/";
		}
		else if(letter == "C" || letter == "c")
		{
			strInForwards = "/k/";
		}
		else
		{
			strInForwards = "/" + letter + "/";
		}
		
		return strInForwards;
	}
	
	/// <summary>
	/// Adds one question's attempts and corrects to both the per-level and lifetime counters of the
	/// asked letter, then re-judges that letter's mastery. It returns true only when every covered
	/// letter is mastered, and in that case the level result has already been applied.
	/// </summary>
	public bool calculateItemResult(int attempts, int corrects, bool isPreK_Grade)
	{
		if(coreManager == null)
		{
			Debug.Log("coreManager null");
			return false;
		}
		
		Hashtable allPartResult = (Hashtable)allCategoriesCoreData[currentLetterToFindResultObject];
		if(allPartResult == null)
		{
			Debug.Log("resultDict null");
			return false;
		}
		
		int questionsPlayed = GetAsInt(allPartResult["questionsPlayed"]);
		
		int levelAttempts = GetAsInt(allPartResult["levelAttempts"]);
		int levelCorrects = GetAsInt(allPartResult["levelCorrects"]);
		
		int totalQuestionsPlayed = GetAsInt(allPartResult["totalQuestionsPlayed"]);
		
		int attempted = GetAsInt(allPartResult["attempted"]);
		int solved = GetAsInt(allPartResult["solved"]);
		
		bool hasMastered = (bool)allPartResult["hasMastered"];
		
		//update level specific result
		questionsPlayed++;
		levelAttempts += attempts;
		levelCorrects += corrects;
		
		totalQuestionsPlayed++;
		attempted += attempts;
		solved += corrects;
		
		//calculate is module is mastered
		float threshold = ((float)levelAttempts - (float)levelCorrects) / questionsPlayed;
		Debug.Log("obtainedThreshold " + threshold);
		// Below minQuestions the stored hasMastered value is kept as it was.
		if(questionsPlayed >= minQuestions)
		{
			if(threshold > easyThreshold)
			{
				hasMastered = false;
			}
			else
			{
				hasMastered = true;
			}
		}
		
		// Reaching maxQuestions marks the letter mastered whatever its error rate.
		if(questionsPlayed >= maxQuestions)
		{
			hasMastered = true;
		}
		
		//update the result
		
		allPartResult["totalQuestionsPlayed"] = totalQuestionsPlayed;
		allPartResult["attempted"] = attempted;
		allPartResult["solved"] = solved;
		
		allPartResult["questionsPlayed"] = questionsPlayed;
		allPartResult["levelAttempts"] = levelAttempts;
		allPartResult["levelCorrects"] = levelCorrects;
		allPartResult["hasMastered"] = hasMastered;

		//now check for level completion
		bool isLevelCompleted = true;
		// The loop stops at the first unmastered letter. Each key is built the same way as in
		// fetchQuestionData.
		for(int i=0;i<availableAlphabets.Count;i++)
		{
			string currentAlphabet = availableAlphabets[i].ToString();
			string currentAlphabetResultObject = string.Empty;
			if(isPreK_Grade)
			{
				currentAlphabetResultObject = currentAlphabet;
			}
			else
			{
				currentAlphabetResultObject = getSoundStringForAlphabet(currentAlphabet.ToLower());
			}
			
			Hashtable currentAlphabetHash = (Hashtable)allCategoriesCoreData[currentAlphabetResultObject];
			bool currentHasMastered = (bool)currentAlphabetHash["hasMastered"];
			if(!currentHasMastered)
			{
				isLevelCompleted = false;
				break;
			}
		}
		
		if(isLevelCompleted)
		{
			// Runs before saveData, so the level change and the counter reset are both persisted
			// by that call.
			calculateLevelResult(isPreK_Grade);
		}
		
		saveData();
		
		return isLevelCompleted;
	}
	
	void calculateLevelResult(bool isPreK_Grade)
	{
		int levelAttempts = 0;
		int levelCorrects = 0;
		int questionsPlayed = 0;
		foreach(string a in availableAlphabets)
		{
			string curr = string.Empty;
			if(isPreK_Grade)
			{
				curr = a;
			}
			else
			{
				curr = getSoundStringForAlphabet(a.ToLower());
			}
			
			Hashtable currentHash = (Hashtable)allCategoriesCoreData[curr];
			
			levelAttempts += GetAsInt(currentHash["levelAttempts"]);
			levelCorrects += GetAsInt(currentHash["levelCorrects"]);
			questionsPlayed += GetAsInt(currentHash["questionsPlayed"]);
		}
		
		// Pools all covered letters. The sum of questionsPlayed is at least 1, because the asked
		// letter was just incremented.
		float levelThreshold = ((float)levelAttempts - (float)levelCorrects) / questionsPlayed;
		Debug.Log("level threshold" + levelThreshold);
		levelCompleteWithThreshold(levelThreshold,levelAttempts,levelCorrects);
	}
	
	
	/// <summary>
	/// Three bands. A rate above easyThreshold keeps the level and sets levelEasy to false. A rate
	/// of easyThreshold or below raises the level by one, up to getTotalLevels, whether or not it
	/// is also at or below hardThreshold.
	/// </summary>
	public void levelCompleteWithThreshold(float obtainedThreshold,int _levelAttempts,int _levelCorrects)
	{
		bool levelEasy = true;
		
		int prevLevel = currentLevel;
		
		if(obtainedThreshold > easyThreshold) //too hard, stay
		{
			levelEasy = false;
		}
		else if(obtainedThreshold <= easyThreshold && obtainedThreshold > hardThreshold) //move on
		{
			if(currentLevel < coreManager.getTotalLevels())
			{
				currentLevel++;
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}
		else if(obtainedThreshold <= hardThreshold) //easy, go up
		{
			if(currentLevel < coreManager.getTotalLevels())
			{
				currentLevel++;
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}
		
		AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel, easyThreshold,hardThreshold,obtainedThreshold, levelEasy, AGLevelSnapshotType.K_Error);
		coreManager.setCurrentLevel(currentLevel);
		
		// Sets category status 1 and fires the category news feed, only when finishing the top
		// level while the status is still 0.
		if(prevLevel == coreManager.getTotalLevels())
		{
			if(coreManager.getCategoryStatus() == 0)
			{
				coreManager.setCategoryStatus(1);
				
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
			}
		}
		Debug.Log("Level changed from:" + prevLevel + "to" + currentLevel);
		
		// The reset below is not in this save. The saveData that follows in calculateItemResult
		// writes it out.
		saveData();
		
		coreManager.LogProgressionData(prevLevel,currentLevel,obtainedThreshold,_levelAttempts,_levelCorrects);
		
		resetLevelSpecificData();
	}
	
	/// <summary>
	/// Clears only the per-level counters and mastery flag of every key. totalQuestionsPlayed,
	/// attempted and solved are kept.
	/// </summary>
	void resetLevelSpecificData()
	{
		foreach(string key in allCategoriesCoreData.Keys)
		{
			Hashtable currentHash = (Hashtable)allCategoriesCoreData[key];
			currentHash["questionsPlayed"] = 0;
			currentHash["levelAttempts"] = 0;
			currentHash["levelCorrects"] = 0;
			currentHash["hasMastered"] = false;
		}
	}
	
	/// <summary>
	/// Pushes the level and result dictionary into CoreDataManager before saveManager persists
	/// them.
	/// </summary>
	public void saveData()
	{
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
	}
	
	
	
	#region Utility Functions
	/// <summary>
	/// A boxed number can only be unboxed to its exact type, so each numeric type is tested before
	/// converting. Null gives 0.
	/// </summary>
	float GetAsFloat(object theObject)
	{
		if(theObject == null) return 0;
		
		if(theObject.GetType() == typeof(int))
			return (int)theObject;
		
		if(theObject.GetType() == typeof(long))
			return (long)theObject;
		
		if(theObject.GetType() == typeof(float))
			return (float)theObject;
		
		if(theObject.GetType() == typeof(double))
			return (float)(double)theObject;
		
		return (float)theObject;
	}
	
	/// <summary>
	/// Fractions are truncated toward zero: 2.9 gives 2 and -2.9 gives -2.
	/// </summary>
	int GetAsInt(object theObject)
	{
		if(theObject == null) return 0;
		if(theObject.GetType() == typeof(int))
			return (int)theObject;
		
		if(theObject.GetType() == typeof(long))
			return (int)(long)theObject;
		
		if(theObject.GetType() == typeof(float))
			return (int)(float)theObject;
		
		if(theObject.GetType() == typeof(double))
			return (int)(double)theObject;
		
		return (int)theObject;
	}
	
	/// <summary>
	/// Empties the list it is given and returns a new list holding the same items in random order.
	/// </summary>
	ArrayList ShuffleList(ArrayList _list)
	{
		ArrayList shuffledList = new ArrayList();
		
		while(_list.Count > 0)
		{
			int randomEntry = Random.Range(0, _list.Count);
			shuffledList.Add(_list[randomEntry]);
			_list.RemoveAt(randomEntry);
		}
		
		return(shuffledList);
	}
	
	
	/// <summary>
	/// Shuffles in place by swapping each position with a randomly chosen one, which may be the
	/// same position.
	/// </summary>
	void shuffleArray(string[] _array)
	{
		for (int turn = 0; turn < _array.Length; turn++)
		{
			string tempStorage = _array[turn];
			int randomIndex = Random.Range(0, _array.Length);
			_array[turn] = _array[randomIndex];
			_array[randomIndex] = tempStorage;
		}
	}

	#endregion Utility Functions
	
	
}
