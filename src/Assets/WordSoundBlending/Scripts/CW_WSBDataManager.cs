/*
 * Tracks a child's progress through word-blending levels for one skill category. The constructor
 * pulls the level table from the shared category data and the per-word save dictionary from a
 * CoreDataManager, then fetchLevelData loads the current level's blending groups. A caller then
 * alternates fetchNextQuestionData, which puts the next group into currentAlphabets, and
 * calculateResult, which updates that word's counters, drops mastered groups and advances the
 * level once none remain. saveData hands the level and dictionary back to the CoreDataManager and
 * persists them.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class CW_WSBDataManager {
    /// <summary>
    /// Keys such as "level2" map to a Hashtable whose "blendingGroups" entry lists that level's
    /// letter groups.
    /// </summary>
    private Hashtable allLevels;
    /// <summary>
    /// Save data keyed by the joined letters of a group; each value is a Hashtable of counters plus
    /// a "hasMastered" flag.
    /// </summary>
    private Hashtable allCategoriesCoreData;
    private CoreDataManager coreManager;
    private bool hasMastered;
    /// <summary>
    /// Working copy of the level's groups: mastered groups are removed from it, and an empty list
    /// means the level is done. Copying it keeps those removals out of allLevels.
    /// </summary>
    private ArrayList blendingGroups;
    public int currentCategoryID = 110;
    public string currentCategory = "Sounding Out Words";
    /// <summary>
    /// Plays of one word within a level after which that word counts as mastered.
    /// </summary>
    private int maxQuestions = 3;
    /// <summary>
    /// Index of the next group that fetchNextQuestionData serves.
    /// </summary>
    private int counter;
    public int currentLevel;
    public ArrayList currentAlphabets;
    
    public CW_WSBDataManager(AGGameIndex gameIndex) {
        CategoriesData catData = CategoriesData.getSharedData();
		Hashtable dgameData = catData.getGameDataForIndex( gameIndex);

        allLevels = (Hashtable)dgameData["WordSoundBlendingProgression"];
        coreManager = new CoreDataManager(currentCategoryID);
        allCategoriesCoreData = coreManager.getResultDict();
        fetchLevelData();
    }
    
    public void fetchLevelData(){

        if(allLevels==null){
            Debug.Log("Exception: level data not available ... something wrong with plist");
            return;
        }

        currentLevel = coreManager.getCurrentLevel();
        // A stored level below 1, such as 0, is raised to 1, so the lookup key is at least
        // "level1".
        if(currentLevel < 1) {
            currentLevel = 1;
        }
        string levelString = string.Format("level{0}",currentLevel);
        Hashtable levelinfo = (Hashtable)allLevels[levelString];

        if(levelinfo==null){
            Debug.Log("Exception: not data for current level available ... trying level1 ...");
            levelinfo = (Hashtable)allLevels["level1"];
            if(levelinfo==null){
                Debug.Log("Exception: not data for any level available ... terminate");
                return;
            }
        }
        // Restart the question cycle at the first group of the newly loaded level.
        counter = 0;
        blendingGroups = new ArrayList((ArrayList)levelinfo["blendingGroups"]);
    }

    public string combineWords(ArrayList _list) {
        // Starts as null, so an empty list yields null rather than an empty string; ["c","a","t"]
        // yields "cat", the key used in the save dictionary.
        string _word = null;

        for(int i=0;i<_list.Count;i++){
            _word += (string)_list[i];
        }
        return _word;
    }

    public void fetchNextQuestionData() {
        // Wraps to the start so the groups are served round-robin; groups removed after mastery
        // shrink the cycle.
        if(counter >= blendingGroups.Count) {
            counter = 0;

        }
        currentAlphabets = (ArrayList)blendingGroups[counter];
        counter++;
    }

    public bool calculateResult(){
        if(coreManager==null) {
            return false;
        }
        // The joined letters find this group's saved counters; a group with no entry is not
        // scored.
        string _key = combineWords(currentAlphabets);
        Hashtable coreData = (Hashtable)allCategoriesCoreData[_key];
        if(coreData == null) {
            return false;
        }

        Debug.Log("reading values from dict");
        // Each call counts as one attempted and one solved question, so every counter below grows
        // by one.
        int attemptedQuestions = 1;
        int solvedQuestions = 1;
        int levelSaveDataQuestionsPlayed = GetAsInt(coreData["questionsPlayed"]);
        int levelSaveDataLevelAttempts = GetAsInt(coreData["levelAttempts"]);
        int levelSaveDataLevelCorrects = GetAsInt(coreData["levelCorrects"]);

        int levelSaveDataTotalQuestionsPlayed = GetAsInt(coreData["totalQuestionsPlayed"]);
        int levelSaveDataAttempted = GetAsInt(coreData["attempted"]);
        int levelSaveDataSolved = GetAsInt(coreData["solved"]);
        hasMastered = (bool)coreData["hasMastered"];
        Debug.Log("reading end");
        levelSaveDataQuestionsPlayed ++;
        levelSaveDataLevelAttempts += attemptedQuestions;
        levelSaveDataLevelCorrects += solvedQuestions;

        levelSaveDataTotalQuestionsPlayed ++;
        levelSaveDataAttempted += attemptedQuestions;
        levelSaveDataSolved += solvedQuestions;

        // Example: questionsPlayed stored as 2 becomes 3 and reaches maxQuestions, so the word is
        // mastered. A stored true flag stays true until resetLevelSpecificData clears it.
        if(levelSaveDataQuestionsPlayed >= maxQuestions) {
            hasMastered = true;
        }
        coreData["totalQuestionsPlayed"] = levelSaveDataTotalQuestionsPlayed;
        coreData["attempted"] = levelSaveDataAttempted;
        coreData["solved"] = levelSaveDataSolved;

        coreData["questionsPlayed"] = levelSaveDataQuestionsPlayed;
        coreData["levelAttempts"] = levelSaveDataLevelAttempts;
        coreData["levelCorrects"] = levelSaveDataLevelCorrects;
        coreData["hasMastered"] = hasMastered;
        
        if(hasMastered) {
            // Matching is by reference, because currentAlphabets is the object taken from
            // blendingGroups. The break leaves the loop right after the removal, so enumeration
            // does not continue over the changed list.
            foreach(ArrayList _array in blendingGroups) {
                if(_array == currentAlphabets) {
                    blendingGroups.Remove(_array);
                    break;
                }
            }
        }

        //check for level completion -
        bool didLevelCompleted = false;
        if(blendingGroups.Count == 0){
            completeCurrentLevel();
            didLevelCompleted = true;
        }

        // This save also stores the per-level counters that completeCurrentLevel cleared.
        saveData();
        return didLevelCompleted;
    }

    /// <summary>
    /// Moves to the next level, reports the level's stats, marks the category finished after its
    /// last level, then clears per-word level counters.
    /// </summary>
    private void completeCurrentLevel(){
        int levelCompleted = currentLevel;
        //update DashBoard
        if(currentLevel < coreManager.getTotalLevels()){
            currentLevel++; 

            AGGameState.saveLevelStatsDictionaryForSkillId(currentCategoryID, currentCategory, levelCompleted, 0f, 0f, 0.0f, hasMastered, AGLevelSnapshotType.K_Percentage);
            AGGameState.fireNewsFeedForSkill (currentCategory, currentCategoryID, levelCompleted, AGNewsFeedType.AGNewsFeedTypeLevel);
        }
        //check category completion
        coreManager.setCurrentLevel(currentLevel);
        // Example: with 5 levels, finishing level 5 raises the status from 0 to 1 once; a later
        // replay finds it nonzero and fires nothing.
        bool finalLevelOfCategoryCompleted = levelCompleted == coreManager.getTotalLevels();
        if(finalLevelOfCategoryCompleted && coreManager.getCategoryStatus() == 0){
            coreManager.setCategoryStatus(1);
            AGGameState.fireNewsFeedForSkill(currentCategory, currentCategoryID, levelCompleted, AGNewsFeedType.AGNewsFeedTypeCategory);
        }

         Debug.Log("Level changed");
        
        saveData();
        
        coreManager.LogProgressionData (levelCompleted, currentLevel, 0, 0, 0);

        // Runs after saveData, so the cleared counters are stored by the save that calculateResult
        // makes right after this returns.
        resetLevelSpecificData();
    }

    public void saveData() {
        coreManager.setCurrentLevel(currentLevel);
        coreManager.setResultDict(allCategoriesCoreData);
        coreManager.saveManager();
    }

    private void resetLevelSpecificData() {
        IEnumerator enumerator = allCategoriesCoreData.Keys.GetEnumerator();
        while (enumerator.MoveNext()) {
            string key = (string)enumerator.Current;
            Hashtable coreData = (Hashtable)allCategoriesCoreData[key];
            coreData["questionsPlayed"] = 0; //0 -> default value to keep track of played questions
            coreData["levelAttempts"] = 0; //0 -> default value to keep track of attempted questions
            coreData["levelCorrects"] = 0; //0 -> default value to keep track of solved questions
            coreData["hasMastered"] = false;
        }
    }
    public float GetAsFloat(object theObject){
        if (theObject == null)
            return 0;
        if (theObject.GetType() == typeof(int))
            return (int) theObject;
        if (theObject.GetType() == typeof(long))
            return (long) theObject;
        if (theObject.GetType() == typeof(float))
            return (float) theObject;
        if (theObject.GetType() == typeof(double))
            return (float) (double) theObject;
        if (theObject.GetType() == typeof(string))
            return (float) Convert.ToDouble(theObject);
        return (float) theObject;
    }

    /// <summary>
    /// Same dispatch for ints: fractional values truncate toward zero (2.9 gives 2), and strings go
    /// through int.Parse.
    /// </summary>
    public int GetAsInt(object theObject){
        if (theObject == null)
            return 0;
        if (theObject.GetType() == typeof(int))
            return (int) theObject;
        if (theObject.GetType() == typeof(long))
            return (int) (long) theObject;
        if (theObject.GetType() == typeof(float))
            return (int) (float) theObject;
        if (theObject.GetType() == typeof(double))
            return (int) (double) theObject;
        if (theObject.GetType() == typeof(string))
            return int.Parse( (string) theObject);
        return (int) theObject;
    }
}
