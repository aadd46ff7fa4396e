/*
 * Loads per-level settings for a matching game from a shared categories file, picks a random slot
 * count for each question, and keeps attempt and correct totals in the "Numbers" entry of the core
 * result dictionary to decide when a level ends. The constructor reads the level table, builds a
 * CoreDataManager for category 170 and calls fetchLevelData, which must succeed before
 * fetchNextQuestionData can use slotsForLevel. calculateResult adds up the results and decides
 * mastery. On mastery it calls completeCurrentLevel and then levelCompleteWithThreshold, which
 * moves the level, saves and logs progress, and clears the per-level counters.
 */
using UnityEngine;
using System;
using System.Collections;

public class MQDataManager {
		Hashtable allLevels;
		Hashtable allCategoriesCoreData;
		CoreDataManager coreManager;
	
		float easyThreshold;
		float hardThreshold;
		int failEasyGoto;
		int succeedHardGoto;
		int minQuestions;
		int maxQuestions;
		ArrayList slotsForLevel;
		bool hasMastered = false;

		public int currentSlots = 6;
		public int currentLevel;
		public int preview;
		public MQMatchingType matchingType = MQMatchingType.MQMatchingNumberToNumber;
		public int currentCategoryID = 170;
		public string currentCategory = "MemorySkill2";

	public MQDataManager(AGGameIndex gameIndex, int categoryIndex, string file) {
		CategoriesData categories = CategoriesData.getSharedData(file);
		Hashtable gameData = categories.getGameDataForIndex(gameIndex);
		allLevels = (Hashtable)gameData["allLevels"];
		// Field initializers run before the constructor body, so currentCategoryID is already 170
		// here.
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
		fetchLevelData();
	}
	
	public void fetchLevelData() {
		if(allLevels == null) {
			Debug.Log(@"Exception: level data not available ... something wrong with plist");
			return;
		}
		
		// The key is built from the stored level, so level 3 reads the "level3" entry.
		currentLevel = coreManager.getCurrentLevel();
		string levelKey = string.Format("level{0}", currentLevel);
		Hashtable levelData = (Hashtable)allLevels[levelKey];
		
		// The fallback reads level1's settings but leaves currentLevel at the stored value.
		if(levelData == null) {
			Debug.Log(@"Exception: not data for current level available ... trying level1 ...");
			levelData = (Hashtable)allLevels["level1"];
			if(levelData == null) {
				Debug.Log(@"Exception: not data for any level available ... terminate");
				// Returning here leaves every threshold, count and slotsForLevel at its earlier
				// value.
				return;
			}
		}
		
		easyThreshold = GetAsFloat(levelData["easyThreshold"]);
		hardThreshold = GetAsFloat(levelData["hardThreshold"]);
		failEasyGoto = GetAsInt(levelData["failEasyGoto"]);
		succeedHardGoto = GetAsInt(levelData["succeedHardGoto"]);
		minQuestions = GetAsInt(levelData["minQuestions"]);
		maxQuestions = GetAsInt(levelData["maxQuestions"]);
		preview = GetAsInt(levelData["showPreview"]);
		slotsForLevel = (ArrayList)levelData["slots"];
		matchingType = (MQMatchingType)GetAsInt(levelData["type"]);
	}
	
	public void fetchNextQuestionData () {
		// The integer Range excludes its upper bound, so slots [4, 6, 8] give an index from 0 to
		// 2.
		int index = UnityEngine.Random.Range(0, slotsForLevel.Count);
		currentSlots = GetAsInt(slotsForLevel [index]);
	}
	
	public bool calculateResult(int attempts, int corrects) {
		
		if(coreManager == null) {
			return false;
		}
		
		// Only the "Numbers" entry is read and updated, whatever currentCategory holds.
		string categoryKey = string.Format("Numbers");
		Hashtable coreData = (Hashtable)allCategoriesCoreData[categoryKey];
		
		if(coreData == null) {
			return false;
		}
		
		Debug.Log(@"reading values from dict");
		int levelAttempts = GetAsInt(coreData["levelAttempts"]);
		int levelCorrects = GetAsInt(coreData["levelCorrects"]);
		int attempted = GetAsInt(coreData["attempted"]);
		int solved = GetAsInt(coreData["solved"]);
		hasMastered =(bool)coreData["hasMastered"];
		
		Debug.Log(@"reading end");
		levelAttempts = levelAttempts + attempts;
		levelCorrects = levelCorrects + corrects;
		attempted = attempted + attempts;
		solved = solved + corrects;
		
		Debug.Log(@"calculating threshold");
		// Stored 3 of 4 plus this round's 2 of 2 gives 5 of 6, about 0.83.
		float obtainedThreshold = (float)levelCorrects / (float)levelAttempts;
		// Once minQuestions is reached, mastery means a ratio of at least easyThreshold. Below
		// minQuestions the stored flag is kept. Reaching maxQuestions forces mastery, so a level
		// always ends.
		if(levelAttempts >= minQuestions) {
			if(obtainedThreshold < easyThreshold) {
				hasMastered = false;
			} else {
				hasMastered = true;
			}
		}
		
		if(levelAttempts >= maxQuestions) {
			hasMastered = true;
		}
		
		coreData["attempted"] = attempted;
		coreData["solved"] = solved;
		coreData["levelAttempts"] = levelAttempts;
		coreData["levelCorrects"] = levelCorrects;
		coreData["hasMastered"] = hasMastered;
		
		bool matesLevel = false;
		// completeCurrentLevel reads back the totals just written, so those writes must come
		// first.
		if(hasMastered) {
			completeCurrentLevel();
			matesLevel = true;
		}
		
		// When the level changed, this second save stores the counters that resetLevelSpecificData
		// cleared after the earlier save.
		saveData();
		return matesLevel;
	}
	
	void completeCurrentLevel() {
		int levelAttempts = 0;
		int levelCorrects = 0;
		
		string categoryKey = string.Format("Numbers");
		Hashtable coreData = (Hashtable)allCategoriesCoreData[categoryKey];
		
		levelAttempts = levelAttempts + GetAsInt(coreData["levelAttempts"]);
		levelCorrects = levelCorrects + GetAsInt(coreData["levelCorrects"]);
		
		Debug.Log(@"Calculating level threshold");
		float obtainedThreshold = ((float)levelCorrects / (float)levelAttempts);	
		levelCompleteWithThreshold(obtainedThreshold, levelAttempts, levelCorrects);
	}
	
	public void levelCompleteWithThreshold(float obtainedThreshold, int levelAttempts, int levelCorrects) {
		int oldLevel = currentLevel;
		// With easy 0.6 and hard 0.9, a ratio of 0.4 goes to failEasyGoto, 0.83 moves up one level
		// and 0.95 goes to succeedHardGoto. At the top level a middle-band ratio keeps the level
		// and saves no stats.
		if(obtainedThreshold < easyThreshold) {
			currentLevel = failEasyGoto;
			AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, oldLevel, easyThreshold * 100.0f, hardThreshold * 100.0f, obtainedThreshold * 100.0f, hasMastered, AGLevelSnapshotType.K_Percentage);
		} else if(obtainedThreshold >= easyThreshold && obtainedThreshold < hardThreshold) {
			if(currentLevel < coreManager.getTotalLevels()) {
				currentLevel  = currentLevel + 1;
				AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, oldLevel, easyThreshold * 100.0f, hardThreshold * 100.0f, obtainedThreshold * 100.0f, hasMastered, AGLevelSnapshotType.K_Percentage);
				AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		} else if(obtainedThreshold >= hardThreshold) {
			currentLevel = succeedHardGoto;
			AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, oldLevel, easyThreshold * 100.0f, hardThreshold * 100.0f, obtainedThreshold * 100.0f, hasMastered, AGLevelSnapshotType.K_Percentage);
			AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
		}
		coreManager.setCurrentLevel(currentLevel);
		
		// The category is marked done (status 1) the first time its last level is finished.
		if(oldLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0) {
			coreManager.setCategoryStatus(1);
			AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
		}
		
		Debug.Log(@"Level changed");
		saveData();
		coreManager.LogProgressionData(oldLevel, currentLevel, obtainedThreshold, levelAttempts, levelCorrects);
		resetLevelSpecificData();
	}

	public void saveData () {
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
	}
	
	void resetLevelSpecificData () {
		// The counters of every category entry are cleared, not just "Numbers".
		foreach (string key in allCategoriesCoreData.Keys) {
			Hashtable coreData = (Hashtable)allCategoriesCoreData[key];
			coreData["levelAttempts"] = 0;
			coreData["levelCorrects"] = 0;
			coreData["hasMastered"] = false;
		}
	}

	/// <summary>
	/// Boxed numbers must be unboxed as their exact type, which is why each type gets its own
	/// branch. Any other type reaches the final cast, which throws InvalidCastException.
	/// </summary>
	public float GetAsFloat(object theObject) {
		if(theObject == null) {
			return 0;
		} else if(theObject.GetType() == typeof(Int32)) {
			return (int)theObject;
		} else if(theObject.GetType() == typeof(Int64)) {
			return (long)theObject;
		} else if(theObject.GetType() == typeof(System.Single)) {
			return (float)theObject;
		} else if(theObject.GetType() == typeof(double)) {
			return (float)(double)theObject;
		} else {
			return (float)theObject;
		}
	}

	/// <summary>
	/// Fractions truncate toward zero, so 2.9 gives 2. Under the default unchecked context, a long
	/// outside the int range wraps.
	/// </summary>
	public int GetAsInt(object theObject) {
		if(theObject == null) {
			return 0;
		} else if(theObject.GetType() == typeof(Int32)) {
			return (int)theObject;
		} else if(theObject.GetType() == typeof(Int64)) {
			return (int)(long)theObject;
		} else if(theObject.GetType() == typeof(System.Single)) {
			return (int)(float)theObject;
		} else if(theObject.GetType() == typeof(double)) {
			return (int)(double)theObject;
		} else {
			return (int)theObject;
		}
	}
}
