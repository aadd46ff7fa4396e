/*
 * Picks and scores one round of a letter-sound matching game. The constructor loads this game's
 * progression and scale tables and the saved per-letter results, reads the saved level, then
 * builds the round. To build a round it chooses a letter, splits the level's objects into ones
 * that start with it and ones that don't, and picks four of them to show along with a scale factor
 * for each. Callers count attempts and correct answers in the public counters and then call
 * calculateResult. That method adds the counts to the per-letter results, reports the outcome, and
 * on success moves to the next level and saves.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class CW_WESW_DataManager
{
	//sorting level
	private Hashtable allLevels;
	/// <summary>
	/// Holds "List1" to "List3", each with a "GameObjects" list of names and a "ScaleFactor" for
	/// them.
	/// </summary>
	private Hashtable objectsScaleDic;

	//monstorpark
	private Hashtable			allCategoriesCoreData;
	
	//current player level
	public int 	currentLevel = 1;
	
	//game specific values
	public string letterToPlay 		= string.Empty;
	public string introObj 			= string.Empty;
	
	/// <summary>
	/// Category ID and name used to open the CoreDataManager and in every stats and news-feed
	/// report.
	/// </summary>
	public int 	currentCategoryID 	= 193;
	public string currentCategory   = "Initial Consonant Sounds";

	public string	fileName 		= "AllCategories.txt";
	CoreDataManager coreManager;
	public TextAsset dataFile;
	/// <summary>
	/// Selects which game's tables getGameDataForIndex returns from the shared categories data.
	/// </summary>
	public AGGameIndex    gameIndex           = AGGameIndex.k_CircusWorld_WhatElseStartsWith;
	float	easyThreshold;
	float	hardThreshold;
	int	failEasyGoto;
	int	succeedHardGoto;
	int	minQuestions;
	int	maxQuestions;
	int	questionsAsked;
	int	totalQuestions;
	/// <summary>
	/// Callers set these two counters during play; this class zeroes them in fetchLevelData and
	/// reads them in calculateResult.
	/// </summary>
	public int correctAttempts = 0;
	public int attempts = 0;
	public ArrayList objectsToPlay;
	public ArrayList correctObjects;
	public ArrayList wrongObjects;
	public ArrayList objectsScaleList;
	/// <summary>
	/// Number of correct objects among the four in objectsToPlay (2 or 3); reaching it with
	/// correctAttempts counts as success.
	/// </summary>
	public	int correctAnswers = 0;
    
    public CW_WESW_DataManager()
    {
        CategoriesData	categoriesClassObject = CategoriesData.getSharedData (null);
        Hashtable		dataLoaded	= categoriesClassObject.getGameDataForIndex (gameIndex);
        
        allLevels = (Hashtable)dataLoaded["WESW_Progression"];
        objectsScaleDic = (Hashtable)dataLoaded["WESW_ScaleList"];
        // Needs currentCategoryID already set, because the manager loads the saved results and
        // level for that category.
        coreManager = new CoreDataManager(currentCategoryID);
        allCategoriesCoreData = coreManager.getResultDict();
        objectsScaleList = new ArrayList();
        
        // Order matters: fetchLevelData needs the saved level, and fetchLevelObjectsScaleValues
        // walks the objectsToPlay list that fetchLevelData builds.
        ReadLevelNo();
        fetchLevelData();
        fetchLevelObjectsScaleValues();
    }

	private	void	ReadLevelNo()
	{
		currentLevel = coreManager.getCurrentLevel();
	}

	/// <summary>
	/// Adds one scale per entry of objectsToPlay, in the same order, so objectsScaleList[i] belongs
	/// to objectsToPlay[i] if the list started empty. A name found in more than one list takes the
	/// factor of the first list that has it; a name in none gets 1.
	/// </summary>
	public void fetchLevelObjectsScaleValues()
	{	
		Hashtable List1 = (Hashtable) objectsScaleDic["List1"];
		Hashtable List2 = (Hashtable) objectsScaleDic["List2"];
		Hashtable List3 = (Hashtable) objectsScaleDic["List3"];
		
		ArrayList list1Objects = (ArrayList) List1["GameObjects"];
		ArrayList list2Objects = (ArrayList) List2["GameObjects"];
		ArrayList list3Objects = (ArrayList) List3["GameObjects"];
		
		foreach( string objectName in objectsToPlay)
		{
			if(list1Objects.Contains(objectName))
			{
				objectsScaleList.Add(List1["ScaleFactor"]);
				
				continue;
			}
			else if(list2Objects.Contains(objectName))
			{
				objectsScaleList.Add(List2["ScaleFactor"]);
				
				continue;				
			}
			else if(list3Objects.Contains(objectName))
			{
				objectsScaleList.Add(List3["ScaleFactor"]);
				
				continue;				
			}
			else
			{
				objectsScaleList.Add(1f);
			}
		}
	}


	private void ShuffleCorrect()
	{
		RU_Helper.Shuffle(correctObjects);
	}

	private void ShuffleWrong()
	{
		RU_Helper.Shuffle(wrongObjects);
	}

	private void ShufflePlayingObjs()
	{
		RU_Helper.Shuffle(objectsToPlay);

	}

	/// <summary>
	/// Shuffling both pools first makes their leading items a random pick. With randomCorrect 0 and
	/// at least two wrong objects the round is 2 correct + 2 wrong. Otherwise it is 3 + 1 when
	/// there are at least three correct and one wrong, else 2 + 2. At least two correct and two
	/// wrong objects are needed for the last case to index safely.
	/// </summary>
	private void MakePlayingObject()
	{

		int randomCorrect = UnityEngine.Random.Range(0,2);
		
		ShuffleCorrect();
		ShuffleWrong();
		
		objectsToPlay = new ArrayList(4);
		
		if(randomCorrect == 0 && wrongObjects.Count >= 2)
		{
			objectsToPlay.Add(correctObjects[0]);
			objectsToPlay.Add(correctObjects[1]);
			objectsToPlay.Add(wrongObjects[0]);
			objectsToPlay.Add(wrongObjects[1]);
			correctAnswers = 2;

		}
		else
		{
			if( (correctObjects.Count >= 3) && (wrongObjects.Count >=1))
			{
				objectsToPlay.Add(correctObjects[0]);
				objectsToPlay.Add(correctObjects[1]);
				objectsToPlay.Add(correctObjects[2]);
				objectsToPlay.Add(wrongObjects[0]);
				correctAnswers = 3;
			}
			else
			{
				objectsToPlay.Add(correctObjects[0]);
				objectsToPlay.Add(correctObjects[1]);
				objectsToPlay.Add(wrongObjects[0]);
				objectsToPlay.Add(wrongObjects[1]);
				correctAnswers = 2;
			}
		}
		// The final shuffle mixes correct and wrong items, so their positions in the round are
		// random.
		ShufflePlayingObjs();
	}
	
	public void fetchLevelData()
	{
		if(allLevels == null)
		{
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}
		
		// A saved level of 0 is treated as level 1.
		if(currentLevel == 0)
		{
			currentLevel = 1;
		}
		
		Debug.Log("Level: " + currentLevel);
		
		correctAnswers = 0;
		correctAttempts = 0;
		attempts = 0;
		
		// Level 3 gives the key "level3"; a missing key falls back to "level1" before giving up.
		string curLevel = string.Format("level{0}",currentLevel);
		Hashtable    currentLevelData = (Hashtable) allLevels[curLevel];
		if(currentLevelData == null)
		{
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			
			//fetch level1 data
			currentLevelData = (Hashtable) allLevels["level1"];
			
			if(currentLevelData == null)
			{
				Debug.Log("Exception: not data for any level available ... terminate");
				return;
			}
		}
		
		string possibleLetters = (string) currentLevelData["letterToPlay"];
		Debug.Log("possibleLetters are " + possibleLetters);
		
		// A comma list such as "b,d" yields one randomly chosen letter, since Random.Range with
		// ints excludes the upper bound.
		string[] possibleLetterArr = possibleLetters.Split(',');
		letterToPlay = possibleLetterArr[UnityEngine.Random.Range(0,possibleLetterArr.Length)];
		Debug.Log("selectedLetter " + letterToPlay);
		
		// Lowercased so it matches the reporting names and the StartsWith test on object names.
		letterToPlay = letterToPlay.ToLower();
		makeCorrectAndWrongObjects(possibleLetterArr, currentLevelData);
		
		MakePlayingObject();
		
		Debug.Log(string.Format("Total Correct Answers are {0}", correctAnswers));
		
	}


	/// <summary>
	/// With a single letter the level lists its correct and wrong objects and intro object
	/// directly. These are copied into new lists, so later shuffles do not reorder the level table.
	/// </summary>
	private void makeCorrectAndWrongObjects(string[] possibleLetterList, Hashtable currentLevelData)
	{
		//Stage2 mode
		if(possibleLetterList.Length == 1)
		{
			correctObjects = new ArrayList((ArrayList)currentLevelData["correctObjects"]);
			wrongObjects = new ArrayList((ArrayList)currentLevelData["wrongObjects"]);

			introObj = (string)currentLevelData["introObject"];
		}
		else
		//stage1 mode
		{
			string objects = (string) currentLevelData["allObjects"];
			string[] allObjectsArr = objects.Split(',');
			
			correctObjects = new ArrayList();
			wrongObjects = new ArrayList();
			
			foreach(string obj in allObjectsArr)
			{
				// Case-sensitive prefix test against the lowercase letter: with "apple,ant,ball"
				// and letter "a", correct is apple and ant, and wrong is ball.
				if(obj.StartsWith(letterToPlay))
				{
					correctObjects.Add(obj);
				}
				else
				{
					wrongObjects.Add(obj);
				}
			}
		
			// Requires at least one matching object; with none, index 0 of an empty list throws.
			introObj = (string)correctObjects[UnityEngine.Random.Range(0,correctObjects.Count)];
			Debug.Log( string.Format("introObj Selected {0}",introObj));
			
			AGGameState.printArrayList(correctObjects);
			AGGameState.printArrayList(wrongObjects);
		}
		

	}
	
	public void fetchNextQuestionData()
	{
		
		
	}
	

	/// <summary>
	/// Maps the letter to its sound key for the results table: "q" gives "/kw/", "x" gives "/ks/",
	/// "c" gives "/k/", and any other letter x gives "/x/".
	/// </summary>
	public string getReportingDataName()
	{
		string displayName = null;

		if(string.Compare(letterToPlay, "q") == 0)
		{
			displayName = "/kw/";
		}
		else if(string.Compare(letterToPlay, "x") == 0)
		{
			displayName = "/ks/";
		}
		else if(string.Compare(letterToPlay, "c") == 0)
		{
			displayName = "/k/";
		}
		else
		{
			displayName = string.Format("/{0}/",letterToPlay);	
		}

		return displayName;
	}
    
    private void UpdateLocalLevelChanges()
    {
        bool success = false;

        // Success means correctAttempts has reached correctAnswers, the same test calculateResult
        // uses.
        if(correctAttempts >= correctAnswers)
        {
            success = true;
        }

        if(success)
        {
            currentLevel ++;
            
            // After level 24 the level goes back to 1, and the new level is kept in PlayerPrefs
            // under "CurrentGameLevel".
            if(currentLevel == 25)
            {
                currentLevel = 1;
            }
            
            PlayerPrefs.SetInt("CurrentGameLevel",currentLevel);
            PlayerPrefs.Save();
        }
    }
    
    public void calculateResult()
    {
        if (coreManager == null)
        {
            UpdateLocalLevelChanges();
            Debug.Log("Returning as CoreManager is null");
            return;
        }

        string letterName = getReportingDataName();

        // Looked up with the sound key; a letter with no table in the saved results ends the call
        // without any counting or reporting.
        Hashtable categoryData = (Hashtable)allCategoriesCoreData[letterName];

		if(categoryData == null)
		{
			return;
		}
        
        Debug.Log("reading values from dict");
        
        int curQuestionsPlayed     	= AGGameState.GetAsInt(categoryData["questionsPlayed"]);
        int curTotalAttempts       	= AGGameState.GetAsInt(categoryData["levelAttempts"]);
        int curTotalCorrect        	= AGGameState.GetAsInt(categoryData["levelCorrects"]);
        int curTotalQuestionsPlayed = AGGameState.GetAsInt(categoryData["totalQuestionsPlayed"]);
		int curAttempted			= AGGameState.GetAsInt(categoryData["attempted"]);
		int curSolved				= AGGameState.GetAsInt(categoryData["solved"]);

        bool hasMastered = (bool)categoryData["hasMastered"];
        
        Debug.Log("reading end");

        //current core profile progess
        curQuestionsPlayed++;
        // Adds this round's counters to both the per-level and the running totals. For example,
        // levelAttempts 3 plus attempts 5 gives 8.
        curTotalAttempts   +=  attempts;
        curTotalCorrect	   +=  correctAttempts;
        curTotalQuestionsPlayed++;
		curAttempted  +=  attempts;
		curSolved     +=  correctAttempts;

		hasMastered = true;
        
        //game level data progress
        totalQuestions++;
        questionsAsked++;
        
        // Writing into categoryData changes the same table held in allCategoriesCoreData, so
        // saveData later stores these counts.
        categoryData["totalQuestionsPlayed"]	= curTotalQuestionsPlayed;
		categoryData["attempted"]				= curAttempted;
		categoryData["solved"]					= curSolved;
        categoryData["questionsPlayed"]         = curQuestionsPlayed;
        categoryData["levelAttempts"]           = curTotalAttempts;
        categoryData["levelCorrects"]           = curTotalCorrect;
        categoryData["hasMastered"]             = hasMastered;
        
        //send level progression data
        coreManager.LogProgressionData(currentLevel,currentLevel + 1, 0f, curTotalAttempts, curTotalCorrect);
        
        //send reporting information...
        if(correctAttempts >= correctAnswers)
        {
            // Reports the result for the skill at the current level; only the success branch also
            // advances the level.
            AGGameState.saveLevelStatsDictionaryForSkillId((int)currentCategoryID,currentCategory,currentLevel, 100f, 100f, 0f, true, AGLevelSnapshotType.K_Error );
            LevelCompleted();
        }
        else
        {
            AGGameState.saveLevelStatsDictionaryForSkillId((int)currentCategoryID,currentCategory,currentLevel, 100f, 100f, 100f, false, AGLevelSnapshotType.K_Error );
        }
    }
    
    private void LevelCompleted()
    {
        // The old level is kept for the news feed and the last-level check, because currentLevel
        // is incremented just after.
        int oldLevel = currentLevel;
        currentLevel++;
        
        //send news feed information
        AGGameState.fireNewsFeedForSkill((string)currentCategory,currentCategoryID,oldLevel,AGNewsFeedType.AGNewsFeedTypeLevel);
        
        //send level progression information
        coreManager.setCurrentLevel(currentLevel);

        // The category is marked done only the first time its last level is passed, which also
        // sends the category news feed once.
        if(oldLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0)
        {
            coreManager.setCategoryStatus(1);
            AGGameState.fireNewsFeedForSkill((string)currentCategory,currentCategoryID,oldLevel,AGNewsFeedType.AGNewsFeedTypeCategory);
        }

        Debug.Log("Level changed");
        // The save runs before the reset, so the stored results still hold this level's counters;
        // the zeroed values are saved on the next saveData.
        saveData();
        resetLevelSpecificData();
    }
    
    public void saveData()
    {
        coreManager.setCurrentLevel(currentLevel);
        coreManager.setResultDict(allCategoriesCoreData);
        coreManager.saveManager();
    }
    
    /// <summary>
    /// Zeroes only the per-level counters for every letter. totalQuestionsPlayed, attempted and
    /// solved keep adding up across levels.
    /// </summary>
    private void resetLevelSpecificData()
    {
        foreach (string key in allCategoriesCoreData.Keys)
        {
            Hashtable categoryData = (Hashtable)allCategoriesCoreData[key];
            
            categoryData["questionsPlayed"]        	 = 0;
            categoryData["levelAttempts"]          	 = 0;
            categoryData["levelCorrects"]          	 = 0;
            categoryData["hasMastered"]            	 = false;

        }
    }
}
