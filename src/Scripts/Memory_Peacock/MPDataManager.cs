/*
 * Loads Memory Peacock level settings from "allLevels", keyed "level<n>", starting at the level
 * CoreDataManager has stored for category 169. fetchNextQuestionData chooses how many slots the
 * next board gets. calculateResult hands the counts and the level's limits to
 * CoreDataManager.addLevelResult and keeps the level number it returns. calculateResult does not
 * call fetchLevelData, so the settings fields stay on the old level until it is called.
 */
using UnityEngine;
using System;
using System.Collections;

public class MPDataManager {
		Hashtable allLevels;
		CoreDataManager coreManager;
	
		float easyThreshold;
		float hardThreshold;
		int failEasyGoto;
		int succeedHardGoto;
		int minQuestions;
		int maxQuestions;
		ArrayList slotsForLevel;

		public int currentSlots = 6;
		public int currentLevel;
		public int preview;
		public MPMatchingType matchingType = MPMatchingType.MPMatchingCapitals;
		/// <summary>
		/// The field initialiser runs before the constructor body, so the core data is opened with
		/// 169.
		/// </summary>
		public int currentCategoryID = 169;
		public string currentCategory = "MemorySkill1";

	public MPDataManager(AGGameIndex gameIndex, int categoryIndex, string file) {
		CategoriesData categories = CategoriesData.getSharedData(file);
		Hashtable gameData = categories.getGameDataForIndex(gameIndex);
		allLevels = (Hashtable)gameData["allLevels"];
		coreManager = new CoreDataManager(currentCategoryID);
		currentLevel = coreManager.getCurrentLevel();
		fetchLevelData();
	}
	
	public void fetchLevelData() {
		if(allLevels == null) {
			Debug.Log(@"Exception: level data not available ... something wrong with plist");
			return;
		}
		
		Hashtable levelData = (Hashtable)allLevels[string.Format("level{0}", currentLevel)];
		if(levelData == null) {
			Debug.Log(@"Exception: not data for current level available ... trying level1 ...");
			// The fallback also resets currentLevel, so later results are reported against level
			// 1.
			currentLevel = 1;
			levelData = (Hashtable)allLevels["level1"];
			if(levelData == null) {
				Debug.Log(@"Exception: not data for any level available ... terminate");
				return;
			}
		}
		
		easyThreshold = AGGameState.GetAsFloat(levelData["easyThreshold"]);
		hardThreshold = AGGameState.GetAsFloat(levelData["hardThreshold"]);
		failEasyGoto = AGGameState.GetAsInt(levelData["failEasyGoto"]);
		succeedHardGoto = AGGameState.GetAsInt(levelData["succeedHardGoto"]);
		minQuestions = AGGameState.GetAsInt(levelData["minQuestions"]);
		maxQuestions = AGGameState.GetAsInt(levelData["maxQuestions"]);
		preview = AGGameState.GetAsInt(levelData["showPreview"]);
		slotsForLevel = (ArrayList)levelData["slots"];
		matchingType = (MPMatchingType)AGGameState.GetAsInt(levelData["type"]);
	}
	
	public void fetchNextQuestionData () {
		// The integer Random.Range excludes its upper bound. Each entry of the level's "slots"
		// list is therefore an equally likely slot count.
		int index = UnityEngine.Random.Range(0, slotsForLevel.Count);
		currentSlots = AGGameState.GetAsInt(slotsForLevel [index]);
	}
	
	// Adds the question's answers to the level's; true when the level is done (mastered or played out) and the level changed.
	public bool calculateResult(int attempts, int corrects) {
		bool levelDone, hasMastered;
		// ContainsKey tells addLevelResult whether a higher level exists. At level 3, for example,
		// it checks for "level4".
		currentLevel = coreManager.addLevelResult("Letters", attempts, corrects, currentLevel,
			allLevels.ContainsKey(string.Format("level{0}", currentLevel + 1)), easyThreshold, hardThreshold,
			failEasyGoto, succeedHardGoto, minQuestions, maxQuestions, currentCategoryID, currentCategory,
			out levelDone, out hasMastered);
		return levelDone;
	}
}
