/*
 * Tracks a player's progress through numbered picnic levels. The constructor parses a plist
 * progression table and restores the saved level through the currentLevel setter. That setter
 * loads the level's BWPLevelData and zeroes the answer counters. Answers reported to
 * updateAnswersWithType add to the running totals, and once enough are correct, calculateResults
 * picks the next level. saveData hands the level and the result dictionary to a CoreDataManager to
 * be stored.
 */
using UnityEngine;
using System.Collections;

public class BWPicnicDataManager {
	
	private const int PICNIC_SKILL_ID = 185;
	
	private int newLevel;
	
	private Hashtable dataDictionary;
	
	public BWPLevelData level;
	
	public int basicAnswers = 0;
	public int easyAnswers = 0;
	public int mediumAnswers = 0;
	public int hardAnswers = 0;
	
	public int wrongAttempts = 0;
	public int successfulAttemps = 0;
	
	private int levelAttempts = 0;
	private int levelCorrects = 0;
	
	CoreDataManager coreManager;
	Hashtable resultDict;
	
	public BWPicnicDataManager() {
		TextAsset dataAsset = LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.plistPath+"BWPProgression") as TextAsset;
		
		coreManager = new CoreDataManager(PICNIC_SKILL_ID);
		resultDict = coreManager.getResultDict();
		
		dataDictionary = new Hashtable();
		// The saved level is applied only if the plist parses. When no level has been saved,
		// GetInt yields 0, which the setter turns into level 1.
		if (PListManager.ParsePListFile(dataAsset.text, ref dataDictionary)) {
			currentLevel = PlayerPrefs.GetInt("levelNumber");
		}
	}
	
	
	private static int colorId = 0;
	public static int getBubbleColorId() {
		return colorId;
	}
	
	/// <summary>
	/// Alternates between 0 and 1: 0 becomes 1, and 1 becomes 0.
	/// </summary>
	public static void changeBubbleColorId() {
		colorId++;
		colorId %= 2;
	}
	
	public int currentLevel {
		// A value of 0 becomes 1, and a value of 20 or more becomes 20; other values pass through.
		// The clamped value is written to PlayerPrefs, then its "level<n>" entry is wrapped in a
		// BWPLevelData and the per-level counters restart at zero.
		set {
			
			if (value == 0)
				value = 1;
			
			int levelCap = 20;
			
			if (value >= levelCap)
				value = levelCap;
			
			PlayerPrefs.SetInt("levelNumber",value);
			
			PlayerPrefs.Save();
			
			newLevel = value;
			
			string levelKey = "level"+newLevel;
			
			Hashtable levelDictionary = (Hashtable)dataDictionary[levelKey];
			
			level = new BWPLevelData(levelDictionary);
			
			successfulAttemps = 0;
			levelCorrects = 0;
			levelAttempts = 0;
			
			easyAnswers = 0;
			hardAnswers = 0;
			basicAnswers = 0;
			mediumAnswers = 0;
		}
		
		get {
			return newLevel;
		}
	}
	
	private void resetLevelSpecificData() {
		
	}
	
	/// <summary>
	/// Null gives 0. Long, float and double values are narrowed with truncation, so 3.9 gives 3.
	/// Any other boxed type falls through to a direct unbox to int, which throws
	/// InvalidCastException.
	/// </summary>
	public int GetAsInt(object theObject)
	{
		if (theObject == null)
			return 0;
		
		if (theObject.GetType() == typeof(int))
			return (int)theObject;
		else if (theObject.GetType() == typeof(long))
			return (int)((long)theObject);
		else if (theObject.GetType() == typeof(float))
			return (int)((float)theObject);
		else if (theObject.GetType() == typeof(double))
			return (int)((double)theObject);
			
		return (int)theObject;
	}
	
	public void updateAnswersWithType(string questionType,int reportType, bool correct) {
		levelAttempts++;
		if (correct)
			levelCorrects++;
		
		int saveCorrects = levelCorrects;
		int saveAttempt = levelAttempts;
		
		// Each type field receives the level's total correct count, not a count for that type
		// alone.
		switch (questionType)
		{
			case "easy" : 
						easyAnswers = levelCorrects;
						break;
						
			case "basic" :
						basicAnswers = levelCorrects;
						break;
						
			case "medium" :
						mediumAnswers = levelCorrects;
						break;
			
			default:
						hardAnswers = levelCorrects;
						break;					
			
		}
		
		// Results are judged only once the level's correct answers reach its minQuestions.
		if(saveCorrects >=  level.minQuestions)
			calculateResults(saveAttempt, saveCorrects);
	}
	
	public void saveData() {
		coreManager.setCurrentLevel(currentLevel);
		coreManager.setResultDict(resultDict);
		coreManager.saveManager();
	}
	
	public ArrayList questionsForCurrentLevel() {
		return null;
	}
	
	public void populateNewLevel() {
		
	}
	
	public void moveToLevelWithNumber(int levelNumber) {
		
	}
	
	public void calculateResults(int totalAttempts, int totalCorrects) {
		int incorrects = totalAttempts - totalCorrects;
		
		
		// Threshold levels score the fraction answered correctly. For example, 8 attempts with 2
		// wrong gives 1 - 2/8 = 0.75, which is compared with hardThreshold to choose hardWinGoTo
		// or easyFailGoTo.
		if (level.isThresholdDependent) {
			float correctPercent  = 1.0f;
			if (incorrects > 0) {
				correctPercent = 1.0f - ((float)incorrects / (float)totalAttempts);
			}
			
			if (correctPercent >= level.hardThreshold) {
				currentLevel = level.hardWinGoTo;
				resetLevelSpecificData();
			}
			else {
				currentLevel = level.easyFailGoTo;
				resetLevelSpecificData();
			}
		}
		else {
			
			// Otherwise, the first type whose positive minimum is met moves the player to
			// hardWinGoTo. If no minimum is met, the level and the counters stay as they are.
			if (level.minBasicQuestions > 0 && basicAnswers >= level.minBasicQuestions) {
				
				currentLevel = level.hardWinGoTo;
				resetLevelSpecificData();
			}
			else if (level.minEasyQuestions > 0 && easyAnswers >= level.minEasyQuestions) {
				
				currentLevel = level.hardWinGoTo;
				resetLevelSpecificData();
			}
			else if (level.minMediumQuestions > 0 && mediumAnswers >= level.minMediumQuestions) {
				currentLevel = level.hardWinGoTo;
				resetLevelSpecificData();
			}
			else if (level.minHardQuestions > 0 && hardAnswers >= level.minHardQuestions) {
				currentLevel = level.hardWinGoTo;
				resetLevelSpecificData();
			}
		}
	}
	
	
	
	
}
