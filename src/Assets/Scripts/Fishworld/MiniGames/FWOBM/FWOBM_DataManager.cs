using UnityEngine;
using System.Collections;

// The whale game's progression: the level data of k_FishWorld_WhaleGame ("Levels" → "level{N}") and the child's level,
// kept by CoreDataManager. One shared instance for the whole game.
public class FWOBM_DataManager
{
	static FWOBM_DataManager sharedInstance;

	// What the child may do to the bubbles in the current level (read by the bubbles and the split checker).
	public static bool DragToCombineActive;
	public static bool SlashToSplitActive;

	public int currentCategoryID = 63;
	public string currentCategory = "Object Based Math";
	public AGGameIndex gameIndex = AGGameIndex.k_FishWorld_WhaleGame;

	Hashtable allLevels;
	CoreDataManager coreManager;

	#region Current Level Properties
	public int currentLevel = 1;
	float easyThreshold;
	float hardThreshold;
	int failEasyGoto;
	int succeedHardGoto;
	int minQuestions;
	int maxQuestions;

	public int MathOperation;
	public int MinNumberAsked;
	public int MaxNumberAsked;
	public string StartingBubbleSizeData;
	public string NoOfBubbles;
	public string SameNumberedBubble;
	public int MinBubbleSize;
	public int MaxBubbleSize;
	public int MinNoOfFishes;
	public int MaxNoOfFishes;
	public int MinNoOfBubbles;
	public int MaxNoOfBubbles;
	#endregion

	#region Current Question Properties
	public int RandomQuestionNumber;
	#endregion

	public static FWOBM_DataManager getSharedInstance()
	{
		if(sharedInstance == null)
		{
			sharedInstance = new FWOBM_DataManager();
		}
		return sharedInstance;
	}

	FWOBM_DataManager()
	{
		CategoriesData catData = CategoriesData.getSharedData(null);
		Hashtable gameData = catData.getGameDataForIndex(gameIndex);
		allLevels = (Hashtable)gameData["Levels"];
		coreManager = new CoreDataManager(currentCategoryID);
		currentLevel = coreManager.getCurrentLevel();
	}

	/// <summary>
	/// Reads the data of the level the child is on (the one the last result moved to).
	/// </summary>
	public void nextLevel()
	{
		Hashtable levelData = (Hashtable)allLevels[string.Format("level{0}", currentLevel)];
		if(levelData == null)
		{
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			currentLevel = 1;
			levelData = (Hashtable)allLevels["level1"];
		}

		easyThreshold = AGGameState.GetAsFloat(levelData["EasyThreshold"]);
		hardThreshold = AGGameState.GetAsFloat(levelData["HardThreshold"]);
		failEasyGoto = AGGameState.GetAsInt(levelData["FailEasyGoto"]);
		succeedHardGoto = AGGameState.GetAsInt(levelData["SucceedHardGoto"]);
		minQuestions = AGGameState.GetAsInt(levelData["MinQ"]);
		maxQuestions = AGGameState.GetAsInt(levelData["MaxQ"]);

		MathOperation = AGGameState.GetAsInt(levelData["MathOperation"]);
		MinNumberAsked = AGGameState.GetAsInt(levelData["MinNumberAsked"]);
		MaxNumberAsked = AGGameState.GetAsInt(levelData["MaxNumberAsked"]);
		StartingBubbleSizeData = levelData["StartingBubbleSizeData"].ToString();
		NoOfBubbles = levelData["NoOfBubbles"].ToString();
		SameNumberedBubble = levelData["SameNumberedBubble"].ToString();
		MinBubbleSize = AGGameState.GetAsInt(levelData["MinBubbleSize"]);
		MaxBubbleSize = AGGameState.GetAsInt(levelData["MaxBubbleSize"]);
		MinNoOfFishes = AGGameState.GetAsInt(levelData["MinNoOfFishes"]);
		MaxNoOfFishes = AGGameState.GetAsInt(levelData["MaxNoOfFishes"]);
		MinNoOfBubbles = AGGameState.GetAsInt(levelData["MinNoOfBubbles"]);
		MaxNoOfBubbles = AGGameState.GetAsInt(levelData["MaxNoOfBubbles"]);
		DragToCombineActive = (bool)levelData["DragToCombineActive"];
		SlashToSplitActive = (bool)levelData["SlashToSplitActive"];
	}

	/// <summary>
	/// Picks the number the whale asks for.
	/// </summary>
	public void nextQuestion()
	{
		RandomQuestionNumber = Random.Range(MinNumberAsked, MaxNumberAsked + 1);
	}

	/// <summary>
	/// Adds the question's answers to the level's; true when the child has mastered the level. When the level is played
	/// (mastered or its questions used up) the child moves on: below the easy threshold to FailEasyGoto, between the thresholds
	/// to the next level, above the hard one to SucceedHardGoto.
	/// </summary>
	public bool CalculateResult(int attempts, int corrects)
	{
		bool levelDone, hasMastered;
		currentLevel = coreManager.addLevelResult("Fishes", attempts, corrects, currentLevel,
			allLevels.ContainsKey(string.Format("level{0}", currentLevel + 1)), easyThreshold, hardThreshold,
			failEasyGoto, succeedHardGoto, minQuestions, maxQuestions, currentCategoryID, currentCategory,
			out levelDone, out hasMastered);
		return hasMastered;
	}
}
