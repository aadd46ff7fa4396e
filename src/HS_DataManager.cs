using UnityEngine;
using System;
using System.Collections;

// Hide'n'Seek progression: the game's data { ProgressionData = { level<N> = { easyThreshold, hardThreshold, failEasyGoto,
// succeedHardGoto, minQuestions, maxQuestions, thingsHiding, thingsToFind, gameMode ("Items"|"Count"), scenes (array of
// scene names) } } }; the child's level and results are kept by CoreDataManager of the category.
public class HS_DataManager {
	Hashtable allLevels;
	Hashtable levelData;
	CoreDataManager coreManager;
	
	float easyThreshold;
	float hardThreshold;
	int failEasyGoto;
	int succeedHardGoto;
	int minQuestions;
	int maxQuestions;
	
	int thingsHiding;
	int thingsToFind;
	string gameMode;
	string sceneComplexity;
	
	public int currentLevel;
	public int currentCategoryID;
	public string currentCategory = "VisualScanning";
	
	public HS_DataManager(AGGameIndex gameIndex, int categoryID, string file) {
		currentCategoryID = categoryID;
		Hashtable gameData = CategoriesData.getSharedData(file).getGameDataForIndex(gameIndex);
		allLevels = (Hashtable)gameData["ProgressionData"];
		coreManager = new CoreDataManager(currentCategoryID);
		currentLevel = coreManager.getCurrentLevel();
	}
	
	public void fetchLevelData() {
		levelData = (Hashtable)allLevels[string.Format("level{0}", currentLevel)];
		if(levelData == null) {
			Debug.Log(@"Exception: not data for current level available ... trying level1 ...");
			currentLevel = 1;
			levelData = (Hashtable)allLevels["level1"];
		}
		easyThreshold = AGGameState.GetAsFloat(levelData["easyThreshold"]);
		hardThreshold = AGGameState.GetAsFloat(levelData["hardThreshold"]);
		failEasyGoto = AGGameState.GetAsInt(levelData["failEasyGoto"]);
		succeedHardGoto = AGGameState.GetAsInt(levelData["succeedHardGoto"]);
		minQuestions = AGGameState.GetAsInt(levelData["minQuestions"]);
		maxQuestions = AGGameState.GetAsInt(levelData["maxQuestions"]);
	}
	
	// The question's numbers and one of the level's scenes.
	public void loadQuestion() {
		thingsHiding = AGGameState.GetAsInt(levelData["thingsHiding"]);
		thingsToFind = AGGameState.GetAsInt(levelData["thingsToFind"]);
		gameMode = (string)levelData["gameMode"];
		ArrayList scenes = (ArrayList)levelData["scenes"];
		sceneComplexity = (string)scenes[UnityEngine.Random.Range(0, scenes.Count)];
	}
	
	public int getThingsHiding() { return thingsHiding; }
	public int getThingsToFind() { return thingsToFind; }
	public string getGameMode() { return gameMode; }
	public string getSceneComplexity() { return sceneComplexity; }
	
	// Adds the question's answers to the level's; true when the level is done (mastered or played out) and the level changed.
	public bool calculateResult(int attempts, int corrects) {
		bool levelDone, hasMastered;
		currentLevel = coreManager.addLevelResult("Animals", attempts, corrects, currentLevel,
			allLevels.ContainsKey(string.Format("level{0}", currentLevel + 1)), easyThreshold, hardThreshold,
			failEasyGoto, succeedHardGoto, minQuestions, maxQuestions, currentCategoryID, currentCategory,
			out levelDone, out hasMastered);
		return levelDone;
	}
}
