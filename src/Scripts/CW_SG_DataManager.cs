/*
 * Loads one level of the letter shooting-gallery game from the shared progression data, scores
 * each answered letter, and moves the player between levels. The constructor chooses a grade
 * track, reads the saved level, fills the level fields through fetchLevelData, then prepares the
 * target letter in fetchQuestionData. Each call to calculateItemResult updates the per-letter
 * result table that it shares with coreManager. When every target letter is mastered,
 * calculateLevelResult and levelCompleteWithThreshold decide the next level, update the category
 * records and save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CW_SG_DataManager {
	
	private Hashtable allLevels;
	private Hashtable allCategoriesCoreData;
	private CoreDataManager coreManager;
	
	public int currentCategoryID;
	public string currentCategory;

	private float easyThreshold;
	private float hardThreshold;
	
	private int minQuesInLevel;
	private int maxQuesInLevel;
	public string[] alphabetsToHit;
	public string[] alternativeAlphabets;
	public int timeLimit;
	public bool showLetterReference;
	public bool letterSound;
	public int noOfAlternativeLetters;
	public int noOfTargetsToHit;
	public int noOfShotsAllowed;
	public int visibleAtATime;
	private int nextLevel;

	
	public AGGameIndex gameIndex = AGGameIndex.k_CircusWorld_ShootingGallery;


	/// <summary>
	/// The constructor overwrites this with the saved level for the category.
	/// </summary>
	public int currentLevel = 43;

	
	private bool isPreK_Grade;
	
	public float gameSpeed;
	public int letterVisibilityTime;
	public string[] allAlphabets;
	public string currentLetterToFind;
	
	/// <summary>
	/// Steps must run in this order. currentLevel is read under the original category ID before
	/// fetchLevelData uses it. showLetterReference exists only after fetchLevelData, so the switch
	/// to the consonant-sound category comes after it. coreManager is built after that switch, so
	/// PreK levels without a letter reference read and save results under 181.
	/// </summary>
	public CW_SG_DataManager(bool isPreK) {
		CategoriesData sharedData = CategoriesData.getSharedData(null);
		isPreK_Grade = isPreK;
		if (isPreK_Grade){
			this.currentCategoryID = 128; // "Recognizing Uppercase Letters";
			this.currentCategory = "Recognizing Uppercase Letters";
			this.gameIndex = AGGameIndex.k_CircusWorld_ShootingGallery;
			Hashtable currentGameDict = sharedData.getGameDataForIndex(this.gameIndex);
			allLevels  = (Hashtable)currentGameDict["ProgressionData-PreK"];
		} else {
			this.currentCategoryID = 129;  //  "Recognizing Lowercase Letters"
			this.currentCategory = "Recognizing Lowercase Letters";
			this.gameIndex = AGGameIndex.k_CircusWorld_ShootingGallery_K1;
			Hashtable currentGameDict = sharedData.getGameDataForIndex(this.gameIndex);
			allLevels  = (Hashtable)currentGameDict["ProgressionData-K1"];
		}
		currentLevel = new CoreDataManager(currentCategoryID).getCurrentLevel();
		fetchLevelData();
		if (isPreK_Grade && showLetterReference == false) {
			changeCurrentLevelSkill();
		}
		coreManager = new CoreDataManager(currentCategoryID);
		allCategoriesCoreData = coreManager.getResultDict();
		fetchQuestionData();
		
	}

	
	/// <summary>
	/// Fills every level field from the entry for currentLevel. If there is no progression table,
	/// or neither that level nor Level1 exists, it returns early and the fields keep their earlier
	/// values.
	/// </summary>
	public void fetchLevelData(){
		if (allLevels == null) {
			Debug.Log("Exception: level data not available ... something wrong with plist");
			return;
		}
			
		Debug.Log("current progression level: " + currentLevel);

		// Level1, Level2,...
		string key = string.Format("Level{0}", currentLevel);
		Hashtable levelDict = (Hashtable) allLevels[key];
		if (levelDict == null) {
			Debug.Log("Exception: not data for current level available ... trying level1 ...");
			levelDict = (Hashtable) allLevels["Level1"];
			if (levelDict == null) {
				Debug.Log("Exception: not data for any level available ... terminate");
				return;
			}
		}
		easyThreshold = GetAsFloat(levelDict["EasyThreshold"]) ;
		hardThreshold = GetAsFloat(levelDict["HardThreshold"]);
		minQuesInLevel = GetAsInt(levelDict["MinQuesInLevel"]);
		maxQuesInLevel = GetAsInt(levelDict["MaxQuesInLevel"]);
		string strAlphabetsToHit = (string)(levelDict["LettersToHit"]);
		// Splits a comma-separated list such as "A,T,S" into one string per letter.
		alphabetsToHit = strAlphabetsToHit.Split(new char[] {','});
		
		string strAlternativeAlphabets = (string)(levelDict["AlternativeLetters"]);
		alternativeAlphabets = strAlternativeAlphabets.Split(new char[] {','});
		
		timeLimit = GetAsInt(levelDict["TimeLimit"]);
		
		showLetterReference = (bool)(levelDict["ShowLetterReference"]);
		letterSound = (bool)(levelDict["LetterSound"]);
		int minAlternativeLetterCount = GetAsInt(levelDict["MinNoOfAlternateLetters"]);
		int maxAlternativeLetterCount = GetAsInt(levelDict["MaxNoOfAlternateLetters"]);
		// Unity's integer Random.Range excludes its maximum. With a minimum of 2 and a maximum of
		// 4, the result is 2 or 3.
		noOfAlternativeLetters = Random.Range(minAlternativeLetterCount, maxAlternativeLetterCount);
		noOfTargetsToHit = GetAsInt(levelDict["NoOfTargetsToHit"]);
		noOfShotsAllowed = GetAsInt(levelDict["NoOfShotsAllowed"]);
		visibleAtATime = GetAsInt(levelDict["VisibleAtATime"]);


		string gameSpeedStr = (string)(levelDict["Speed"]);
		string sceneComplexity = (string)(levelDict["SceneComplexity"]);
		nextLevel = GetAsInt(levelDict["NextLevel"]);


		// Convert all alternative letters to CAPITAL
		for (int i = 0; i < alternativeAlphabets.Length; i++) {
			string alt = alternativeAlphabets[i];
			alternativeAlphabets[i] = alt.ToUpper();
		}
		
		// Joins targets and decoys into one pool and shuffles it in place.
		allAlphabets = new string[alphabetsToHit.Length + alternativeAlphabets.Length];
		alphabetsToHit.CopyTo(allAlphabets, 0);
		alternativeAlphabets.CopyTo(allAlphabets, alphabetsToHit.Length);
		shuffleArray(allAlphabets);
		
		
		// Each track maps the speed word to a scroll speed and a visibility time. PreK uses 5, 7
		// or 9, and K1 uses 8, 10 or 12, with 3, 2 or 1 for both. Any other word leaves both
		// values unchanged.
		if (isPreK_Grade) {
			if (gameSpeedStr == "Slow")
            {
                gameSpeed = 5;
				letterVisibilityTime = 3;
            }
			else if (gameSpeedStr == "Medium")
            {
                gameSpeed = 7;
				letterVisibilityTime = 2;
            }
			else if (gameSpeedStr == "Fast")
            {
                gameSpeed = 9;
				letterVisibilityTime = 1;
            }
		}
		else {
			if (gameSpeedStr == "Slow")
            {
                gameSpeed = 8;
				letterVisibilityTime = 3;
            }
			else if (gameSpeedStr == "Medium")
            {
                gameSpeed = 10;
				letterVisibilityTime = 2;
            }
			else if (gameSpeedStr == "Fast")
            {
                gameSpeed = 12;
				letterVisibilityTime = 1;
            }
		}
	}
	
	private void changeCurrentLevelSkill() {
		this.currentCategoryID =181; // "Consonant Sounds";
		this.currentCategory = "Consonant Sounds";
	}
	/// <summary>
	/// The letter to find is always the first target. For K1, the pool and decoys are lowercased
	/// but alphabetsToHit is not, so later lookups lowercase each target themselves.
	/// </summary>
	public void fetchQuestionData() {
		this.currentLetterToFind = this.alphabetsToHit[0];
		if (isPreK_Grade == false) {
			// Convert allAlphabets to lower case
			for (int i = 0; i < allAlphabets.Length; i++) {
				allAlphabets[i] = allAlphabets[i].ToLower();
			}
			for (int i = 0; i < alternativeAlphabets.Length; i++) {
				alternativeAlphabets[i] = alternativeAlphabets[i].ToLower();
			}

			this.currentLetterToFind = this.currentLetterToFind.ToLower();
		}
		
	}
	/// <summary>
	/// Records one answered letter and returns true only when the whole level is finished. A letter
	/// missing from the result table returns false without saving anything.
	/// </summary>
	public bool calculateItemResult(int attempts, int corrects, bool isQuestionComplete) {
		if (coreManager == null){
			Debug.Log("coreManager null");
			return false;
		}
		// The letter's case must match the keys of the result table: uppercase for PreK and
		// lowercase for K1.
		if (isPreK_Grade == true) {
			currentLetterToFind = currentLetterToFind.ToUpper();
		} else {
			currentLetterToFind = currentLetterToFind.ToLower();
		}
		Hashtable resultDict =  (Hashtable) allCategoriesCoreData[getResultStringForAlphabet(currentLetterToFind)];
		
		if (resultDict == null){
			return false;
		}
		int questionsPlayed= GetAsInt( resultDict["questionsPlayed"]);
		
		int levelAttempts = GetAsInt( resultDict["levelAttempts"]);
		int levelCorrects = GetAsInt( resultDict["levelCorrects"]);
		
		int totalQuestionsPlayed = GetAsInt(resultDict["totalQuestionsPlayed"]);
		int attempted = GetAsInt( resultDict["attempted"]);
		int solved = GetAsInt( resultDict["solved"]);
		bool masteryStatus = (bool)( resultDict["hasMastered"]);
		
		if (isQuestionComplete) {
			questionsPlayed++;
			totalQuestionsPlayed++;
		}
		
		// Level counters reset when the level changes. The attempted and solved totals keep
		// growing across levels.
		levelAttempts += attempts;
		levelCorrects += corrects;
		
		
		attempted += attempts;
		solved += corrects;
		
		
		
		// Errors per completed question. For example, 5 attempts with 3 correct over 4 questions
		// gives 2 / 4 = 0.5.
		float obtainedThreshold =  ( (float)(levelAttempts - levelCorrects) / (float)questionsPlayed );
		Debug.Log("obtainedThreshold" + obtainedThreshold);
		
		// Mastery is judged only after the minimum question count. Below it, the stored status
		// stands. Reaching the maximum count marks the letter mastered whatever its error rate.
		if (questionsPlayed >= minQuesInLevel) {
			if (obtainedThreshold > easyThreshold)
				masteryStatus = false;
			else
				masteryStatus = true;
		}
		if (questionsPlayed >= maxQuesInLevel) {
			masteryStatus = true;
		}
		
		
		resultDict["totalQuestionsPlayed"] = totalQuestionsPlayed;
		resultDict["attempted"] = attempted;
		resultDict["solved"] = solved;
		
		resultDict["questionsPlayed"] = questionsPlayed;
		resultDict["levelAttempts"] = levelAttempts;
		resultDict["levelCorrects"] = levelCorrects;
		resultDict["hasMastered"] = masteryStatus;
		
		// Loop through all alphabetsToHit and check if all have masteryStatus as TRUE
		bool levelComplete = true;
		for (int i = 0; i < alphabetsToHit.Length; i++) {
			string letter;
			if (isPreK_Grade == true) {
				letter = alphabetsToHit[i].ToUpper();
			} else {
				letter = alphabetsToHit[i].ToLower();
			}
			Hashtable data = (Hashtable)allCategoriesCoreData[getResultStringForAlphabet(letter)];
			bool status = (bool)data["hasMastered"];
			if (status == false) {
				levelComplete = false;
				break;
			}
		}
		
		if (levelComplete) {
			calculateLevelResult();
		} else {
			saveData(coreManager);
		}
		
		
		Debug.Log("level done " + levelComplete);
		return levelComplete;
	}
	
	
	
	/// <summary>
	/// Sums the level counters of all target letters to get one error rate for the whole level.
	/// </summary>
	void calculateLevelResult(){
		string key = string.Format("Level{0}", currentLevel);
		Hashtable levelDict = (Hashtable) allLevels[key];
		
		int levelAttempts = 0;
		int levelCorrects = 0;
		int questionsPlayed = 0;
		
		foreach(string letter in alphabetsToHit){
			string letter2;
			if (isPreK_Grade == true) {
				letter2 = letter.ToUpper();
			} else {
				letter2 = letter.ToLower();
			}
			Hashtable data = (Hashtable)allCategoriesCoreData[getResultStringForAlphabet(letter2)];
			levelAttempts += GetAsInt(data["levelAttempts"]);
			levelCorrects +=  GetAsInt(data["levelCorrects"]);
			questionsPlayed +=  GetAsInt(data["questionsPlayed"]);
		}
		
		float obtainedThreshold =  ( (float)(levelAttempts - levelCorrects) / (float)questionsPlayed );
		
		Debug.Log("level threshold" + obtainedThreshold);
		
		levelCompleteWithThreshold(obtainedThreshold, levelAttempts, levelCorrects );
		
	}
	
	/// <summary>
	/// Sorts the error rate into three bands. Above easyThreshold the level is failed and the
	/// player stays. Between the two thresholds the player passes with review, and at or below
	/// hardThreshold with mastery. For example, with easy 0.5 and hard 0.2, a rate of 0.3 is a pass
	/// with review. Both passes advance the player, but only while currentLevel is below the total
	/// number of levels.
	/// </summary>
	public void levelCompleteWithThreshold(float obtainedThreshold, int _levelAttempts, int _levelCorrects){
		
		
		bool hasLevelMasteryStatus = true;
		int lastLevel = currentLevel;
		if (obtainedThreshold > easyThreshold) {
			hasLevelMasteryStatus = false;
		} else  if (obtainedThreshold <= easyThreshold && obtainedThreshold > hardThreshold) {
			// Passed with review
			if (currentLevel < coreManager.getTotalLevels()){
				if (isPreK_Grade == false) {
					// K1 levels jump to the NextLevel value from the data, while PreK levels go up
					// by one.
					currentLevel = nextLevel;
				} else {
					currentLevel++;
				}
				AGGameState.fireNewsFeedForSkill( currentCategory, currentCategoryID ,lastLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		} else  if (obtainedThreshold <= hardThreshold) {
			// Passed with mastery
			if (currentLevel < coreManager.getTotalLevels()){
				if (isPreK_Grade == false) {
					currentLevel = nextLevel;			// Go to nextLevel when user has mastered one level
				} else {
					currentLevel++;
				}
				AGGameState.fireNewsFeedForSkill( currentCategory, currentCategoryID ,lastLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
			}
		}
		
		
		// These stats record the level the player has just moved to, not lastLevel.
		AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, currentLevel,
		                                               easyThreshold, hardThreshold, obtainedThreshold, hasLevelMasteryStatus, AGLevelSnapshotType.K_Error);
		coreManager.setCurrentLevel(currentLevel);
		
		
		// Both PreK categories get the same level so that they stay in step, whichever one this
		// session scores under.
		if (isPreK_Grade == true) {
			// For PreK -> Increase 181-level in PreK also
			// 181 - Cons Sound and 128 - Recognize upper case
			CoreDataManager mgrConsa = new CoreDataManager(181);
			mgrConsa.setCurrentLevel(currentLevel);
			mgrConsa.saveManager();
			
			CoreDataManager mgrConsb = new CoreDataManager(128);
			mgrConsb.setCurrentLevel(currentLevel);
			mgrConsb.saveManager();
		}
		
		// The category is marked done once, when the player finishes the last level and the
		// category is not yet marked.
		if (lastLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0){
			if (isPreK_Grade == true) {
				// For PreK -> Set cat status for Cons. Sound also, since all A, T & S are used, we can declare this game done.
				// 181 - Cons Sound and 128 - Recognize upper case
				CoreDataManager mgrConsa = new CoreDataManager(181);
				mgrConsa.setCategoryStatus(1);
				mgrConsa.saveManager();
				
				CoreDataManager mgrConsb = new CoreDataManager(128);
				mgrConsb.setCategoryStatus(1);
				mgrConsb.saveManager();
				coreManager.setCategoryStatus(1);	// the game's own category (128, or 181) is saved again below by saveData
			} else {
				coreManager.setCategoryStatus(1);
			}
			AGGameState.fireNewsFeedForSkill( currentCategory, currentCategoryID ,lastLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
		}
		
		
		Debug.Log("Level changed from:" + lastLevel + "to" + currentLevel);
		
		coreManager.LogProgressionData(lastLevel, currentLevel, obtainedThreshold, _levelAttempts, _levelCorrects);
		// The reset must come before the save, so that the stored table starts the next level with
		// zeroed counters.
		resetLevelSpecificData();
		saveData(coreManager);
	}
	
	
	/// <summary>
	/// Clears only the per-level counters and mastery flags of every entry. The totals
	/// (totalQuestionsPlayed, attempted and solved) are kept.
	/// </summary>
	void resetLevelSpecificData(){
		foreach(string key in allCategoriesCoreData.Keys){
			Hashtable dict = (Hashtable) allCategoriesCoreData[key];
			dict["questionsPlayed"] = 0;
			dict["levelAttempts"] = 0;
			dict["levelCorrects"] = 0;
			dict["hasMastered"] = false;
		}
		
	}
	
	/// <summary>
	/// Writes the current level and the whole result table through the given manager, then saves
	/// it.
	/// </summary>
	public void saveData(CoreDataManager mgr){
		mgr.setCurrentLevel(currentLevel);
		mgr.setResultDict(allCategoriesCoreData);
		mgr.saveManager();
	}
	
	/// <summary>
	/// Maps a letter to its result-table key. In the consonant-sound category, "q" becomes "/kw/",
	/// "x" becomes "/ks/" and "c" becomes "/k/", and any other letter is wrapped in slashes, so "b"
	/// becomes "/b/". Other categories use the letter itself.
	/// </summary>
	string getResultStringForAlphabet(string letter){
		if(currentCategory == "Consonant Sounds"){
			letter = letter.ToLower();
			string tempString;
			if(letter == "Q" || letter == "q"){
				tempString = ("/kw/");
			} else if(letter == "X" || letter == "x"){
				tempString = ("/ks/");
			} else if(letter == "C" || letter == "c"){
				tempString = ("/k/");
			} else {
				string st = "/"+letter+"/";
				tempString = (st);
			}
			return tempString;
		}
		else
		{
			return letter;
		}
	}

	/// <summary>
	/// A boxed number can be unboxed only to its exact type, so each numeric type is tested before
	/// the cast. Null gives 0. Any other type makes the final cast throw InvalidCastException.
	/// </summary>
	private float GetAsFloat(object theObject) {
		if (theObject == null)
		{
			return 0.0f;
		}
		if (theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (long)theObject;
		}
		else if (theObject.GetType() == typeof(float))
		{
			return (float)theObject;
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (float)(double)theObject;
		}
		return (float)theObject;
	}

	/// <summary>
	/// Same approach as GetAsFloat. Floating values are truncated toward zero, so 2.7 gives 2.
	/// </summary>
	private int GetAsInt(object theObject ) {
		if (theObject == null)
		{
			return 0;
		}
		if (theObject.GetType() == typeof(int))
		{
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long))
		{
			return (int)(long)theObject;
		}
		else if (theObject.GetType() == typeof(float))
		{
			return (int)(float)theObject;
		}
		else if (theObject.GetType() == typeof(double))
		{
			return (int)(double)theObject;
		}
		return (int)theObject;
	}
	/// <summary>
	/// Builds a new list by repeatedly taking a random remaining element. This empties the list
	/// that is passed in.
	/// </summary>
	private ArrayList ShuffleList(ArrayList _list)
	{
		ArrayList randomList = new ArrayList();
		
		while(_list.Count > 0){
			int randomIndex = Random.Range(0, _list.Count);
			randomList.Add(_list[randomIndex]); 
			_list.RemoveAt(randomIndex);
		}
		return randomList;
	}
	/// <summary>
	/// Shuffles in place by swapping each position with a randomly chosen position anywhere in the
	/// array.
	/// </summary>
	void shuffleArray(string[] _array)
	{
		for(int i = 0;i<_array.Length;i++){
			string tmp = _array[i];
			
			int randomIndex = Random.Range(0, _array.Length);
			_array[i] = _array[randomIndex];
			_array[randomIndex] = tmp;
		}
	}
	
	
}
