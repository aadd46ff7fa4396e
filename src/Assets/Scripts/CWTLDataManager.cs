/*
 * Tracks a learner's progress through the levels of one tracing category. The constructor loads
 * the level list from a shared categories file and the per-shape results from a CoreDataManager,
 * then fetchLevelData reads the current level's thresholds and shape list. Callers pick a shape
 * with fetchNextQuestionData and report each answer to calculateResult. That method updates the
 * shape's counters, drops mastered shapes and persists the data; once no shapes remain, it
 * completes the level by choosing the next level from the level's error rate. Both classes share
 * the per-shape result table by reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CWTLDataManager
{
	/// <summary>
	/// One Hashtable per level, where level n is stored at index n-1.
	/// </summary>
	private ArrayList allLevels;
	/// <summary>
	/// Keyed by shape name; each value is a Hashtable holding questionPlayed, attempted,
	/// wrongAttempts and hasMastered.
	/// </summary>
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;

	private int MinLevel;
	/// <summary>
	/// Error-rate bounds, measured as wrong attempts per question played, compared against both
	/// shape and level results.
	/// </summary>
	private float easyThreshold;
	private float hardThreshold;
	private int failEasyGoto;
	private int succeedHardGoto;
	private int minQuestions;
	private int maxQuestions;
	private bool oneSymbolPerSet;
	private bool hasMastered;

	/// <summary>
	/// Shapes of the current level that are not yet mastered; it shrinks as shapes are mastered and
	/// is refilled only when empty.
	/// </summary>
	private ArrayList shapesForLevel;

	public string currentShapeName = "BI1";
	private int MaxLevel = 30;
	private int currentLevel = 1;
	public int currentCategoryID = 174;
	public string currentCategory = "Tracing Lines"; //Tracing Lines

	public CWTLDataManager(AGGameIndex gameIndex, int categoryIndex, string file)
	{
		CategoriesData dataObj = CategoriesData.getSharedData(file);
		Hashtable skillDataTable = dataObj.getGameDataForIndex(gameIndex);
		allLevels = (ArrayList)skillDataTable["allLevels"]; 
		// Field initializers run before the constructor body, so this always uses the initial
		// category ID 174.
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

		// Saved levels below 1 are clamped to 1 so that currentLevel-1 is a valid index; for
		// example, a saved 0 reads allLevels[0].
		currentLevel = coreManager.getCurrentLevel();

		if(currentLevel<= 0)
			currentLevel = 1;

		Hashtable currentLevelData = (Hashtable)allLevels[currentLevel-1];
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

		easyThreshold = GetAsFloat(currentLevelData["EasyThreshold"]);
		hardThreshold = GetAsFloat(currentLevelData["HardThreshold"]);
		failEasyGoto = GetAsInt(currentLevelData["FailEasyGoto"]);
		succeedHardGoto = GetAsInt(currentLevelData["HardSucceedGoto"]);
		minQuestions = GetAsInt(currentLevelData["MinQ"]);
		maxQuestions = GetAsInt(currentLevelData["MaxQ"]);
		// This is a direct cast, so the plist value must be a boolean, while the numeric fields
		// above tolerate any numeric or string form.
		oneSymbolPerSet = (bool)currentLevelData["OneSymbolPerSet"];

		ArrayList shapesForCurrentLevel = (ArrayList)currentLevelData["ShapesToBeTraced"];
		// the shapes of the level not yet mastered stay until the level is done
		if(shapesForLevel == null || shapesForLevel.Count == 0)
			shapesForLevel = new ArrayList(shapesForCurrentLevel);
	}

	public void fetchNextQuestionData()
	{
		if(oneSymbolPerSet == true)
		{
			// The first remaining shape is chosen, so shapes come in list order, and each repeats
			// until it is mastered and removed.
			currentShapeName = (string)shapesForLevel[0];
		}
		else
		{
			// select random
			int randomIndex = Random.Range(0, shapesForLevel.Count);
			// Random.Range with int arguments excludes the upper bound, so the index falls in
			// 0..Count-1.
			currentShapeName = (string)shapesForLevel[randomIndex];
		}
		// When LB2 is selected, LF1 is stored instead, so calculateResult looks up LF1's data and
		// removes LF1 from shapesForLevel.
		if(currentShapeName.Equals("LB2"))
		{
			currentShapeName = "LF1";
		}
	}

    public void saveScreenshot(byte[] screenshot)
    {

    }

	//return true is traver controller needs to re-init itself again
	public bool calculateResult(int attempts, int wrongs)
	{
		if(coreManager == null)
		{
			return false;
		}
		string shapeName = currentShapeName;

		// If a shape has no saved entry, nothing is updated or saved.
		Hashtable temp = (Hashtable)allCategoriesCoreData[shapeName];


		if(temp == null)
		{
			return false;
		}

		Debug.Log("reading values from dict");
		int qPlayed = GetAsInt(temp["questionPlayed"]);
		int attempted = GetAsInt(temp["attempted"]);
		int missed = GetAsInt(temp["wrongAttempts"]);
		hasMastered = (bool)temp["hasMastered"];
		Debug.Log("reading end");

		qPlayed += 1;
		attempted += attempts;
		missed += wrongs;

		Debug.Log("calculating threshold");
		// For example, with 3 misses over 4 questions the index is 0.75; with minQuestions 3 and
		// easyThreshold 0.5, the shape is not mastered. Below minQuestions, the stored hasMastered
		// value stands.
		float qiIndex = (float)missed/qPlayed;
		if(qPlayed >= minQuestions)
		{
			if(qiIndex > easyThreshold)
			{
				hasMastered = false;
			}
			else {
				hasMastered = true;
			}
		}

		// Reaching maxQuestions forces mastery regardless of the error rate.
		if(qPlayed >=maxQuestions)
		{
			hasMastered = true;
		}

		temp["questionPlayed"] = qPlayed;
		temp["attempted"] = attempted;
		temp["wrongAttempts"] = missed;
		temp["hasMastered"] = hasMastered;
		bool shouldReInit = false;

		if(hasMastered)
		{
			// The break right after Remove stops the enumerator before it advances, because
			// advancing an ArrayList enumerator after a change throws.
			foreach(string s in shapesForLevel)
			{
				if(s.Equals(currentShapeName))
				{
					shapesForLevel.Remove(s);
					break;
				}
			}
		}

		// An empty list ends the level; the caller should then re-init, and fetchLevelData refills
		// the list because it is empty.
		if(shapesForLevel.Count == 0)
		{
			completeCurrentLevel();
			shouldReInit = true;
		}

		saveData();
		return shouldReInit;
	}

	private void completeCurrentLevel()
	{
		// calculate level threshold
		// select the level reassign to coreManager.
		// save core data to file after levelComplete

		Hashtable levelTable = (Hashtable)allLevels[currentLevel-1];
		// Totals cover every shape the level configures, not just those still in shapesForLevel.
		int _levelAttempts = 0;
		int _levelWrongs = 0;
		int _questionsPlayed = 0;

		ArrayList shapeArray = (ArrayList)levelTable["ShapesToBeTraced"];
		foreach(string shape in shapeArray)
		{
			Hashtable questionSkillTable = (Hashtable)allCategoriesCoreData[shape];
			_levelAttempts = _levelAttempts + GetAsInt(questionSkillTable["attempted"]);
			_levelWrongs = _levelWrongs + GetAsInt(questionSkillTable["wrongAttempts"]);
			_questionsPlayed = _questionsPlayed + GetAsInt(questionSkillTable["questionPlayed"]);
		}

		Debug.Log("Calculating level threshold");
		// For example, 4 wrongs over 10 questions gives 0.4. With no questions played, 0/0 gives
		// NaN, which fails all three comparisons below, so the level stays the same.
		float obtainedThreshold = (float)_levelWrongs/_questionsPlayed;
		levelCompleteWithThreshold(obtainedThreshold,_levelWrongs,_questionsPlayed);
	}

	public void levelCompleteWithThreshold(float obtainedThreshold, int _levelWrongs, int _questionsPlayed)
	{
		//save level record here and save data
		int prevLevel = currentLevel;
		// A record flagged false is always saved first; the branches below may save a second
		// record.
		AGGameState.saveLevelStatsDictionaryForSkillId( currentCategoryID , currentCategory , currentLevel , easyThreshold , hardThreshold , obtainedThreshold , false , AGLevelSnapshotType.K_Error);
		//currentCategory is the name of the category of skill else this API wont work
		// currentLevel is the level of the category provided.

		if(obtainedThreshold <= hardThreshold)
		{
			currentLevel = succeedHardGoto;
			AGGameState.fireNewsFeedForSkill(currentCategory ,currentCategoryID , prevLevel , AGNewsFeedType.AGNewsFeedTypeLevel);
		}
		else if(obtainedThreshold <= easyThreshold && obtainedThreshold > hardThreshold)
		{
			AGGameState.saveLevelStatsDictionaryForSkillId( currentCategoryID , currentCategory , currentLevel , easyThreshold , hardThreshold , obtainedThreshold , true , AGLevelSnapshotType.K_Error);

			if(currentLevel < coreManager.getTotalLevels())
			{
				currentLevel = currentLevel+1;
				AGGameState.fireNewsFeedForSkill(currentCategory ,currentCategoryID, currentLevel , AGNewsFeedType.AGNewsFeedTypeLevel);
			}

		}
		else if(obtainedThreshold > easyThreshold)
		{
			AGGameState.saveLevelStatsDictionaryForSkillId( currentCategoryID , currentCategory , currentLevel , easyThreshold , hardThreshold , obtainedThreshold , hasMastered , AGLevelSnapshotType.K_Error);
			currentLevel = failEasyGoto;
		}
		coreManager.setCurrentLevel(currentLevel);
		// Category completion depends on prevLevel being the last level, whichever branch ran, and
		// fires only while the category is still Current.
		if(prevLevel == coreManager.getTotalLevels())
		{
			if(coreManager.getCategoryStatus() == AGGameProgressionState.AGGameProgressionStateCurrent)
			{
				coreManager.setCategoryStatus(AGGameProgressionState.AGGameProgressionStateComplete);
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID ,prevLevel , AGNewsFeedType.AGNewsFeedTypeCategory);
			}
		}
		saveData();
		coreManager.LogProgressionData(prevLevel, currentLevel, obtainedThreshold, _levelWrongs, _questionsPlayed);

		//reset level specific data
		resetLevelSpecificData();

	}

    public void saveData()
    {
        // The level and result table are pushed to coreManager before saveManager persists them.
        coreManager.setCurrentLevel(currentLevel);
        coreManager.setResultDict(allCategoriesCoreData);
        coreManager.saveManager();
    }


	private void resetLevelSpecificData()
	{
		// Every shape in the table is reset, not only the shapes of the finished level; only the
		// inner tables change, so enumerating the keys is unaffected.
		foreach(string shape in allCategoriesCoreData.Keys)
		{
			Hashtable lvlSpecificData = (Hashtable)allCategoriesCoreData[shape];
			lvlSpecificData["questionPlayed"] = 0;
			lvlSpecificData["attempted"] = 0;
			lvlSpecificData["wrongAttempts"] = 0;
			lvlSpecificData["hasMastered"] = false;
		}
	}

	/// <summary>
	/// Null gives 0, integer types are widened, doubles are narrowed, and strings go through
	/// Single.Parse, which throws on bad text; any other type is cast directly.
	/// </summary>
	public float GetAsFloat(object  theObject)
	{
		if(theObject == null)
		{
			return 0.0f;
		}
		if(theObject.GetType() == typeof(int)) 
		{
			return (int)theObject;
		}
		if(theObject.GetType() == typeof(long)) 
		{
			return (long)theObject;
		}
		if(theObject.GetType() == typeof(float)) 
		{
			return (float)theObject;
		}
		if(theObject.GetType() == typeof(double)) 
		{
			return (float)((double)theObject);
		}
		if(theObject.GetType() == typeof(string)) 
		{
			return System.Single.Parse((string)theObject);
		}			
		
		return (float)theObject;
	}
	
	/// <summary>
	/// Floats and doubles truncate toward zero (for example, 2.9 becomes 2), and longs outside the
	/// int range wrap in the default unchecked context.
	/// </summary>
	public int GetAsInt(object  theObject)
	{
		if(theObject == null)
		{
			return 0;
		}
		
		if(theObject.GetType() == typeof(int)) 
		{
			return (int)theObject;
		}
		if(theObject.GetType() == typeof(long)) 
		{
			return (int)((long)theObject);
		}
		if(theObject.GetType() == typeof(float)) 
		{
			return (int)((float)theObject);
		}
		if(theObject.GetType() == typeof(double)) 
		{
			return (int)((double)theObject);
		}
		if(theObject.GetType() == typeof(string)) 
		{
			return System.Int32.Parse((string)theObject);
		}			
		
		return (int)theObject;
	}
}
