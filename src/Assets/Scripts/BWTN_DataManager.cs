/*
 * Tracks a learner's progress through levels of symbols to trace and decides when to change level.
 * ReadDataForTracingNumber_FromAllCategories must run first: it loads the level list and the
 * per-symbol results table, then calls fetchLevelData. fetchLevelData reads the current level's
 * thresholds, builds the list of unmastered symbols and calls fetchNextQuestionData to pick one.
 * calculateResult updates that symbol's counters and drops it once mastered. When the list
 * empties, completeCurrentLevel and levelCompleteWithThreshold rate the whole level, move the
 * level, save and zero the counters. allLevels, allCategoriesCoreData, NumbersForLevel and
 * currentLevel are shared by all these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BWTN_DataManager : MonoBehaviour 
{
	private ArrayList allLevels;
	/// <summary>
	/// Per-symbol results keyed by symbol name; each entry holds questionPlayed, attempted,
	/// wrongAttempts and hasMastered.
	/// </summary>
	private Hashtable allCategoriesCoreData;

	private CoreDataManager coreManager;
	
	public string currentNumber = "0";
	public int currentCategoryID = 65;
	public string currentCategory = "Tracing Numbers";
	
	
	/// <summary>
	/// Error-rate bounds (wrong attempts per question) read from the current level and compared in
	/// calculateResult and levelCompleteWithThreshold.
	/// </summary>
	private float easyThreshold;
	private float hardThreshold;
	
	/// <summary>
	/// Level numbers to jump to when the level's error rate is above easyThreshold, or at or below
	/// hardThreshold.
	/// </summary>
	private int failEasyGoto;
	private int succeedHardGoto;
	
	/// <summary>
	/// Question counts per symbol: before minQuestions mastery is not re-judged; at maxQuestions
	/// the symbol counts as mastered whatever its error rate.
	/// </summary>
	private int minQuestions;
	private int maxQuestions;
	
	public int questionsInSet;
	
	public int shapesToBeTracedCount;
	
	public bool guideStroke ;
	
	public bool oneSymbolPerSet;
		
	/// <summary>
	/// Symbol names of the current level not yet mastered; an entry is removed on mastery, and an
	/// empty list ends the level.
	/// </summary>
	private ArrayList NumbersForLevel;
	
	/// <summary>
	/// One-based level number; it indexes allLevels as currentLevel-1.
	/// </summary>
	private int currentLevel;
	private int currentNumberIndex;
	
	//----------------CODE FOR DATA MANAGER------------
	
	public static BWTN_DataManager GetInstance
	{
        get
		{
            return new BWTN_DataManager();
        }
		
		private set
		{
			
		}
    }


	public void ParseProgressionForNumberTracing(TextAsset numberTracingData,Hashtable gameData)
	{
		try {
			// gameData is filled by the parser; any exception is printed and swallowed, so the
			// caller gets whatever was filled before the failure.
			PListManager.ParsePListFile(numberTracingData.text, ref gameData);
		} catch (Exception exception) {
				Utils.PrintException(exception);
		} 
	}
	
	public void ReadDataForTracingNumber_FromAllCategories(AGGameIndex gameIndex)
	{

		CategoriesData data = CategoriesData.getSharedData(null);
			Hashtable gameData = data.getGameDataForIndex(gameIndex);
		
		allLevels = (ArrayList)gameData["NumberTracingData"];
		// The core manager for this category owns the persisted level, results table and category
		// status that saveData writes back.
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
		
		fetchLevelData();
	}
	
	public void fetchLevelData()
	{
		if(allLevels == null)
		{
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}

		// A stored level of 0 or below is treated as level 1, so level 0 reads allLevels[0].
		currentLevel = coreManager.getCurrentLevel();
	
		Debug.Log("Current Level: "+currentLevel);
		if (currentLevel <= 0) 
		{
			currentLevel = 1;
		}
				
		Hashtable currentLevelData = null;

		currentLevelData = (Hashtable)allLevels[currentLevel-1];
		if(currentLevelData == null)
		{
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			currentLevelData = (Hashtable)allLevels[0];
			if(currentLevelData == null)
			{
				Debug.Log("Exception: not data for any level available ... terminate");
				return;
			}			
		}



		// Thresholds are parsed with the invariant culture so a value such as "0.34" reads the
		// same on any device locale.
		easyThreshold = float.Parse((string)currentLevelData["EasyThreshold"], System.Globalization.CultureInfo.InvariantCulture);
		hardThreshold = float.Parse((string)currentLevelData["HardThreshold"], System.Globalization.CultureInfo.InvariantCulture);
		
		failEasyGoto = int.Parse((string)currentLevelData["FailEasyGoto"]);
		succeedHardGoto = int.Parse((string)currentLevelData["HardSucceedGoto"]);
		
		minQuestions = int.Parse((string)currentLevelData["MinQ"]);
		maxQuestions = int.Parse((string)currentLevelData["MaxQ"]);
		
		questionsInSet = int.Parse((string)currentLevelData["QsInSet"]);
		
		// These plist entries are unboxed straight to bool, so they must be stored as booleans,
		// not strings.
		guideStroke = (bool)currentLevelData["GuideStroke"];
		oneSymbolPerSet = (bool)currentLevelData["OneSymbolPerSet"];
		
		// the numbers of the level not yet mastered stay until the level is done: only the next one is picked
		if(NumbersForLevel != null && NumbersForLevel.Count > 0)
		{
			fetchNextQuestionData();
			return;
		}
		ArrayList symbolsToBeTraced = (ArrayList)currentLevelData["ShapesToBeTraced"];
		NumbersForLevel = new ArrayList();
		foreach(string symName in symbolsToBeTraced)
		{
			// Operator symbols are turned into the keys "21" to "26" under which calculateResult
			// and completeCurrentLevel look them up in the results table; other names pass through
			// unchanged.
			string actualName = "1";
			switch (symName) {
			case "-":
				actualName = "21";
				break;
			case "+":
				actualName = "22";
				break;
			case "x":
				actualName = "23";
				break;
			case "/":
				actualName = "24";
				break;
			case "=":
				actualName = "25";
				break;
			case "%":
				actualName = "26";
				break;
			default:
				actualName = symName;
				break;
			}
			NumbersForLevel.Add(actualName);
		}
		fetchNextQuestionData();
	}
	
	public void fetchNextQuestionData()
	{
		// With one symbol per set, the first remaining symbol is repeated until it is mastered and
		// removed.
		if(oneSymbolPerSet) {
			currentNumber = (string)NumbersForLevel[0];
		}
		else 
		{
			// Random.Range with ints excludes the upper bound, so the index runs from 0 to
			// Count-1.
			int index = UnityEngine.Random.Range(0,NumbersForLevel.Count);
			if(NumbersForLevel.Count > 0 && index >=0 && index <= NumbersForLevel.Count-1)
			{
				currentNumber = (string)NumbersForLevel[index];
			}
			else {
				currentNumber = (string)NumbersForLevel[0];
			}
		}
	}
	
	public void saveScreenshot(byte[] screenshot)
	{
		
	}
	
	public bool calculateResult(int attempts,int wrongs) {
#region func calculateResult
		
		// False is returned without changes when no data has been loaded or the current symbol has
		// no results entry.
		if(coreManager == null) {
			return false;
		}
		string numberKeyAttribute = currentNumber;

		// retrieve for number from resultDictionary
		Hashtable numberDictionary = (Hashtable)allCategoriesCoreData[numberKeyAttribute];
		if(numberDictionary == null)
		{
			return false;
		}
		
		Debug.Log("reading values from dict");
		// read values from dictionary
		int questionsPlayed		= GetAsInt(numberDictionary["questionPlayed"]);
		int attempted 			= GetAsInt(numberDictionary["attempted"]);
		int wrongAttempts 		= GetAsInt(numberDictionary["wrongAttempts"]);
		bool hasMastered 		= (bool)numberDictionary["hasMastered"];
		Debug.Log("reading end");
		// calculation
		questionsPlayed += 1;
		attempted += attempts;
		wrongAttempts += wrongs;

		
		Debug.Log("calculating threshold");
		// Example: 2 wrong attempts over 4 questions gives 0.5; with easyThreshold 0.34 and
		// minQuestions 3 the symbol is marked not mastered.
		float threshold = (float)wrongAttempts/questionsPlayed;
		
		if(questionsPlayed >= minQuestions)
		{
			if(threshold > easyThreshold)		// if threshold is more, it is bad, means no mastery
			{
				hasMastered = false;
			}
			else {
				hasMastered= true;
			}
		}
		// Reaching maxQuestions forces mastery, so a symbol cannot hold the level open forever.
		if(questionsPlayed >= maxQuestions)
		{
			hasMastered = true;
		}
		// write values back to dictionary
		numberDictionary["questionPlayed"] = questionsPlayed;
		numberDictionary["attempted"] = attempted;
		numberDictionary["wrongAttempts"] = wrongAttempts;
		numberDictionary["hasMastered"] = hasMastered ;

		bool isMasterForAllNumbers = false;
		if(hasMastered) 
		{
			// remove from here
			foreach(string num in NumbersForLevel)
			{
				if(num.Equals(currentNumber))
				{
					NumbersForLevel.Remove(num);
					break;
				}
			}
		}
		
		if(NumbersForLevel.Count == 0) // no more numbers to be played in this level
		{
			// time calculate threshold for all levels and shift level
			completeCurrentLevel();
			isMasterForAllNumbers = true;
		}
		
		// After a level change this save stores the counters that resetLevelSpecificData has just
		// zeroed.
		saveData();
		// True only when this answer finished the level's last symbol.
		return isMasterForAllNumbers;
#endregion
	}
	
	private void completeCurrentLevel()
	{
		// Stats are totalled over all symbols the level lists, not only the last one played, using
		// the same operator-to-key mapping as fetchLevelData.
		Hashtable currentLevelData = (Hashtable)allLevels[currentLevel-1];
		
		int totalAttempts = 0;
		int totalWrongAttempts = 0;
		int totalQuestionPlayed = 0;
		
		ArrayList allBaseNumbers = (ArrayList)currentLevelData["ShapesToBeTraced"];
		ArrayList allFullNumbers = new ArrayList();
		foreach(string num in allBaseNumbers) 
		{
			string num1 = num;
			switch ( num) {
				case "-": num1 = "21"; break;
				case "+": num1 = "22"; break; 
				case "x": num1 = "23"; break;
				case "/": num1 = "24"; break;
				case "=": num1 = "25"; break;
				case "%": num1 = "26"; break;
			}
			allFullNumbers.Add(num1);
		}
		foreach(string number in allFullNumbers)
		{			
			Hashtable dictionary = (Hashtable)allCategoriesCoreData[number];
			totalAttempts +=  GetAsInt(dictionary["attempted"]);
			totalWrongAttempts += GetAsInt(dictionary["wrongAttempts"]);
			totalQuestionPlayed += GetAsInt(dictionary["questionPlayed"]);
		}
		
		Debug.Log("Calculating level threshold");
		// Example: 3 wrong attempts over 10 questions across the level gives 0.3.
		float levelThreshold = (float)totalWrongAttempts /totalQuestionPlayed;
		
		levelCompleteWithThreshold(levelThreshold);
	}
	
	public void levelCompleteWithThreshold(float obtainedThreshold)
	{
		int oldLevel = currentLevel;
		// The bands are tried in order, so a rate exactly equal to easyThreshold falls in the
		// middle band and counts as passed.
		if(obtainedThreshold <= hardThreshold)  // for cases where easy=0.34 hard=0.01, good player is 0.02
		{
			AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, true, AGLevelSnapshotType.K_Error);
			currentLevel = succeedHardGoto;
			
			AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
		}
		else if(obtainedThreshold <= easyThreshold  && obtainedThreshold > hardThreshold) // for cases where easy=0.34 hard=0.01, succeed player(medium) is 0.33
		{
			AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, true, AGLevelSnapshotType.K_Error);
			// On the last level a medium result keeps the level unchanged and fires no level news.
			if(currentLevel < coreManager.getTotalLevels())
			{
				currentLevel += 1;
				
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}
		else if(obtainedThreshold >= easyThreshold) // for cases where easy=0.34 hard=0.01, fail player threshold=0.35
		{
			AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, false, AGLevelSnapshotType.K_Error);
			currentLevel = failEasyGoto;
		}
		coreManager.setCurrentLevel(currentLevel);

		// if last level, categoryComplete
		if(oldLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0)
		{
			coreManager.setCategoryStatus(1);
			AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
		}
		Debug.Log("Level changed");
		
		saveData();
		
		// Counters are zeroed after saving; NumbersForLevel is already empty, so the next
		// fetchLevelData builds the list for the new level.
		resetLevelSpecificData();
	}
	
	public void saveData()
	{
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
	}
	
	
	private void resetLevelSpecificData()
	{
		foreach(string key in allCategoriesCoreData.Keys)
		{
			Hashtable numberData = (Hashtable)allCategoriesCoreData[key];
			numberData["questionPlayed"] = 0;
			numberData["attempted"] = 0;
			numberData["wrongAttempts"] = 0;
			numberData["hasMastered"] = false;
		}
	}
	
	
	/// <summary>
	/// Boxed numbers must be unboxed to their exact type before converting, so each branch casts to
	/// the stored type first; any other type makes the final cast throw InvalidCastException.
	/// </summary>
	public float GetAsFloat(object theObject)
	{
		if (theObject == null) {
			return 0;
		}
        if (theObject.GetType() == typeof(int))
		{
            return (int)theObject;
		}
        else if (theObject.GetType() == typeof(long))
		{
            return (long)theObject;
		}
        else if (theObject.GetType() == typeof(float))
		{
            return (float)theObject;
        }	
        else if (theObject.GetType() == typeof(double))
		{
            return (float)(double)theObject;
        }
		return (float)theObject;
	}
	
	/// <summary>
	/// Same type handling as GetAsFloat; fractions are truncated toward zero, for example 2.9
	/// becomes 2, and a long is narrowed without an overflow check.
	/// </summary>
	public int GetAsInt(object theObject)
	{
		if (theObject == null) {
			return 0;
		}
        if (theObject.GetType() == typeof(int))
		{
            return (int)theObject;
		}
        else if (theObject.GetType() == typeof(long))
		{
            return (int)(long)theObject;
		}
        else if (theObject.GetType() == typeof(float))
		{
            return (int)(float)theObject;
        }	
        else if (theObject.GetType() == typeof(double))
		{
            return (int)(double)theObject;
        }		
		return (int)theObject;
	}
	
	
	public string GetNumberToBeTraced()
	{
		return currentNumber;
	}
	
}
