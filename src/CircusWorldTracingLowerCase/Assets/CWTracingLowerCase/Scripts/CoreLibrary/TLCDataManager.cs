/*
 * Loads per-level settings for the lowercase tracing game from shared category data, picks the
 * letter to trace next, adds each answer to that letter's saved tallies, and moves the saved level
 * up or down once every letter of the level is mastered. The constructor reads the level list and
 * the saved per-letter results, then fetchLevelData fills thresholds, question limits and the pool
 * of letters for the saved level. fetchNextQuestionData sets the current letter, which
 * calculateResult uses as its key, so it must run first. When the pool empties,
 * completeCurrentLevel totals every letter of the level and levelCompleteWithThreshold picks the
 * new level, saves through CoreDataManager and zeroes all tallies.
 */
using System.Collections;
using UnityEngine;

public class TLCDataManager
{
    /// <summary>
    /// Per-level hashtables; level n is read from entry n - 1.
    /// </summary>
    ArrayList allLevels;
    /// <summary>
    /// Per-letter tallies keyed by the letterReported string, each holding questionPlayed,
    /// attempted, wrongAttempts and hasMastered.
    /// </summary>
    Hashtable allCategoriesCoreData;
    CoreDataManager coreManager;
    int MinLevel;
    /// <summary>
    /// Ratios of wrong attempts per question: above easyThreshold a letter is not mastered and a
    /// level drops; at or below hardThreshold a level goes to succeedHardGoto.
    /// </summary>
    float easyThreshold;
    float hardThreshold;

    /// <summary>
    /// Target levels for a failed or a hard-passed level, set in fetchLevelData from currentLevel.
    /// </summary>
    int failEasyGoto;
    int succeedHardGoto;
    int minQuestions;
    int maxQuestions;
    int MaxLevel = 56;

    int currentLevel = 1;
    public int currentCategoryID = 173;

    int QsInSet;

    public bool guideStroke;
    public bool oneSymbolPerSet;
    public int QuestionInSet { get; set; }

    //Added for Category and Level Data.
    public string currentCategory = "Tracing Lowercase";

    //Level specific data
    float EasyThresholdMaxTime;
    float HardThresholdMaxTime;
    bool GuideStroke;
    bool OneSymbolPerSet;

    /// <summary>
    /// Letters of the current level not yet mastered; calculateResult removes each letter once it
    /// is mastered.
    /// </summary>
    ArrayList shapesForLevel;

    // Variable Data from Option File
    public string TraceAlphabetInCurrentQuestion { get; set; }

    public ArrayList LettersOnScreenForCurrentQuestion { get; set; }

    public TLCDataManager() {

        currentCategoryID = TLCConstants.CAT_ID;

        CategoriesData cd = CategoriesData.getSharedData(null);
        Hashtable data = cd.getGameDataForIndex(AGGameIndex.k_CircusWorld_TracingLowerCase);

        allLevels = (ArrayList)data["TracingGameData"];
        coreManager = new CoreDataManager(currentCategoryID);
        allCategoriesCoreData = coreManager.getResultDict();

        // updates data for the gameloop start

        fetchLevelData();
    }

    // updates the game data for the game loop

    public void fetchLevelData()
    {
        if (allLevels == null)
        {
            Debug.Log("Exception: level data not available ... something wrong with plist");
            return;
        }

        //The level of the saved progress
        currentLevel = coreManager.getCurrentLevel();

        if (currentLevel <= 0)
        {
            currentLevel = 1;
        }

        Hashtable EachLevelData = (Hashtable)allLevels[currentLevel - 1];

        // A null entry falls back to level 1 settings, but currentLevel keeps its saved value.
        if (EachLevelData == null)
        {
            Debug.Log("Exception: not data for current level available ... trying level1 ...");

            EachLevelData = (Hashtable)allLevels[0];
            if (EachLevelData == null)
            {
                Debug.Log("Exception: not data for any level available ... terminate");
                return;
            }
        }

        easyThreshold = GetAsFloat(EachLevelData["EasyThreshold"]);
        hardThreshold = GetAsFloat(EachLevelData["HardThreshold"]);
        maxQuestions = GetAsInt(EachLevelData["MaxQ"]);
        minQuestions = GetAsInt(EachLevelData["MinQ"]);
        // QsInSet is parsed as a string, unlike MaxQ and MinQ, which go through GetAsInt.
        QuestionInSet = int.Parse((string)EachLevelData["QsInSet"]);
        guideStroke = (bool)EachLevelData["GuideStroke"];
        oneSymbolPerSet = (bool)EachLevelData["OneSymbolPerSet"];

        ArrayList shapesToBeTraced = (ArrayList)EachLevelData["ShapesToBeTraced"];

        // the letters of the level not yet mastered stay until the level is done
        if (shapesForLevel == null || shapesForLevel.Count == 0)
            shapesForLevel = new ArrayList(shapesToBeTraced);

        // Taking decision about what level to goto. based on the score of this level

        if (currentLevel <= 1)
        {
            // Level 1 cannot drop lower, so a failed level 1 repeats; level 5 would fail to level
            // 4.
            failEasyGoto = 1;
        }
        else
        {
            failEasyGoto = currentLevel - 1;
        }

        // With 56 level entries, level 10 passes to 11 but level 56 stays at 56.
        if (currentLevel < allLevels.Count)
        {
            succeedHardGoto = currentLevel + 1;
        }
        else
        {
            succeedHardGoto = currentLevel;
        }
    }



    /// <summary>
    /// Needs a non-empty pool, since both branches index into shapesForLevel.
    /// </summary>
    public void fetchNextQuestionData() {

        int index = 0;
        Hashtable ShapeData = (Hashtable)shapesForLevel[index];

        // One symbol per set always takes the first remaining letter, so the same letter repeats
        // until it is mastered and removed.
        if (oneSymbolPerSet) {
            TraceAlphabetInCurrentQuestion = (string)ShapeData["letterReported"];
            LettersOnScreenForCurrentQuestion = (ArrayList)ShapeData["lettersOnScreen"];
        } else {
            // Random.Range with int bounds excludes the upper bound, giving an index from 0 to
            // Count - 1.
            index = UnityEngine.Random.Range(0, shapesForLevel.Count);
            ShapeData = (Hashtable)shapesForLevel [index];

            TraceAlphabetInCurrentQuestion = (string)ShapeData["letterReported"];
            LettersOnScreenForCurrentQuestion = (ArrayList)ShapeData["lettersOnScreen"];
        }
    }

    public void saveScreenshot(byte[] screenshot) {
    }

    /// <summary>
    /// Returns true only when this answer finished the level; tallies are saved either way unless
    /// the letter has no entry.
    /// </summary>
    public bool calculateResult(int attempts, int wrongs) {

        if (coreManager == null)
            return false;

        string ObjectKey = TraceAlphabetInCurrentQuestion;

        Hashtable InObjectResults = (Hashtable)allCategoriesCoreData[ObjectKey];

        Debug.Log("---- ObjectKey: " + ObjectKey);
        Debug.Log("---- coreManager: " + coreManager);
        AGGameState.printHashtable(InObjectResults);
        if (InObjectResults == null)
            return false;

        Debug.Log("reading values from dict");
        int questionPlayed = GetAsInt(InObjectResults["questionPlayed"]);
        int attempted = GetAsInt(InObjectResults["attempted"]);
        int wrongAttempts = GetAsInt(InObjectResults["wrongAttempts"]);
        bool hasMastered = (bool)InObjectResults["hasMastered"];
        Debug.Log("reading end");

        questionPlayed++;
        attempted = attempted + attempts;
        wrongAttempts = wrongAttempts + wrongs;

        //Increasing the Question Values With Trials

        Debug.Log("calculating threshold");

        float threshold = (float)wrongAttempts / (float)questionPlayed;
        // Mastery is judged only after minQuestions; before that the stored flag stands. Example:
        // 3 wrongs over 4 questions gives 0.75, which fails an easyThreshold of 0.5.
        if (questionPlayed >= minQuestions) {
            if (threshold > this.easyThreshold) {
                // User Got Failed
                hasMastered = false;
            } else {
                hasMastered = true;
            }
        }
        // Reaching maxQuestions marks the letter mastered whatever its ratio, so no letter can
        // block the level forever.
        if (questionPlayed >= maxQuestions) {
            hasMastered = true;
        }

        InObjectResults["questionPlayed"] = questionPlayed;
        InObjectResults["attempted"] = attempted;
        InObjectResults["wrongAttempts"] = wrongAttempts;
        InObjectResults["hasMastered"] = hasMastered;

            // see if its the time to move to next level

        bool change = false;

        if (hasMastered == true) {
            // The break right after Remove matters: the foreach enumerator must not advance over
            // the changed list.
            foreach (Hashtable ShapeData in shapesForLevel) {
                string ShapeKey = (string)ShapeData["letterReported"];
                if (ShapeKey.Equals(TraceAlphabetInCurrentQuestion)) {
                    shapesForLevel.Remove(ShapeData);
                    break;
                }
            }

        }

        if (shapesForLevel.Count == 0) {
            completeCurrentLevel();
            change = true;
        }

        saveData();

        // returns if level is completed changed
        return change;
    }

    void completeCurrentLevel() {

        // Totals the tallies of every letter the level defines, not just the ones left in the
        // pool.
        Hashtable EachLevelData = (Hashtable)allLevels[currentLevel - 1];

        int attempted = 0;
        int wrongAttempts = 0;
        int questionPlayed = 0;

        ArrayList shapesToBeTraced = (ArrayList)EachLevelData["ShapesToBeTraced"];

        foreach (Hashtable ShapeData in shapesToBeTraced) {
            string ShapeKey = (string)ShapeData["letterReported"];

            Hashtable InObjectResults = (Hashtable)allCategoriesCoreData[ShapeKey];

            attempted = attempted + GetAsInt(InObjectResults["attempted"]);
            wrongAttempts = wrongAttempts + GetAsInt(InObjectResults["wrongAttempts"]);
            questionPlayed = questionPlayed + GetAsInt(InObjectResults["questionPlayed"]);
        }

        Debug.Log("Calculating level threshold");
        // Example: 6 wrongs over 12 questions gives a level-wide ratio of 0.5.
        float levelWideThreshold = (float)wrongAttempts / (float)questionPlayed;

        this.levelCompleteWithThreshold(levelWideThreshold, wrongAttempts, questionPlayed);
    }

    /// <summary>
    /// With hardThreshold 0.2 and easyThreshold 0.5, a ratio of 0.1 goes to succeedHardGoto, 0.3
    /// moves up one level if below getTotalLevels, and 0.6 goes to failEasyGoto. Both passing bands
    /// step up one level but check different upper bounds.
    /// </summary>
    public void levelCompleteWithThreshold(float obtainedThreshold, int _levelWrongs, int _questionsPlayed) {
        int prevLevel = currentLevel;
        if (obtainedThreshold <= hardThreshold) {
            currentLevel = this.succeedHardGoto;
            AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
        } else if (obtainedThreshold <= easyThreshold && obtainedThreshold > hardThreshold) {
            if (currentLevel < coreManager.getTotalLevels()) {
                currentLevel++;
                AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeLevel);
            }
        } else if (obtainedThreshold > easyThreshold) {
            currentLevel = this.failEasyGoto;
        }

        coreManager.setCurrentLevel(currentLevel);
        
        // Finishing the last level marks the category complete once, in whichever band the ratio
        // fell, and fires a category news feed.
        if (prevLevel == coreManager.getTotalLevels() && coreManager.getCategoryStatus() == 0) {
            coreManager.setCategoryStatus(1);
            AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, prevLevel, AGNewsFeedType.AGNewsFeedTypeCategory);
        }

        Debug.Log("Level changed");

        saveData();
        coreManager.LogProgressionData(prevLevel, currentLevel, obtainedThreshold, _levelWrongs, _questionsPlayed);
        // Runs after saving and logging, so the log gets the level's totals and the next level
        // starts from zero tallies.
        resetLevelSpecificData();
    }

	public void saveData(){
        coreManager.setCurrentLevel(currentLevel);
        coreManager.setResultDict(allCategoriesCoreData);
        coreManager.saveManager();
    }

    /// <summary>
    /// Clears every letter in the result dictionary, including letters of other levels.
    /// </summary>
    void resetLevelSpecificData() {
        // clearing at the end of level data in all instruments..
        // questionsPlayed
        // attempts
        // wrongattempts
        // hasmastered

        foreach (string _letter in allCategoriesCoreData.Keys) {
            Hashtable instData = (Hashtable)allCategoriesCoreData[_letter];
            instData["questionPlayed"] = 0;
            instData["attempted"] = 0;
            instData["wrongAttempts"] = 0;
            instData["hasMastered"] = false;
        }
    }
    
    /// <summary>
    /// Boxed numbers unbox only to their exact type, hence one branch per type. Null gives 0, and
    /// any other type throws InvalidCastException.
    /// </summary>
    public float GetAsFloat (System.Object theObject) {
		
		if (theObject == null){
			return 0.0F;
		}
		
		if (theObject.GetType() == typeof(int)){
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long)){
			return (long)theObject;
		}
		else if (theObject.GetType() == typeof(float)){
			return (float)theObject;
		}
		else if (theObject.GetType() == typeof(double)){
			return (float)(double)theObject;
		}
		else {
			return (float)theObject;
		}
	}
	
	//MARK: INT TYPE CASTING
	public int GetAsInt (System.Object theObject) {
		
		if (theObject == null){
			return 0;
		}
		
		if (theObject.GetType() == typeof(int)){
			return (int)theObject;
		}
		else if (theObject.GetType() == typeof(long)){
			return (int) (long)theObject;
		}
		else if (theObject.GetType() == typeof(float)){
			return (int) (float)theObject;
		}
		else if (theObject.GetType() == typeof(double)){
			return (int) (double)theObject;
		}
		else {
			return (int)theObject;
		}
		
	}

    /// <summary>
    /// Returns the letters set by the last fetchNextQuestionData call, or null before the first
    /// one.
    /// </summary>
    public ArrayList GetLettersOnScreen()
    {
        return LettersOnScreenForCurrentQuestion;
    }
}
