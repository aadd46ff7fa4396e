/*
 * Tracks a spelling game's progress through levels. Construction loads the level table for this
 * game index and the saved per-phrase records, then selects the current level's phrase lists and
 * picks a target phrase. After each answered phrase, calculateItemResult updates that phrase's
 * counters and mastery. Once every phrase of the level is mastered, the pooled error ratio decides
 * whether the level advances. The level counters are then cleared and the records are saved
 * through the CoreDataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CW_PS_DataManager
{
	public int 				   currentCategoryID = 184;
	public string 			   currentCategory = "Sense Of Spelling";
	public AGGameIndex 		   gameIndex = AGGameIndex.k_CircusWorld_PuzzleSpelling;
	public int 				   currentLevel = 1;

	private Hashtable 		   allLevels;
	/// <summary>
	/// Maps each lower-cased phrase to a Hashtable of counters: per-level questionsPlayed,
	/// levelAttempts, levelCorrects and hasMastered, plus lifetime totalQuestionsPlayed, attempted
	/// and solved.
	/// </summary>
	private Hashtable          allCategoriesCoreData ;
	private CoreDataManager    coreManager ;

	/// <summary>
	/// These are compared against the average number of wrong attempts per question, so a lower
	/// ratio means better play. hardThreshold is fixed at 0 by fetchLevelData.
	/// </summary>
	private float 			   easyThreshold, hardThreshold ;
	private int				   minQuestions,maxQuestions;
	private string[]		   availableEasyPhrases ;
	private string[]		   availableHardPhrases ;
	private string[]		   allPhrases ;

	public string			   currentPhraseToFind ;
	private GameObject[]	   allFloatingAlphabets ;

	/// <summary>
	/// The saved records must be loaded before initiateDataMgr runs, because fetchLevelData reads
	/// the current level from coreManager.
	/// </summary>
	public CW_PS_DataManager ()
	{
		CategoriesData categoryData = CategoriesData.getSharedData (null);
		Hashtable categoriesGameData = categoryData.getGameDataForIndex (gameIndex);
		allLevels = (Hashtable)categoriesGameData ["SenseOfLettersGameData"];
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();

		initiateDataMgr ();
	}

	public void initiateDataMgr () {
		fetchLevelData ();
		fetchQuestionData ();
	}

	public void fetchLevelData () {
		if (allLevels == null) {
			Debug.Log ("Exception: level data not available ... something wrong with plist");
			return ;
		}

		currentLevel = coreManager.getCurrentLevel ();
		// Level 3 gives the key "Level3". If that key is missing, the table for "Level1" is used
		// instead.
		string levelKey = string.Format ("Level{0}", currentLevel);
		Hashtable allLevelData = (Hashtable)allLevels [levelKey];

		if (allLevelData == null) {
			Debug.Log ("Exception: not data for current level available ... trying Level1 ...");
			allLevelData = (Hashtable)allLevels ["Level1"];
			if (allLevelData == null) {
				Debug.Log ("Exception: not data for any level available ... terminate");
				return ;
			}
		}

		easyThreshold 		= float.Parse (allLevelData ["EasyThreshold"].ToString ());
		hardThreshold 		= 0;
		float failThreshold = float.Parse (allLevelData ["FailLevel"].ToString ());
		float hardSolveLevelThreshold = float.Parse (allLevelData ["HardSuccessLevel"].ToString ());

		minQuestions		= int.Parse (allLevelData ["MinQ"].ToString ());
		maxQuestions		= int.Parse (allLevelData ["MaxQ"].ToString ());

		string s = allLevelData ["EasyPhrase"].ToString ();
		// Split keeps any spaces around the commas, so the phrase keys must match the saved record
		// keys exactly, apart from case.
		availableEasyPhrases = s.Split (new char[]{ ',' });
		
		s = allLevelData ["HardPhrase"].ToString ();
		availableHardPhrases = s.Split (new char[]{ ',' });

		// A blank HardPhrase entry means the level has only easy phrases. Otherwise the hard
		// phrases are appended after the easy ones, and every phrase in the combined list must be
		// mastered to finish the level.
		if ((s==string.Empty)||(s==" ")||(s==null))
		{
			allPhrases = new string[availableEasyPhrases.Length] ;
			availableEasyPhrases.CopyTo (allPhrases, 0);
		}		
		else
		{
			allPhrases = new string[availableEasyPhrases.Length+availableHardPhrases.Length];

			availableEasyPhrases.CopyTo (allPhrases, 0);
			availableHardPhrases.CopyTo (allPhrases, availableEasyPhrases.Length);
		}	
	}

	void LogProgressionData(){
	}

	public void fetchQuestionData () {
		// Only easy phrases are chosen as targets, and the upper bound of Random.Range is
		// exclusive. The phrase is lower-cased to match the keys of allCategoriesCoreData.
		currentPhraseToFind = availableEasyPhrases [UnityEngine.Random.Range (0, availableEasyPhrases.Length)].ToString ().ToLower ();
		Debug.Log ("currentPhraseToFind"+currentPhraseToFind);	
	}

	/// <summary>
	/// Returns false with no change when the current phrase has no saved record. Otherwise it
	/// returns true only when every phrase in allPhrases is mastered, and in that case it also
	/// resolves the level.
	/// </summary>
	public bool calculateItemResult (int attempts, int corrects) {
		Debug.Log ("attempts"+attempts+"-corrects"+corrects);
		if (coreManager == null) {
			return false;
		}

		Hashtable itemResultDict = (Hashtable)allCategoriesCoreData [currentPhraseToFind];
		if (itemResultDict == null) {
			return false;
		}

		// Fetch all the required data
		int _limitQuestions = GetAsInt(itemResultDict ["questionsPlayed"]) + 1;
		int _levelAttempts  = GetAsInt(itemResultDict ["levelAttempts"]) + attempts;
		int _levelCorrects  = GetAsInt(itemResultDict ["levelCorrects"]) + corrects;

		int _totalQuestions = GetAsInt(itemResultDict ["totalQuestionsPlayed"])+1;
		int _totalAttempts	= GetAsInt(itemResultDict ["attempted"]) + attempts;
		int _totalSolved 	= GetAsInt(itemResultDict ["solved"]) + corrects;
		bool hasMastered	= (bool)itemResultDict ["hasMastered"];

		// Check if level has to complete
		float obtainedThreshold = ((float)_levelAttempts-(float)_levelCorrects)/_limitQuestions;
		Debug.Log ("obtainedThreshold " + obtainedThreshold);
		Debug.Log ("questionAttempted " + _limitQuestions);
		Debug.Log ("minQuestions " + minQuestions);

		// Before minQuestions is reached, mastery keeps its stored value. From then on it is
		// recomputed on every question, so a mastered phrase can lose mastery again.
		if (_limitQuestions >= minQuestions) {
			if (obtainedThreshold > easyThreshold) {
				hasMastered = false;
			}else{
				hasMastered = true;		
			}
		}

		// Reaching maxQuestions forces mastery whatever the ratio, which caps how long a single
		// phrase can be drilled.
		if (_limitQuestions>=maxQuestions) {
			hasMastered=true;
		}

		// Save the localsave data
		itemResultDict ["totalQuestionsPlayed"] = _totalQuestions;
		itemResultDict ["attempted"] = _totalAttempts;
		itemResultDict ["solved"] = _totalSolved;

		// Save level specific stats
		itemResultDict ["questionsPlayed"]  = _limitQuestions;
		itemResultDict ["levelAttempts"] 	= _levelAttempts;
		itemResultDict ["levelCorrects"]  	= _levelCorrects;
		itemResultDict ["hasMastered"]   	= hasMastered;

		bool PS_levelDone = true ;
		for (int i = 0; i < allPhrases.Length; i++) {
			string key = allPhrases [i].ToString ().ToLower ();
			Hashtable hash = (Hashtable)allCategoriesCoreData [key];
			if (!(bool)hash ["hasMastered"]) {
				PS_levelDone = false;
				break;
			}
		}

		Debug.Log ("PS_levelDone " + PS_levelDone);
		if (PS_levelDone) {
			calculateLevelResult ();
		}
		// This save runs after calculateLevelResult, so when a level ends it also stores the
		// counters that resetLevelSpecificData has just cleared.
		saveData ();

		LogProgressionData ();

		return PS_levelDone;
	}

	void calculateLevelResult () {
		int allAttempts = 0 ;
		int allCorrects = 0 ;
		int allQuestions = 0 ;
		foreach (string cPhrase in allPhrases) {
			Hashtable hash = (Hashtable)allCategoriesCoreData [cPhrase.ToLower ()];
			allAttempts 	+= GetAsInt (hash ["levelAttempts"]);
			allCorrects 	+= GetAsInt (hash ["levelCorrects"]);
			allQuestions 	+= GetAsInt (hash ["questionsPlayed"]);
		}

		// The counters of all phrases are pooled before dividing, so phrases that were played more
		// often weigh more in the level ratio.
		float levelObtThreshold = ((float)allAttempts-(float)allCorrects)/allQuestions;
		Debug.Log ("Level threshold"+levelObtThreshold);	
		levelCompleteWithThreshold (levelObtThreshold,allAttempts,allCorrects);
	}

	public void levelCompleteWithThreshold (float obtainedThreshold, int _levelAttempts, int _levelCorrects)
	{
		bool success = true ;
		int lastLevel = currentLevel;

		// Any ratio at or below easyThreshold advances one level, up to getTotalLevels. A higher
		// ratio keeps the current level and is recorded as a failure.
		if (obtainedThreshold > easyThreshold) {
			success = false ;
		}
		else if((obtainedThreshold <= easyThreshold)&&(obtainedThreshold > hardThreshold)) {
			if (currentLevel < coreManager.getTotalLevels ()) {
				currentLevel++;
			}
		}
		else if((obtainedThreshold <= hardThreshold))
		{
			if (currentLevel < coreManager.getTotalLevels ()) {
				currentLevel++;
			}
		}

		AGGameState.saveLevelStatsDictionaryForSkillId (currentCategoryID, currentCategory, currentLevel, easyThreshold, hardThreshold, obtainedThreshold, success, AGLevelSnapshotType.K_Error);

		coreManager.setCurrentLevel (currentLevel);

		// The category status changes from 0 to 1, and the news feed fires, only when the
		// completed level was the final one. The status check stops this from repeating on later
		// replays.
		if (lastLevel == coreManager.getTotalLevels ()) {
			if (coreManager.getCategoryStatus () == 0) {
				coreManager.setCategoryStatus (1);
				AGGameState.fireNewsFeedForSkill (currentCategory, currentCategoryID, lastLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
			}
		}

		Debug.Log ("Level changed from:"+lastLevel+" to "+currentLevel);
		saveData ();
		coreManager.LogProgressionData (lastLevel, currentLevel, obtainedThreshold,_levelAttempts,_levelCorrects);
		resetLevelSpecificData ();

	}

	void resetLevelSpecificData ()
	{
		// Every saved phrase is reset, not only the phrases of this level. The lifetime totals are
		// kept.
		foreach (string phrase in allCategoriesCoreData.Keys) {
			Hashtable hash = (Hashtable)allCategoriesCoreData [phrase] ;
			hash ["questionsPlayed"] = 0 ;	
			hash ["levelAttempts"] = 0 ;	
			hash ["levelCorrects"] = 0 ;	
			hash ["hasMastered"] = false ;	
		}
	}

	public void saveData ()
	{
		coreManager.setCurrentLevel (currentLevel);
		coreManager.setResultDict (allCategoriesCoreData);
		coreManager.saveManager ();
	}

	/// <summary>
	/// A boxed number can only be unboxed as its exact type, so each numeric type gets its own
	/// branch. A null value reads as 0, and any other type falls through to a cast that throws.
	/// </summary>
	float GetAsFloat(object theObject)
	{
		if (theObject == null) {
			return 0.0f;
		}
		if (theObject.GetType () == typeof(int)) {
			return (int)theObject;
		}
		else if (theObject.GetType () == typeof(long)) {
			return (long)theObject;
		}
		else if (theObject.GetType () == typeof(float)) {
			return (float)theObject;
		}
		else if (theObject.GetType () == typeof(double)) {
			return (float)(double)theObject;
		}
		return (float)theObject;
	}

	int GetAsInt(object theObject)
	{
		if (theObject == null) {
			return 0;
		}
		if (theObject.GetType () == typeof(int)) {
			return (int)theObject;
		}
		else if (theObject.GetType () == typeof(long)) {
			// float and double values are truncated toward zero, and long values are narrowed by
			// an explicit cast.
			return (int)(long)theObject;
		}
		else if (theObject.GetType () == typeof(float)) {
			return (int)(float)theObject;
		}
		else if (theObject.GetType () == typeof(double)) {
			return (int)(double)theObject;
		}
		return (int)theObject;
	}

}
