/*
 * Tracks the player's level in the stack-sorting game and per-letter mastery, and moves the player
 * between levels from their results. The constructor loads the level table for the game and the
 * per-letter progress held by CoreDataManager, and it reads the saved level. fetchLevelData then
 * fills the public settings for that level. During play, calculateLevelResult updates one letter's
 * counters and mastery flag. checkIfLevelDone completes the level once every object's letter is
 * mastered. Completion scores the whole level, picks the next level from the thresholds, saves and
 * logs the result, and clears the per-letter level counters.
 */
using UnityEngine;
using System.Collections;

public class CW_DataManager : MonoBehaviour
{

	/// <summary>
	/// Maps keys of the form "level{n}" to each level's settings table.
	/// </summary>
	private Hashtable allLevels;
	/// <summary>
	/// Per-letter progress, keyed by sound strings such as "/k/" that letterToCalculate produces.
	/// Each entry is a Hashtable holding question and attempt counters and a mastery flag.
	/// </summary>
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;

	public int currentLevel;
	public int currentCategoryID = 193;
	public string currentCategory = "Initial Consonant Sounds";

	public float easyThreshold;
	public float hardThreshold;
	public int minQ;
	public int maxQ;
	public int objectsPerSection;
	public int numOfChoiceAtATime;
	public int conveyorSpeed;
	public bool cartHasConveyorBelt;
	public bool showNameOfObjects;
	public int sectionsCount;

	public int failEasyGoto;
	public int succeedHardGoto;

	public ArrayList sectionsArray = new ArrayList ();
	public ArrayList objectsInLevel = new ArrayList ();
	private ArrayList objectsToPlay;

	public string sectionColor;
	public string sectionLetter;
	string representingLetterForObject;				// useful in calculating level results for the object
	string objectName;

	/// <summary>
	/// Set to 44 or 56 by the constructor, depending on the game; fetchLevelData clamps the current
	/// level to this value.
	/// </summary>
	int totalLevels = 44;
	int[] stackSorting1Levels = new int[]{1,2,4,6,9,11,13,16,18,21,22,24,26,29,31,33,35,39,41,44};
	int[] stactSorting2Levels = new int[]{3,7,8,9,12,13,17,18,19,23,24,28,29,30,33,34,37,38,42,43,47,48,49,50,55,56};


	public CW_DataManager (AGGameIndex gameIndex, int categoryIndex, string file)
	{
		CategoriesData dataObject = CategoriesData.getSharedData (file);
		Hashtable data = dataObject.getGameDataForIndex (gameIndex); 
		allLevels = (Hashtable) data ["sortObjectIntoGroupsProgression"];
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();

		if (gameIndex == AGGameIndex.k_CircusWorld_StackSortingII) {
			totalLevels = 56;
		} else {
			totalLevels = 44;
		}

		// PlayerPrefs.GetInt returns 0 when the key has never been stored, so 0 is treated as a
		// first run, and level 1 is stored.
		currentLevel = PlayerPrefs.GetInt ("SS_CurrentLevel");
		if (currentLevel == 0) {
			// First Level
			currentLevel = 1;
			PlayerPrefs.SetInt("SS_CurrentLevel", currentLevel);
		} 
	}

	public void fetchLevelData ()
	{
		if (allLevels == null) {
			Debug.Log ("Exception: level data not available ... something wrong with plist");
			return;
		}
		
		currentLevel = PlayerPrefs.GetInt ("SS_CurrentLevel");
		Debug.Log ("DM_Current_Level:" + currentLevel);
		if(currentLevel == 0){
			currentLevel = 0; //first level, not needed
		}
		
		// A saved level above the game's range is clamped, so a value saved by the 56-level game
		// still loads in the 44-level game.
		if (currentLevel > totalLevels) {
			currentLevel = totalLevels;
		}
		
		string levelKey = string.Format ("level{0}", currentLevel);
		Hashtable currentLevelData = (Hashtable)allLevels [levelKey];
		// A level missing from the table falls back to "level1". If that is missing too, the
		// public settings keep their previous values.
		if (currentLevelData == null) {
			Debug.Log ("Exception: not data for current level available ... trying level1 ...");
			currentLevelData = (Hashtable)allLevels ["level1"];
			if (currentLevelData == null) {
				Debug.Log ("Exception: not data for any level available ... terminate");
				return;
			}
		}
		
		easyThreshold = CW_Constants.GetAsFloat (currentLevelData ["easyThreshold"]);
		hardThreshold = CW_Constants.GetAsFloat (currentLevelData ["hardThreshold"]);
		minQ = CW_Constants.GetAsInt (currentLevelData ["minQ"]);
		maxQ = CW_Constants.GetAsInt (currentLevelData ["maxQ"]);

		failEasyGoto = CW_Constants.GetAsInt (currentLevelData["failEasyGoto"]);
		succeedHardGoto = CW_Constants.GetAsInt (currentLevelData["succeedHardGoto"]);
		conveyorSpeed = CW_Constants.GetAsInt(currentLevelData ["conveyorSpeed"]);
		showNameOfObjects = (bool)currentLevelData["showName"];
		objectsPerSection = CW_Constants.GetAsInt(currentLevelData ["objectPerSection"]);
		numOfChoiceAtATime = CW_Constants.GetAsInt(currentLevelData ["numOfChoiceAtTime"]);
		cartHasConveyorBelt = (bool)currentLevelData ["cartHasConveyor"];
		sectionsArray = (ArrayList)currentLevelData ["sections"];
		objectsInLevel = (ArrayList)currentLevelData ["objectsInLevel"];
		sectionsCount = sectionsArray.Count;

		// Clone gives a separate list, so shuffling and iterating objectsToPlay leave
		// objectsInLevel in its order. The object Hashtables inside are shared by both lists.
		objectsToPlay = new ArrayList ();
		objectsToPlay=(ArrayList)objectsInLevel.Clone();
	}
	
	//shuffle the list
	ArrayList ShuffleList(ArrayList _list) {
		// Draws a random remaining element each step until the input is empty, so the list passed
		// in is left empty. The caller reassigns objectsToPlay to the result.
		ArrayList newList = new ArrayList ();
		while (_list.Count > 0) {
			int ind = Random.Range (0, _list.Count);
			newList.Add (_list[ind]);
			_list.RemoveAt (ind);
		}
		
		return newList;
	}
	
	public ArrayList fetchCorrectPlayingObjects() {
		objectsToPlay = ShuffleList (objectsToPlay);
		return objectsToPlay;
	}

	/// <summary>
	/// Turns a letter into the sound key used in the progress table: "Q" gives "/kw/", "x" gives
	/// "/ks/", "C" gives "/k/", and "B" gives "/b/".
	/// </summary>
	private string letterToCalculate (string letter) {
		string theLetter = string.Empty;
		
		if (letter == "q" || letter == "Q") {
			theLetter = "/kw/";
		} else if (letter == "x" || letter == "X") {
			theLetter = "/ks/";
		} else if (letter == "c" || letter == "C") {
			theLetter = "/k/";
		} else {
			theLetter = "/" + letter.ToLower() + "/";
		}
		
		return theLetter;
	}
	
	public bool checkIfLevelDone(){
		bool levelComplete = true;

		foreach (Hashtable objInfo in objectsToPlay) {
			string objName = (string)objInfo ["name"];
			string letter = (string)objInfo["representingLetter"];
			
			// Only the first character of the representing letter selects the sound key.
			char mletter = letter[0];
			letter = letterToCalculate (mletter.ToString());
			
			
			Hashtable thisLetterData = (Hashtable)allCategoriesCoreData [letter];
			bool hasMastered = (bool)thisLetterData["hasMastered"];
			if(!hasMastered){
				levelComplete = false;
				// The loop stops at the first object whose letter is not yet mastered; the data is
				// saved whether or not the level completes.
				break;
			}
		}
		
		if (levelComplete) {
			Debug.Log("Level switch");
			completeCurrentLevel();
		} 
		
		saveData();

		return levelComplete;
	}
	
	public void calculateLevelResult (int attempts, int corrects, string currentLetter) {
		
		// Adds one question's attempts and corrects to the letter's level and overall counters.
		// Once minQ questions have been played, it sets mastery from the error ratio (attempts -
		// corrects) / corrects. For example, 5 attempts with 4 corrects gives 0.25, which counts
		// as mastered if easyThreshold is 0.25 or higher. With zero corrects the ratio is 100, so
		// the letter is not mastered. Reaching maxQ questions marks the letter mastered regardless
		// of the ratio.
		representingLetterForObject = letterToCalculate(currentLetter);

		if (coreManager == null){
			return;
		}
		
		Hashtable letterData = (Hashtable) allCategoriesCoreData[representingLetterForObject];
		
		if (letterData == null){
			return;
		}

		int questionsPlayed = CW_BC_Constants.GetAsInt(letterData ["questionsPlayed"]);
		int levelAttempts =CW_BC_Constants.GetAsInt(letterData ["levelAttempts"]);
		int levelCorrects =CW_BC_Constants.GetAsInt(letterData ["levelCorrects"]);
		int totalQuestionsPlayed = CW_BC_Constants.GetAsInt(letterData ["totalQuestionsPlayed"]);
		
		int overallAttempted = CW_BC_Constants.GetAsInt(letterData ["attempted"]);
		int overallSolved = CW_BC_Constants.GetAsInt(letterData["solved"]);

		bool masteredLetter = (bool)letterData["hasMastered"];
		
		questionsPlayed += 1;
		levelAttempts   += attempts;
		levelCorrects   += corrects;
		
		totalQuestionsPlayed += 1;

		overallAttempted += attempts;
		overallSolved += corrects;
		
		// check for minimum Q
		if (questionsPlayed >= minQ) {
			float threshold;
			if (levelCorrects > 0) {
				threshold = (float)(levelAttempts - levelCorrects)/(float)levelCorrects;
			} else {
				threshold = 100;
			}
			
			if (threshold > easyThreshold) {
				masteredLetter = false;
			} else {
				masteredLetter = true;
			}
		}
		
		// CHECK MAX Q
		if (questionsPlayed >= maxQ) {
			masteredLetter = true;
		}
		
		letterData [@"totalQuestionsPlayed"] = totalQuestionsPlayed;
		letterData ["attempted"] = overallAttempted;
		letterData ["solved"] = overallSolved;
		
		letterData ["questionsPlayed"] = questionsPlayed;
		letterData ["levelAttempts"] = levelAttempts;
		letterData ["levelCorrects"] = levelCorrects;
		letterData ["hasMastered"] = masteredLetter;
		
		if (masteredLetter) {
			// The mastery check is repeated after each question, so one later weak answer before
			// maxQ can clear the flag again.
			foreach (Hashtable objInfo in objectsToPlay) {
				string letter = (string)objInfo["representingLetter"];
				if (letter == currentLetter) {
					Debug.Log("Has Mastered Letter:"+letter);
					break;
				}
			}
		}

		saveData();
	}
	
	private void completeCurrentLevel(){
		string levelKey = string.Format ("level{0}", currentLevel);
		// Sums the level counters of the letter of each object in the level, and scores the level
		// with the same error ratio used per letter. A letter shared by several objects is counted
		// once per object.
		int thisLevelAttempts=0;
		int thisLevelCorrects=0;
		int thisLevelQuestionsPlayed=0;
		
		foreach (Hashtable objInfo in objectsInLevel) {
			string letter = (string)objInfo["representingLetter"];
			letter = letterToCalculate(letter);
			Hashtable thisLetterData = (Hashtable)allCategoriesCoreData [letter];	
			
			thisLevelAttempts += CW_BC_Constants.GetAsInt(thisLetterData[@"levelAttempts"]);
			thisLevelCorrects += CW_BC_Constants.GetAsInt(thisLetterData[@"levelCorrects"]);
			thisLevelQuestionsPlayed += CW_BC_Constants.GetAsInt(thisLetterData[@"questionsPlayed"]);
		}
		
		float threshold;
		if (thisLevelCorrects > 0) {
			threshold = (float)(thisLevelAttempts - thisLevelCorrects)/(float)thisLevelCorrects;
		} else {
			threshold = 100;
		}
		
		levelCompleteWithThreshold (threshold, thisLevelAttempts, thisLevelCorrects);
	}
	
	/// <summary>
	/// A ratio above easyThreshold sends the player to failEasyGoto. Any ratio at or below
	/// easyThreshold sends the player to succeedHardGoto and fires a level news feed. A pass on the
	/// last level keeps currentLevel where it is.
	/// </summary>
	public void levelCompleteWithThreshold(float obtainedThreshold, int levelAttempts, int levelCorrects){
		int oldLevel = currentLevel;
		if (obtainedThreshold > easyThreshold) {
			AGGameState.saveLevelStatsDictionaryForSkillId (currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, false, AGLevelSnapshotType.K_Error);
			currentLevel = failEasyGoto;
			Debug.Log("Stay on same level");
			// Stay on the same level
		} else if (obtainedThreshold <= easyThreshold && obtainedThreshold > hardThreshold) {
			if (currentLevel < totalLevels) {
				AGGameState.saveLevelStatsDictionaryForSkillId (currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, true, AGLevelSnapshotType.K_Error);
				currentLevel = succeedHardGoto;
				AGGameState.fireNewsFeedForSkill (currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		} else if (obtainedThreshold <= hardThreshold) {
			if (currentLevel < totalLevels) {
				AGGameState.saveLevelStatsDictionaryForSkillId (currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, true, AGLevelSnapshotType.K_Error);
				currentLevel = succeedHardGoto;
				AGGameState.fireNewsFeedForSkill (currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}
		
		coreManager.setCurrentLevel (currentLevel);
		
		// The category is marked complete, and its news feed is fired, only on the first
		// completion of the final level, while its status is still 0.
		if ((oldLevel == totalLevels) && (coreManager.getCategoryStatus () == 0)) {
			coreManager.setCategoryStatus (1);
			AGGameState.fireNewsFeedForSkill (currentCategory, currentCategoryID, oldLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
		}
		
		saveData ();
		coreManager.LogProgressionData (oldLevel, currentLevel, obtainedThreshold, levelAttempts,levelCorrects);
		// The counters are reset after saveData has run, so the cleared values are stored only at
		// the next save.
		resetLevelSpecificData ();
	}

	public void saveData () {
		coreManager.setCurrentLevel (currentLevel);
		coreManager.setResultDict (allCategoriesCoreData);
		coreManager.saveManager ();
	}
	
	private void resetLevelSpecificData () {
		// Clears the level counters and mastery flags of every letter, not only the letters in
		// this level. The overall "attempted", "solved" and "totalQuestionsPlayed" totals are
		// kept.
		foreach (string letter in allCategoriesCoreData.Keys) {
			Hashtable thisLetterData = (Hashtable)allCategoriesCoreData[letter];
			thisLetterData ["questionsPlayed"] = 0;
			thisLetterData["levelAttempts"] = 0;
			thisLetterData["levelCorrects"] = 0;
			thisLetterData["hasMastered"] = false;
		}
	}
}
