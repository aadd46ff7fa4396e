/*
 * Loads the bumper car game's level table from "bumperCarProgression", whose entries are keyed
 * "level1", "level2" and so on. fetchLevelData picks the level saved under PlayerPrefs
 * "BC_CurrentLevel" and copies its tuning values into public fields. The fetch methods then hand
 * out shuffled copies of that level's lists, so fetchLevelData must have run first. Each finished
 * round is recorded per sound in the core data of the category, and the level's minQ, maxQ and
 * easyThreshold decide whether that sound counts as mastered.
 */
using UnityEngine;
using System.Collections;

public class CW_BC_DataManager
{

	private Hashtable allLevels;
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;
	private Hashtable currentLevelData;

	public int currentLevel;
	/// <summary>
	/// Field initialisers run before the constructor body, so the CoreDataManager built in the
	/// constructor always gets this ID.
	/// </summary>
	public int currentCategoryID = 193;
	public string currentCategory = "Initial Consonant Sounds";
	public int allLevelsCount;

	public float easyThreshold;
	public float hardThreshold;
	public int minQ;
	public int maxQ;
	public int conveyorSpeed;

	public int totalCarInPreBumper;
	public int tires;
	public int powerUpLettersATime;
	public int letterNeededToWinObj;
	public int carATimeInBumper;
	public int timeLimitPerCar;

	public string currentPlayedLetter;

	public CW_BC_DataManager (AGGameIndex gameIndex)
	{
		CategoriesData dataObject = CategoriesData.getSharedData (null);
		Hashtable data = dataObject.getGameDataForIndex (gameIndex);
		allLevels = (Hashtable) data ["bumperCarProgression"];
		allLevelsCount = allLevels.Count;

		coreManager = new CoreDataManager (currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict ();

		// PlayerPrefs.GetInt gives 0 when the key was never saved, so a first run looks for
		// "level0" and fetchLevelData falls back to "level1".
		currentLevel = PlayerPrefs.GetInt ("BC_CurrentLevel");
	}

	public void fetchLevelData ()
	{
		if (allLevels == null) {
			Debug.Log ("Exception: level data not available ... something wrong with plist");
			return;
		}

		// The level is read again on every fetch rather than taken from the constructor's value.
		currentLevel = PlayerPrefs.GetInt ("BC_CurrentLevel");
		Debug.Log ("DM_Current_Level:" + currentLevel);

		string levelKey = string.Format ("level{0}", currentLevel);
		currentLevelData = (Hashtable)allLevels [levelKey];
		// Only the data falls back to level1; currentLevel keeps the number that had no entry.
		if (currentLevelData == null) {
			Debug.Log ("Exception: not data for current level available ... trying level1 ...");
			currentLevelData = (Hashtable)allLevels ["level1"];
			if (currentLevelData == null) {
				Debug.Log ("Exception: not data for any level available ... terminate");
				// Returning here leaves the tuning fields with their earlier values, or their
				// defaults on a first call.
				return;
			}
		}

		easyThreshold = CW_BC_Constants.GetAsFloat (currentLevelData ["easyThreshold"]);
		hardThreshold = CW_BC_Constants.GetAsFloat (currentLevelData ["hardThreshold"]);
		minQ = CW_BC_Constants.GetAsInt (currentLevelData ["minQ"]);
		maxQ = CW_BC_Constants.GetAsInt (currentLevelData ["maxQ"]);
		conveyorSpeed = CW_BC_Constants.GetAsInt (currentLevelData ["conveyorSpeed"]);

		totalCarInPreBumper = CW_BC_Constants.GetAsInt (currentLevelData ["totalCarInPreBumper"]);
		tires = CW_BC_Constants.GetAsInt (currentLevelData ["tires"]);
		powerUpLettersATime = CW_BC_Constants.GetAsInt (currentLevelData ["powerUpLettersATime"]);
		letterNeededToWinObj = CW_BC_Constants.GetAsInt (currentLevelData ["letterNeededToWinObj"]);
		carATimeInBumper = CW_BC_Constants.GetAsInt (currentLevelData ["carATimeInBumper"]);
		timeLimitPerCar = CW_BC_Constants.GetAsInt (currentLevelData ["timeLimitPerCar"]);
	}

	//shuffle the list
	ArrayList ShuffleList(ArrayList _list) {
		// The loop empties the list it is given, which is why the public fetch methods pass in a
		// new ArrayList copy and the level data keeps its lists.
		ArrayList newList = new ArrayList ();
		while (_list.Count > 0) {
			// The integer Random.Range excludes its upper bound, so ind is always a valid index of
			// the shrinking list.
			int ind = Random.Range (0, _list.Count);
			newList.Add (_list[ind]);
			_list.RemoveAt (ind);
		}

		return newList;
	}

	// { letter, possibleObjects } of the letters whose cars are played
	public ArrayList fetchCorrectPlayingObjects() {
		return ShuffleList (new ArrayList ((ArrayList)currentLevelData ["correctObjects"]));
	}

	// { letter, possibleObjects } of the objects that match no car
	public ArrayList fetchIncorrectPlayingObjects() {
		return ShuffleList (new ArrayList ((ArrayList)currentLevelData ["incorrectObjects"]));
	}

	// letters of the text bases that do not win the object
	public ArrayList fetchIncorrectPowerUpLetters() {
		return ShuffleList (new ArrayList ((ArrayList)currentLevelData ["incorrectPowerUpLetters"]));
	}

	/// <summary>
	/// Turns a letter into the sound key used in the core data. For example "B" becomes "/b/",
	/// while q, x and c map to "/kw/", "/ks/" and "/k/".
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

	// the bumper car round of one letter
	public void calculateLevelResult (int attempts, int corrects, string currentLetter) {
		// This method and calculateResultForPreBumper record through the same path; only their
		// callers differ.
		saveLetterResult (letterToCalculate (currentLetter), attempts, corrects);
	}

	// the cars of the conveyor belt, one letter each
	public void calculateResultForPreBumper (int attempts, int corrects, string currentLetter) {
		saveLetterResult (letterToCalculate (currentLetter), attempts, corrects);
	}

	private void saveLetterResult (string representingLetter, int attempts, int corrects) {
		// A sound seen for the first time gets an entry with hasMastered false, because the bool
		// cast further down needs that key to hold a value.
		Hashtable letterData = (Hashtable) allCategoriesCoreData[representingLetter];
		if (letterData == null) {
			letterData = new Hashtable ();
			letterData ["hasMastered"] = false;
			allCategoriesCoreData[representingLetter] = letterData;
		}

		// questionsPlayed, levelAttempts and levelCorrects are the counters that judge mastery,
		// while the totals written below only accumulate.
		int questionsPlayed = CW_BC_Constants.GetAsInt(letterData ["questionsPlayed"]) + 1;
		int levelAttempts = CW_BC_Constants.GetAsInt(letterData ["levelAttempts"]) + attempts;
		int levelCorrects = CW_BC_Constants.GetAsInt(letterData ["levelCorrects"]) + corrects;
		bool masteredLetter = (bool)letterData["hasMastered"];

		// check for minimum Q
		if (questionsPlayed >= minQ) {
			float threshold;
			if (levelCorrects > 0) {
				// This is the number of wrong attempts per correct one. For example, 5 attempts
				// with 4 correct give (5-4)/4 = 0.25, which counts as mastered when easyThreshold
				// is 0.25 or more.
				threshold = (float)(levelAttempts - levelCorrects)/(float)levelCorrects;
			} else {
				// With no corrects the ratio is set to 100, so the sound is not mastered unless
				// easyThreshold reaches 100.
				threshold = 100;
			}
			// Once minQ is reached, the result is recomputed on every round, so a sound that was
			// marked mastered can lose that status again.
			masteredLetter = threshold <= easyThreshold;
		}

		// CHECK MAX Q
		if (questionsPlayed >= maxQ) {
			masteredLetter = true;
		}

		letterData ["totalQuestionsPlayed"] = CW_BC_Constants.GetAsInt(letterData ["totalQuestionsPlayed"]) + 1;
		letterData ["attempted"] = CW_BC_Constants.GetAsInt(letterData ["attempted"]) + attempts;
		letterData ["solved"] = CW_BC_Constants.GetAsInt(letterData ["solved"]) + corrects;
		letterData ["questionsPlayed"] = questionsPlayed;
		letterData ["levelAttempts"] = levelAttempts;
		letterData ["levelCorrects"] = levelCorrects;
		letterData ["hasMastered"] = masteredLetter;

		// The whole dictionary is written back and saved after every single round.
		coreManager.setResultDict (allCategoriesCoreData);
		coreManager.saveManager ();
	}
}
