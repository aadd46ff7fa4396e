using UnityEngine;
using System.Collections;

// The levels and results of Tracing Uppercase, on the model of CWTLDataManager: the game data "allLevels" lists levels
// of letters to trace ("ShapesToBeTraced") with "QsInSet", the letters traced before Olly's wand shows the reward object.
// Each letter's tally (questions, attempts, wrong attempts, mastered) is kept in the category's core data; a mastered
// letter leaves the level, and when none is left the level is done.
public class TADataManager
{
	private ArrayList allLevels;
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;

	private float easyThreshold;
	private float hardThreshold;
	private int minQuestions;
	private int maxQuestions;
	private bool oneSymbolPerSet;

	private ArrayList shapesForLevel;

	public string currentShapeName = "A";
	public int questionsInSet = 1;
	private int currentLevel = 1;
	public int currentCategoryID = TAConstants.CATEGORY_ID;
	public string currentCategory = "Tracing Uppercase";

	public TADataManager(AGGameIndex gameIndex, int categoryIndex, string file)
	{
		CategoriesData dataObj = CategoriesData.getSharedData(file);
		Hashtable skillDataTable = dataObj.getGameDataForIndex(gameIndex);
		allLevels = (ArrayList)skillDataTable["allLevels"];
		// Core data is kept under CATEGORY_ID (172).
		coreManager = new CoreDataManager(currentCategoryID);
		// The manager's live dictionary. Changes here are what saveManager() writes.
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

		// The level is drawn at random, not taken from progress. With 3 levels, Range(1, 4) gives
		// 1, 2 or 3.
		currentLevel = Random.Range(1, allLevels.Count + 1);
		Hashtable currentLevelData = (Hashtable)allLevels[currentLevel-1];

		easyThreshold = AGGameState.GetAsFloat(currentLevelData["EasyThreshold"]);
		hardThreshold = AGGameState.GetAsFloat(currentLevelData["HardThreshold"]);
		minQuestions = AGGameState.GetAsInt(currentLevelData["MinQ"]);
		maxQuestions = AGGameState.GetAsInt(currentLevelData["MaxQ"]);
		questionsInSet = AGGameState.GetAsInt(currentLevelData["QsInSet"]);
		oneSymbolPerSet = (bool)currentLevelData["OneSymbolPerSet"];
		// A copy, so removing mastered letters leaves allLevels unchanged.
		shapesForLevel = new ArrayList((ArrayList)currentLevelData["ShapesToBeTraced"]);
	}

	public void fetchNextQuestionData()
	{
		if(oneSymbolPerSet == true)
		{
			// Always the first remaining letter, until it is mastered and removed.
			currentShapeName = (string)shapesForLevel[0];
		}
		else
		{
			int randomIndex = Random.Range(0, shapesForLevel.Count);
			currentShapeName = (string)shapesForLevel[randomIndex];
		}
	}

	public void saveScreenshot(byte[] screenshot)
	{

	}

	//return true when the level is done (its letters are all mastered; the next level is drawn at once)
	public bool calculateResult(int attempts, int wrongs)
	{
		Hashtable temp = (Hashtable)allCategoriesCoreData[currentShapeName];
		if(temp == null)
		{
			temp = new Hashtable();
			allCategoriesCoreData[currentShapeName] = temp;
		}

		int qPlayed = AGGameState.GetAsInt(temp["questionPlayed"]) + 1;
		int attempted = AGGameState.GetAsInt(temp["attempted"]) + attempts;
		int missed = AGGameState.GetAsInt(temp["wrongAttempts"]) + wrongs;
		// Mastery carries over from earlier questions until minQuestions is reached.
		bool hasMastered = temp["hasMastered"] != null && (bool)temp["hasMastered"];

		if(qPlayed >= minQuestions)
		{
			// Wrongs per question against easyThreshold. For example, 2 wrongs over 4 questions
			// gives 0.5.
			hasMastered = (float)missed/qPlayed <= easyThreshold;
		}
		// Reaching maxQuestions counts as mastered whatever the ratio.
		if(qPlayed >= maxQuestions)
		{
			hasMastered = true;
		}

		temp["questionPlayed"] = qPlayed;
		temp["attempted"] = attempted;
		temp["wrongAttempts"] = missed;
		temp["hasMastered"] = hasMastered;

		if(hasMastered)
		{
			shapesForLevel.Remove(currentShapeName);
		}

		bool shouldReInit = false;
		if(shapesForLevel.Count == 0)
		{
			// Reports the finished level first, then draws a new one, so the report uses the old
			// level's thresholds.
			completeCurrentLevel();
			fetchLevelData();
			shouldReInit = true;
		}

		// Saved after every question.
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(allCategoriesCoreData);
		coreManager.saveManager();
		return shouldReInit;
	}

	private void completeCurrentLevel()
	{
		int levelWrongs = 0;
		int levelQuestions = 0;
		// Sums and resets every letter in the category's dictionary, not only this level's
		// letters.
		foreach(DictionaryEntry entry in allCategoriesCoreData)
		{
			Hashtable letterData = (Hashtable)entry.Value;
			levelWrongs += AGGameState.GetAsInt(letterData["wrongAttempts"]);
			levelQuestions += AGGameState.GetAsInt(letterData["questionPlayed"]);
			letterData["questionPlayed"] = 0;
			letterData["attempted"] = 0;
			letterData["wrongAttempts"] = 0;
			letterData["hasMastered"] = false;
		}

		float obtainedThreshold = (float)levelWrongs/levelQuestions;
		// The error ratio and thresholds are passed as fractions, with K_Error.
		AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, obtainedThreshold <= easyThreshold, AGLevelSnapshotType.K_Error);
	}
}
